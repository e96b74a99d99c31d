/*
 * Turns a video page address from one of many sites into a direct media address and a display
 * title, by downloading pages with a caller-owned WebClientEx, matching regular expressions looked
 * up per site key in Sites.Instance, and applying site-specific decoding. Each public GetFlv_
 * method takes the client, the page URL and a ref title, and returns the media URL or an empty
 * string when nothing matched. Most delegate to a few grab helpers that fetch a page, set the
 * title, optionally follow a second info address and extract the link. Several fall back to
 * GetFlv_YouTube for embedded players. Headers, cookie containers and the framework parsing
 * setting changed here are not reset afterwards.
 */
namespace SitesLib
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Reflection;
	using System.Security.Cryptography;
	using DownVideo;

	/// <summary>
	/// Stateless holder of static scraping routines; what lives between calls sits on the
	/// WebClientEx passed in, in its Headers and Cookies, or in the framework setting changed by
	/// SetAllowUnsafeHeaderParsing20.
	/// </summary>
	public class Webs
	{

		#region  PseudoCodeForGettingUrl

		/// <summary>
		/// Downloads url as text with whatever headers and cookies are on wx at that moment; an
		/// exception from the request is not caught here, so it surfaces in the GetFlv_ method that
		/// called it.
		/// </summary>
		private static string getDL(string url,WebClientEx wx)
		{
			return wx.DownloadString(url);
		}
		
		/// <summary>
		/// Posts data as an HTML form body to url and returns the response text. The body must
		/// already be form-encoded, as name=value pairs joined by '&amp;', since it is sent exactly
		/// as given; only the Content-type header is added for it.
		/// </summary>
		private static string getULwithHeader(string url, string data, WebClientEx wx)
		{
			wx.Headers.Add("Content-type", "application/x-www-form-urlencoded");
			return wx.UploadString(url, data);
		}

		#endregion
		
		#region Util Functions

		/// <summary>
		/// Returns the first match of reg in text, rendered through substitution, or an empty
		/// string when nothing matches. Only the expanded substitution comes back, not text with
		/// the match replaced: for text "id=42;x", reg "id=(\d+)" and substitution "v/$1.flv" the
		/// result is "v/42.flv" and the ";x" tail is gone. That is how callers build whole
		/// addresses from one captured fragment. Matching ignores case and lets '.' cross newlines,
		/// so a lazy .*? can span lines of HTML. A malformed pattern throws ArgumentException when
		/// the Regex is built.
		/// </summary>
		private static string regExResult(string text, string reg, string substitution)
		{
			Regex regex = new Regex(reg, RegexOptions.Singleline | RegexOptions.IgnoreCase);
			Match match = regex.Match(text);
			if (match.Success){
				return match.Result(substitution);
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Takes the title found by Utils.GetPageTitle with the given pattern, trims surrounding
		/// whitespace and keeps at most the first 150 characters, so a 200-character title comes
		/// back cut to 150. Trimming happens before the cut, so leading spaces never use up the
		/// limit.
		/// </summary>
		private static string getPageTitle(string html, string titleRegEx)
		{
			string title = Utils.GetPageTitle(html, titleRegEx).Trim();
			if (title.Length > 150) {
				title = title.Substring(0, 150);
			}
			return title;
		}
		
		/// <summary>
		/// Percent-decodes url and then HTML-decodes the result, so "a.flv%3Fx%3D1%26amp%3By%3D2"
		/// becomes "a.flv?x=1&amp;amp;y=2" and then "a.flv?x=1&amp;y=2". If the first unescape
		/// throws, every '%' is turned into a space and unescaping is tried again, which in that
		/// path leaves a sequence such as "%41" as " 41" rather than decoding it. An empty input
		/// gives an empty result.
		/// </summary>
		private static string DecodeURL(string url) {
		
			string u = string.Empty;
			try {
				u = Uri.UnescapeDataString(url);
			} catch {
				url = url.Replace('%', ' ');
				u = Uri.UnescapeDataString(url);
			}
			
			return HttpUtility.HtmlDecode(u);
		}
		#endregion
		
		#region


        /// <summary>
        /// By setting the "allowUnsafeHeaderParsing20" property to "true", header parsing
        /// errors can be skipped and ignored, allowing the process to continue as long as possible.
        /// </summary>
        /// <returns></returns>
        public static bool SetAllowUnsafeHeaderParsing20()
        {
            // Every reflection step checks for null, and the catch turns any exception into false,
            // so a runtime whose internal layout differs just leaves header parsing strict rather
            // than failing the caller.
            try
            {
                //Get the assembly that contains the internal class
                Assembly assembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
                if (assembly != null)
                {
                    //Use the assembly in order to get the internal type for the internal class
                    Type settingsSectionType = assembly.GetType("System.Net.Configuration.SettingsSectionInternal");

                    if (settingsSectionType != null)
                    {
                        //Use the internal static property to get an instance of the internal settings class. 
                        //If the static instance isn't created allready the property will create it for us.
                        object anInstance = settingsSectionType.InvokeMember("Section",
                            BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });

                        if (anInstance != null)
                        {
                            //Locate the private field that contains the strong typed property we want to change. 
                            FieldInfo aUseUnsafeHeaderParsing = settingsSectionType.GetField("useUnsafeHeaderParsing",
                              BindingFlags.NonPublic | BindingFlags.Instance);
                            if (aUseUnsafeHeaderParsing != null)
                            {
                                // The instance comes from a static property, so the change holds
                                // for the whole application domain and affects every later
                                // HttpWebRequest, not only one client; calling this again just
                                // writes true again.
                                aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Probes url with a GET request carrying the given cookies and reports true only for
        /// status 200, with size set to the response's ContentLength, which is -1 when the server
        /// sends no Content-Length. The body is never read, and the using block disposes the
        /// response. Error statuses and network failures arrive as WebException and give false with
        /// size -1. Exceptions of other types, such as a malformed url rejected by
        /// WebRequest.Create, are not caught.
        /// </summary>
        public static bool LocalUrlExists(string url, out long size, CookieContainer cookies)
        {
			try {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
                request.Accept = @"*/*";
                request.Headers.Add("x-flash-version","10,0,32,18");
                // The caller's cookie container is attached so that session cookies gathered while
                // scraping the page go out with the probe as well.
                request.CookieContainer = cookies;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                	if (response.StatusCode == HttpStatusCode.OK){
                		size = response.ContentLength;
                		response.Close();
                		return true;
                	}
                }
            } catch (WebException){}

            // Reached after a caught WebException and after any response whose status is not 200.
            size = -1L;
            return false;
        }

		#endregion

		#region Common (Fast) Methods

		/// <summary>
		/// Downloads the page, sets title with the default pattern, then tries reg1 and only when
		/// that finds nothing tries reg2, both rendered with the same substitution. The title is
		/// assigned before any matching, so the caller gets a title even when the returned media
		/// address is empty.
		/// </summary>
		private static string SimpleGrab(WebClientEx wc, string pageurl, ref string title, string reg1, string reg2, string subs)
		{
            string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			string flv = regExResult(html, reg1, subs);
			if (flv.Length == 0){
				flv = regExResult(html, reg2, subs);
			}
			// Decoding runs after the choice of pattern; an empty match stays empty.
			flv = DecodeURL(flv);
			return flv;
		}

 		/// <summary>
 		/// Single-pattern variant: adds browser-like User-Agent, Accept, Accept-Language and
 		/// Accept-Encoding headers to the caller's client before the download, takes the title with
 		/// titleReg, where an empty titleReg is passed to Utils as is, and applies one pattern. The
 		/// added headers are not removed afterwards.
 		/// </summary>
 		private static string SimpleGrab2(WebClientEx wc, string pageurl, ref string title, string reg1, string subs, string titleReg)
		{
            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
            string html = getDL(pageurl, wc);
			title = getPageTitle(html, titleReg);
			string flv = regExResult(html, reg1, subs);
			flv = DecodeURL(flv);
			return flv;
		}

		private static string GrabWithGetUrl(WebClientEx wc, string pageurl, ref string title, string reg1, string subs, string titleReg, string urlReg, string urlSubs)
		{
            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, titleReg);
			string url = regExResult(pageurl, urlReg, urlSubs);
			if (url.Length == 0 || url == null){
				// An address taken from HTML is usually escaped, so it is decoded; an address
				// built from pageurl is used as built.
				url = regExResult(html, urlReg, urlSubs);
				url = DecodeURL(url);
			}
            // Headers are added again before the second request, so the info page is fetched with
            // them.
            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
			if (url.Length > 0) {
				string infoPage = getDL(url, wc);
				string infoTitle = getPageTitle(infoPage, titleReg);
				// The info page's title replaces the first one only when it is non-empty, so an
				// info document without a usable title keeps the page title.
				if (infoTitle != null && infoTitle.Length > 0) {
					title = infoTitle;
				}
				string flv = regExResult(infoPage, reg1, subs);
				flv = DecodeURL(flv);
				return flv;
			}
			return string.Empty;
		}

		/// <summary>
		/// Same two-step flow as GrabWithGetUrl, except that the first page is obtained by posting
		/// postData to pageurl as a form rather than by a GET; the info page is still fetched with
		/// a GET.
		/// </summary>
		private static string GrabWithPostedGetUrl(WebClientEx wc, string pageurl, ref string title, string reg1, string subs, string titleReg, string urlReg, string urlSubs, string postData)
		{
            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
			// The POST also puts the form Content-type header on wc, next to the browser headers
			// added above.
			string html = getULwithHeader(pageurl, postData, wc);
			title = getPageTitle(html, titleReg);
			string url = regExResult(pageurl, urlReg, urlSubs);
			if (url.Length == 0 || url == null){
				url = regExResult(html, urlReg, urlSubs);
				url = DecodeURL(url);
			}
            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
			if (url.Length > 0) {
				string infoPage = getDL(url, wc);
				string infoTitle = getPageTitle(infoPage, titleReg);
				if (infoTitle != null && infoTitle.Length > 0) {
					title = infoTitle;
				}
				string flv = regExResult(infoPage, reg1, subs);
				flv = DecodeURL(flv);
				return flv;
			}
			return string.Empty;
		}

		/// <summary>
		/// Two-step grab like GrabWithGetUrl but with no headers added, and the title always comes
		/// from the first page; the info page is downloaded straight after its address is derived.
		/// </summary>
		private static string GrabWithGetUrlNoHeaders(WebClientEx wc, string pageurl, ref string title, string reg1, string subs, string titleReg, string urlReg, string urlSubs)
		{
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, titleReg);
			// Same address rules as GrabWithGetUrl: built from pageurl first, from the decoded
			// HTML match otherwise.
			string url = regExResult(pageurl, urlReg, urlSubs);
			if (url.Length == 0 || url == null){
				url = regExResult(html, urlReg, urlSubs);
				url = DecodeURL(url);
			}
			string infoPage = getDL(url, wc);
			string flv = regExResult(infoPage, reg1, subs);
			flv = DecodeURL(flv);
			return flv;
		}

		/// <summary>
		/// Appends the full text of every match of regex in html to urls, in document order,
		/// without clearing the list, so entries already present stay in front. The pattern is
		/// compiled on each call with the same options as regExResult.
		/// </summary>
		private static void getHiAndLo(List<string> urls, string html, string pageurl, string regex) {
			Regex regex1 = new Regex(regex, RegexOptions.Singleline | RegexOptions.IgnoreCase);
			Match match = regex1.Match(html);
			while(match.Success){
				string u = match.Result("$&");
				urls.Add(u);
				match = match.NextMatch();
			}
		}

		/// <summary>
		/// Walks a fixed preference list of keys, 360/480, 480/854, 720/1280, 240/320, 180/320 and
		/// 144/176, and returns the first key that is present in urls and whose address answers 200
		/// to a probe with the client's cookies. Keys outside that list are never returned; an
		/// empty string means none qualified, and callers then fall back to the first key. Example:
		/// with 720/1280 and 240/320 present and the 720/1280 probe failing, the result is
		/// "240/320". Each probe is a full GET, so one call can cost up to six requests.
		/// </summary>
		private static string CheckURLs(SortedList<string, string> urls, WebClientEx wc)
		{
			long size = 0L;
			if (urls.ContainsKey("360/480")) {
				if (LocalUrlExists(urls["360/480"], out size, wc.Cookies)) {
					return "360/480";
				}
			}
			if (urls.ContainsKey("480/854") && LocalUrlExists(urls["480/854"], out size, wc.Cookies)) {
				return "480/854";
			}
			if (urls.ContainsKey("720/1280") && LocalUrlExists(urls["720/1280"], out size, wc.Cookies)) {
				return "720/1280";
			}
			if (urls.ContainsKey("240/320") && LocalUrlExists(urls["240/320"], out size, wc.Cookies)) {
				return "240/320";
			}
			if (urls.ContainsKey("180/320") && LocalUrlExists(urls["180/320"], out size, wc.Cookies)) {
				return "180/320";
			}
			if (urls.ContainsKey("144/176") && LocalUrlExists(urls["144/176"], out size, wc.Cookies)) {
				return "144/176";
			}
			return string.Empty;
		}

		/// <summary>
		/// Gathers what Utils.SelectYouTubeQuality needs and turns its answer into key removals
		/// before CheckURLs picks the final key. When neither 360/480 nor a high key (720/1280 or
		/// 480/854) is present it goes straight to CheckURLs. Otherwise it probes one high address,
		/// with 720/1280 preferred, the 360/480 address and one low address to learn their sizes.
		/// The answer "AUTO" removes all three larger keys, "HQ" removes only 360/480 so a high key
		/// wins, and any other answer leaves the list to CheckURLs' order. The caller's list is
		/// changed in place.
		/// </summary>
		private static string selectResolutionIfNotAuto(SortedList<string, string> urls, long sizevid, string title, WebClientEx wc)
		{
			bool hasTop = urls.ContainsKey("360/480");
			bool hasHigh = urls.ContainsKey("720/1280") || urls.ContainsKey("480/854");
			if (!hasHigh && !hasTop) {
				return CheckURLs(urls, wc);
			}
			long highSize = 0L;
			if (hasHigh) {
				if (urls.ContainsKey("720/1280")) {
					// hasHigh stays true only if the probe succeeds; on failure highSize is -1.
					hasHigh &= LocalUrlExists(urls["720/1280"], out highSize, wc.Cookies);
				} else if (urls.ContainsKey("480/854")) {
					hasHigh &= LocalUrlExists(urls["480/854"], out highSize, wc.Cookies);
				}
			}
			if (hasTop && urls.ContainsKey("360/480")) {
				// sizevid is a by-value parameter, so the size learned here reaches only
				// SelectYouTubeQuality, never the caller.
				hasTop &= LocalUrlExists(urls["360/480"], out sizevid, wc.Cookies);
			}
			// The low size comes from the first of 240/320, 180/320 and 144/176 that is present,
			// or else from the last key in sort order; the probe's true or false result is
			// ignored, so a failed probe leaves lowSize at -1.
			long lowSize = 0L;
			if (urls.ContainsKey("240/320")) {
				LocalUrlExists(urls["240/320"], out lowSize, wc.Cookies);
			} else if (urls.ContainsKey("180/320")) {
				LocalUrlExists(urls["180/320"], out lowSize, wc.Cookies);
			} else if (urls.ContainsKey("144/176")) {
				LocalUrlExists(urls["144/176"], out lowSize, wc.Cookies);
			} else {
				// The last key is the greatest one under the list's comparer, not the last one
				// added. The list is non-empty here, because the method already returned when
				// neither a top nor a high key existed.
				LocalUrlExists(urls[urls.Keys[urls.Count - 1]], out lowSize, wc.Cookies);
			}
			string quality = Utils.SelectYouTubeQuality(hasTop, hasHigh, sizevid, highSize, lowSize, title);
			if (quality == "AUTO") {
				urls.Remove("360/480");
				urls.Remove("480/854");
				urls.Remove("720/1280");
			} else if (quality == "HQ") {
				urls.Remove("360/480");
			}
			return CheckURLs(urls, wc);
		}
		
		#endregion
		
		#region Specific Methods ********************

		/// <summary>
		/// Page-pattern site: SimpleGrab with both of the site's page patterns and its one
		/// substitution.
		/// </summary>
		public static string GetFlv_GoogleVideo(WebClientEx wc, string pageurl, ref string title) {
        		
			string site = "googlevideo.com";
			return SimpleGrab(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageRegEx2(site),
			                  Sites.Instance.GetPageSubstitution(site)
			                 );
		}

		/// <summary>
		/// Same extraction as GetFlv_GoogleVideo, with pageurl passed on unchanged.
		/// </summary>
		public static string GetFlv_GoogleVideoEs(WebClientEx wc, string pageurl, ref string title) {
			return GetFlv_GoogleVideo(wc, pageurl, ref title);
		}

        /// <summary>
        /// Builds a media address from the page's video variable with a fixed 320x240 path
        /// template, then switches the size marker according to Utils.GetDailymotionHQEnabled. A
        /// page containing "lastFM" is replaced by a related-artist page whose address embeds the
        /// URL-encoded path and query of the original, and title and video variable are then read
        /// from that page. No match gives an empty result.
        /// </summary>
        public static string GetFlv_Dailymotion(WebClientEx wc, string pageurl, ref string title)
        {
            string html = getDL(pageurl, wc);
			if (html.Contains("lastFM")){
				Uri pageUri = new Uri(pageurl);
				html = getDL("http://www.dailymotion.com/relatedArtist/" + HttpUtility.UrlEncode(pageUri.PathAndQuery) + "/video/x4eslq", wc);
			}
			title = getPageTitle(html, string.Empty);
			string url = regExResult(html, @".addVariable\(""video"",\s""(.*?)\""\);", "http://www.dailymotion.com/cdn/H264-320x240/video/$1.mp4?auth=0");
			// The captured variable is percent-decoded only after being placed in the template.
			url = HttpUtility.UrlDecode(url);
			if (url.Length > 0) {
				string ret = string.Empty;
				// With the high-quality option, the first pattern keeps everything around the size
				// marker: ".../cdn/H264-320x240/video/abc.mp4?auth=0" becomes
				// ".../cdn/H264-848x480/video/abc.mp4?auth=0". The shorter patterns return only
				// the part before the marker plus the new marker, dropping the tail.
				if (Utils.GetDailymotionHQEnabled()) {
					ret = regExResult(url, @"^(.*?)H264-320x240(.*)$", "$1H264-848x480$2");
					if (ret.Length == 0) {
						ret = regExResult(url, @"^(.*?)H264-320x240", "$1H264-848x480");
					}
					if (ret.Length == 0) {
						ret = regExResult(url, @"^(.*?)H264-320x240", "$1H264-848x480");
					}
				}
				// Without the option, or when no high rewrite matched, the first pattern
				// reproduces the 320x240 address unchanged; the later patterns drop the tail and,
				// in one of them, switch to 512x384.
				if (ret.Length == 0){
					ret = regExResult(url, @"^(.*?)H264-320x240(.*)$", @"$1H264-320x240$2");
					if (ret.Length == 0){
						ret = regExResult(url, @"^(.*?)H264-320x240", @"$1H264-512x384");
					}
					if (ret.Length == 0){
						ret = regExResult(url, @"^(.*?)H264-320x240", @"$1H264-320x240");
					}
				}
				ret = HttpUtility.UrlDecode(ret);
                return ret;
			}
			return string.Empty;
        }

        /// <summary>
        /// Handled by the GetFlv_Dailymotion extraction, including its related-artist detour.
        /// </summary>
        public static string GetFlv_virgilio(WebClientEx wc, string pageurl, ref string title)
		{
			return GetFlv_Dailymotion(wc, pageurl, ref title);	
		}
		
        /// <summary>
        /// Handled by the GetFlv_Dailymotion extraction with pageurl unchanged.
        /// </summary>
        public static string GetFlv_alice(WebClientEx wc, string pageurl, ref string title)
		{
			return GetFlv_Dailymotion(wc, pageurl, ref title);
		}

        /// <summary>
        /// Tries the site's page pattern first. When that finds nothing, the page's meta "medium"
        /// content is read as an address and handed to GetFlv_YouTube, so that branch returns
        /// whatever that method finds. When it finds something, the "flashPlayerURL_d=" text is
        /// removed and the result is cut into pieces around ":cid:1:", "I:" and "CID:" markers,
        /// which are joined with two fixed literal segments between them.
        /// </summary>
        public static string GetFlv_Metacafe(WebClientEx wc, string pageurl, ref string title)
        {
            string site = "metacafe.com";
            string res = SimpleGrab2(wc, pageurl, ref title, Sites.Instance.GetPageRegEx1(site), Sites.Instance.GetPageSubstitution(site), string.Empty);
            if (res.Length == 0){
                res = SimpleGrab2(wc, pageurl, ref title, @"<meta\sname=""medium""\scontent=""([^>]*?)""\s/>", @"^(.*?)$", string.Empty);
                res = GetFlv_YouTube(wc, res, ref title);
            } else {
                res = res.Replace("flashPlayerURL_d=", string.Empty);
                // Patterns ignore case, so "I:" and "CID:" also match lower-case text; a piece
                // whose marker is missing comes back empty and the join still happens, leaving
                // only the fixed segments for it.
                string[] a = {
                    regExResult(res, "(.*?):cid:1:(.*?)$", "$1"),
                    "703936:cid:5:",
                    regExResult(res, "(.*?)I:.*(CID:.*?$)", "$1"),
                    ":tax:69:landingPageID_d=705291:cid:2:",
                    regExResult(res, "(.*?)I:.*(CID:.*?$)", "$2")
                };
                res = a[0] + a[1] + a[2] + a[3] + a[4];
            }
            return res;
        }
        
		/// <summary>
		/// Two pages: the site page gives the player page address through the GetURL pattern and
		/// substitution, without decoding, and SimpleGrab2 then reads the media link and title from
		/// that second page. The title taken from the first page is always overwritten by the
		/// second call.
		/// </summary>
		public static string GetFlv_MySpace(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "myspace.com";
			
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			
			string url = regExResult(html, Sites.Instance.GetGetURLRegEx(site), Sites.Instance.GetGetURL(site));
			
			string flv = SimpleGrab2(wc, url, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site)
			                 );
			return flv;
		}

        /// <summary>
        /// GrabWithGetUrl with an empty title pattern, so both pages are titled by Utils' default
        /// handling.
        /// </summary>
        public static string GetFlv_DaleAlPlay(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "dalealplay.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
		public static string GetFlv_YahooVideo(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "video.yahoo.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_Vimeo(WebClientEx wc, string pageurl, ref string title)	{

            wc.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729; .NET CLR 1.1.4322; AskTbCCCP/3.15.2/31800; SE 2.X MetaSr 1.0)");
            wc.Headers.Add(HttpRequestHeader.Accept, "*/*");
            wc.Headers.Add(HttpRequestHeader.AcceptLanguage, "it-it,it;q=0.8,en-us;q=0.5,en;q=0.3");
            wc.Headers.Add(HttpRequestHeader.AcceptCharset, "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
            wc.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
            wc.Headers.Add(HttpRequestHeader.Pragma, "no-cache");
            string newpageurl = pageurl.Replace("http://vimeo.com", "http://player.vimeo.com/video");
			// The player page result is not kept; the values are read from the config page fetched
			// next.
			string html = wc.DownloadString(newpageurl);
            // The User-Agent is added again before each download.
            wc.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729; .NET CLR 1.1.4322; AskTbCCCP/3.15.2/31800; SE 2.X MetaSr 1.0)");
            html = wc.DownloadString(newpageurl + "/config");
            string sign = regExResult(newpageurl, @"/(\d+)", "$1");
            wc.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729; .NET CLR 1.1.4322; AskTbCCCP/3.15.2/31800; SE 2.X MetaSr 1.0)");
            html = wc.DownloadString(newpageurl + "/config");
			// Each value is the text after its key in the config up to the next comma; nothing is
			// trimmed or encoded before it goes into the query string.
			string sig = regExResult(html, @"\.exec(.*?)signature:\s+(.*?),", @"$2");
			string timestamp = regExResult(html, @"\.exec(.*?)timestamp:\s+(.*?),", @"$2");
			// The title is tried in double quotes and then in single quotes; if neither matches,
			// the caller gets an empty title.
			title = regExResult(html, @"\.exec(.*?)title:\s\""(.*?)\""", @"$2");
			if (title.Length == 0){
				title = regExResult(html, @"\.exec(.*?)title:\s\'(.*?)\'", @"$2");
			}
			bool hd = false;
			string hdf = regExResult(html, @"\.exec(.*?)hd:\s([0-9])", @"$2");
			if (hdf == "1"){
				hd = true;
			}
			string url = "http://player.vimeo.com/play_redirect?clip_id="
				+ sign + "&sig=" + sig + "&time=" + timestamp + "&quality=" + (hd ? "hd" : "sd");
            // These headers are added after the last download here, so they only matter for what
            // the caller does next with wc, such as fetching the returned address.
            wc.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729; .NET CLR 1.1.4322; AskTbCCCP/3.15.2/31800; SE 2.X MetaSr 1.0)");
            wc.Headers.Add("Referer", newpageurl + "/config");
			return url;
		}

        public static string GetFlv_BlipTv(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "blip.tv";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        /// <summary>
        /// The site's media value is Base64 text of the real address; it is decoded and read as
        /// UTF-8. An empty grab result decodes to an empty string, while text that is not valid
        /// Base64 throws FormatException.
        /// </summary>
        public static string GetFlv_TuTv(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "tu.tv";
			
			string preflv =  GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
			byte[] cvrt = Convert.FromBase64String(preflv);
			return Encoding.UTF8.GetString(cvrt);
		}
		
		public static string GetFlv_MyVideo(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "myvideo.de";
			
			return SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        public static string GetFlv_NetLog(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "netlog.com";
			
			string html = SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
			
			if (!html.StartsWith("http://"))
			{
				string pages = wc.DownloadString(pageurl);
				html = regExResult(pages, "current_url: '(.*?)', videoid", "$1");
				if (html.StartsWith("http://"))
				{
					html = GetFlv_YouTube(wc, html, ref title);
				}
			} else {
				html = html.Replace("flashPlayerURL_d=", string.Empty);
			}			
			return html;
		}

        public static string GetFlv_Break(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "break.com";
			
			return SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        /// <summary>
        /// Builds a form body from the page address with the site's GetURL pattern and PostData
        /// substitution, posts it to the site's post URL and extracts the media link from the
        /// reply. The page is downloaded only for its title. Unlike the grab helpers, the result is
        /// not URL-decoded.
        /// </summary>
        public static string GetFlv_Video123(WebClientEx wc, string pageurl, ref string title)
		{
			string site = "123video.nl";
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			string id = regExResult(pageurl,
			                Sites.Instance.GetGetURLRegEx(site),
			                Sites.Instance.GetPostData(site)
			                       );
			string flv = getULwithHeader(Sites.Instance.GetPostUrl(site),
			                             id, wc);
			flv = regExResult(flv,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site));
			
			return flv;
		}
		
		public static string GetFlv_Bofunk(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "bofunk.com";
			
			return SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        public static string GetFlv_Collegehumor(WebClientEx wc, string pageurl, ref string title) {

            string site = "collegehumor.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

		/// <summary>
		/// Tries the site's own pattern; if that finds nothing, the source of a 425 by 349 iframe
		/// on the page is taken as an embedded video address and resolved with GetFlv_YouTube. The
		/// iframe search downloads the page again and resets the title.
		/// </summary>
		public static string GetFlv_Elrellano(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "elrellano.com";
			string html = SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
			if (html.Length > 0){
				return html;
			}
			string url = SimpleGrab2(wc, pageurl, ref title, @"<iframe\swidth=""425""\sheight=""349""\ssrc=""([^>]*?)""\sframeborder=""0""></iframe>", "$1", string.Empty);
			html = GetFlv_YouTube(wc, url, ref title);
			return html;
		}

        public static string GetFlv_Spike(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "spike.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        /// <summary>
        /// Turns a hex string into bytes, two digits per byte, upper or lower case: "abc" is first
        /// padded to "0abc" and gives 0x0A, 0xBC. An empty string gives null instead of an empty
        /// array, and a non-hex character makes Convert.ToByte throw FormatException.
        /// </summary>
        private static byte[] GetBytes(string hex)
        {
            if (hex == string.Empty) { return null; }
            if (hex.Length % 2 == 1) { hex = "0" + hex; }

            int nBytes = hex.Length / 2;
            byte[] bytes = new byte[nBytes];
            for (int i = 0; i < nBytes; i++) {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// AES decryption: key, IV and ciphertext arrive as hex, the mode is CBC with PKCS7
        /// padding, and the plaintext is read as UTF-8 with every '-' removed. KeySize and
        /// BlockSize are set before Key and IV, because setting a size clears a key or IV already
        /// assigned. Key and IV must each be 16 bytes, 32 hex digits, to fit the 128-bit sizes, and
        /// the ciphertext a whole number of 16-byte blocks; otherwise CryptographicException is
        /// thrown.
        /// </summary>
        private static string Decrypt(string associatedval, string key, string iv)
        {
            string strKey = key;
            byte[] key0 = GetBytes(strKey);
            System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
            rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
            rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            rDel.KeySize = 128;
            rDel.BlockSize = 128;
            rDel.Key = key0;
            rDel.IV = GetBytes(iv);

            byte[] data = GetBytes(associatedval);
            System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] plain = cTransform.TransformFinalBlock(data, 0, data.Length);
            string result = System.Text.Encoding.UTF8.GetString(plain);
            string ret = result.Replace("-", "");
            return ret;
        }

        /// <summary>
        /// Reads the id that follows the encoded "watch%2F" in the page address, fetches the movie
        /// list for that id and takes the title, a random host and an encrypted path from it. The
        /// path is Base64; its bytes are written as lower-case hex only because Decrypt takes hex,
        /// and GetBytes there turns them back into the same bytes. Key and IV are stored
        /// Base64-encoded, decoded to text, and that text is read as hex by Decrypt. The media
        /// address is the host followed by the lower-cased plaintext.
        /// </summary>
        public static string GetFlv_Veoh(WebClientEx wc, string pageurl, ref string title) {

            string flv = string.Empty;
            // This first download's result is replaced before it is ever read.
            string pagehtml = wc.DownloadString(pageurl);
            string id = regExResult(pageurl, @"watch%2F(.*?)$", "$1");
            if (id.Length > 0) {
                pagehtml = wc.DownloadString("http://www.veoh.com/movieList.html?permalinkId=" + id + "&resultType=flv");
                title = regExResult(pagehtml, @"host:\scol_0_0:\s([^>]*?)\,\scaptions", @"$1");
                string host = regExResult(pagehtml, @"randomHost:\s""([^>]*?)""", @"$1");
                string cms = regExResult(pagehtml, @"col_9_0:\s""([^>]*?)""", @"$1");
                byte[] cvrt = Convert.FromBase64String(cms);
                string hexstr2 = BitConverter.ToString(cvrt).Replace("-", "").ToLower();
                byte[] cvrt2 = Convert.FromBase64String("VEOH_KEY_BASE64_PLACEHOLDER");
                string key0 = Encoding.UTF8.GetString(cvrt2);
                byte[] cvrt3 = Convert.FromBase64String("VEOH_IV_BASE64_PLACEHOLDER");
                string iv0 = Encoding.UTF8.GetString(cvrt3);
                string hexstr = Decrypt(hexstr2, key0, iv0);
                flv = host + hexstr.ToLower();
            }

            if (!flv.StartsWith("http://")) {
            	flv = regExResult(pageurl, @"resourceurl%22%3A%5B%22(.*?)%22", "$1");
            	if (flv.Length == 0){
					flv = regExResult(pageurl, @"previewResource%22:%22(.*?)%22", "$1");
            	}
				if (flv.StartsWith("http://")) {
					flv = GetFlv_YouTube(wc, flv, ref title);
				}
            }

            return flv;
        }

        /// <summary>
        /// Falls back to a "url" value ending in ":key" on the page, found by a second SimpleGrab2
        /// download, and resolves it with GetFlv_YouTube.
        /// </summary>
        public static string GetFlv_Vox(WebClientEx wc, string pageurl, ref string title) {

            string site = "vox.com";

            string html = SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
            if (html.Length == 0) {
                string url = SimpleGrab2(wc, pageurl, ref title, @"""url"":""(.*?):key"",", "$1", string.Empty);
                html = GetFlv_YouTube(wc, url, ref title);
            }
			return html;
		}

        /// <summary>
        /// Two-step grab without extra headers, using the site's own title pattern.
        /// </summary>
        public static string GetFlv_tvazteca(WebClientEx wc, string pageurl, ref string title) {

            string site = "tvazteca.com";

            return 	GrabWithGetUrlNoHeaders(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

		public static string GetFlv_animeepisodes(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "animeepisodes.net";
			
			return 	GrabWithGetUrlNoHeaders(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
        /// <summary>
        /// Runs the two-step grab, then downloads the page once more and puts a value derived from
        /// it in front of the grab result; when that value is empty the grab result is returned
        /// alone.
        /// </summary>
        public static string GetFlv_joj(WebClientEx wc, string pageurl, ref string title) {
        	
        	string site = "joj.sk";
        	
        	string ex =  	GrabWithGetUrlNoHeaders(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        	
        	string html = getDL(pageurl, wc);
        	string src = regExResult(html, @"precomputevideostatistics\(""(.*?)""", @"playlist:\[\{");
        	string dec = DecodeURL(src);
        	return dec+ex;
        }

		public static string GetFlv_ro220(WebClientEx wc, string pageurl, ref string title) {

			string site = "ro220.com";

			return SimpleGrab2(wc, pageurl, ref title,
			                   Sites.Instance.GetPageRegEx1(site),
			                   Sites.Instance.GetPageSubstitution(site),
			                   string.Empty
			                  );
		}
		
        public static string GetFlv_elbutanero(WebClientEx wc, string pageurl, ref string title) {

            string site = "elbutanero.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_meristation(WebClientEx wc, string pageurl, ref string title) {

            string site = "meristation.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_vidiac(WebClientEx wc, string pageurl, ref string title)
        {
            string site = "vidiac.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        public static string GetFlv_nothingtoxic(WebClientEx wc, string pageurl, ref string title)
        {
            string site = "nothingtoxic.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }
        
        public static string GetFlv_porkolt(WebClientEx wc, string pageurl, ref string title) {

            string site = "porkolt.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

		/// <summary>
		/// Adds browser headers, takes the page title and cuts it at the last '|', so "Clip name |
		/// Site" becomes "Clip name". The media link is searched with two patterns, each capturing
		/// what stands between its opening quote and "flv'", and then decoded.
		/// </summary>
		public static string GetFlv_NudeTube(WebClientEx wc, string pageurl, ref string title) {
		
			wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
			
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			int bar = title.LastIndexOf('|');
			if (bar >= 0) {
				title = title.Substring(0, bar).Trim();
			}
			string flv = regExResult(html, @"location=\'(.*?)flv\'\;", "$1");
			if (flv.Length == 0){
				flv = regExResult(html, @"flv_url=\'(.*?)flv\',", "$1");
			}
			flv = DecodeURL(flv);
			return flv;
		}

        /// <summary>
        /// Same title cut as GetFlv_NudeTube; the first pattern takes a file= value up to a quote
        /// and semicolon, the second a file_url value.
        /// </summary>
        public static string GetFlv_RedTube(WebClientEx wc, string pageurl, ref string title) {

            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");

            string html = getDL(pageurl, wc);
            title = getPageTitle(html, string.Empty);
            int bar = title.LastIndexOf('|');
            if (bar >= 0) {
                title = title.Substring(0, bar).Trim();
            }
            string flv = regExResult(html, @"file=([^<]*?)\'\;", "$1");
            if (flv.Length == 0) {
                flv = regExResult(html, @"file_url=\'(.*?)flv\'\;", "$1");
            }
            flv = DecodeURL(flv);
            return flv;
        }

        /// <summary>
        /// Recovers the media path from four page values: a hex string v, two integer seeds so and
        /// lo, and a server number. If the page address matches the first site key's GetURL
        /// pattern, the values are read from a page built from that id on the second site's host;
        /// otherwise the address is matched against the second key's pattern and the given page
        /// itself is downloaded. Each value pattern is a GetURL pattern followed by a suffix naming
        /// the value (_v, _l, _k, _s) and its value= capture. The hex string is then unscrambled as
        /// below and placed in a file path on the numbered server.
        /// </summary>
        public static string GetFlv_Megavideo(WebClientEx wc, string pageurl, ref string title) {
            string html, v, so, lo, server;
			string vids = regExResult(pageurl,
			                Sites.Instance.GetGetURLRegEx("megavideo.com"),
			                Sites.Instance.GetPageSubstitution("megavideo.com")
			                       );
			// An empty first match selects the branch that reads the given page directly.
			if (vids.Length == 0){
				vids = regExResult(pageurl,
				                Sites.Instance.GetGetURLRegEx("megaporn.com"),
				                Sites.Instance.GetPageSubstitution("megaporn.com")
				                       );
                html = getDL(pageurl, wc);
				v = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megaporn.com") + "_v'\\].*value=\"(.*?)\";",
				                    Sites.Instance.GetPageSubstitution("megavideo.com"));
				so = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megaporn.com") + "_l'\\].*value=\"(\\d+)\";",
				                    Sites.Instance.GetPageSubstitution("megavideo.com"));
				lo = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megaporn.com") + "_k'\\].*value=\"(\\d+)\";",
				                    Sites.Instance.GetPageSubstitution("megavideo.com"));
				server = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megaporn.com") + "_s'\\].*value=\"(\\d+)\";",
				                    "$1");
				title = regExResult(html,
				                   @"<title>(.*?)</title>",
				                   "$1");
				// Titles come from the <title> element, percent-decoded, with '+' turned into
				// spaces.
				title = DecodeURL(title);
				title = title.Replace('+', ' ');
			} else {
                html = getDL("http://www.megaporn.com/video/" + vids, wc);
				v = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megavideo.com") + "_v'\\].*value=\"(.*?)\";",
				                    Sites.Instance.GetPageSubstitution("megavideo.com"));
				so = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megavideo.com") + "_l'\\].*value=\"(.*?)\";",
				                    Sites.Instance.GetPageSubstitution("megavideo.com"));
				lo = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megavideo.com") + "_k'\\].*value=\"(.*?)\";",
				                    Sites.Instance.GetPageSubstitution("megavideo.com"));
				server = regExResult(html,
				                    Sites.Instance.GetGetURLRegEx("megavideo.com") + "_s'\\].*value=\"(.*?)\";",
				                    "$1");
				title = regExResult(html,
				                   @"<title>(.*?)</title>",
				                   "$1");
				title = DecodeURL(title);
				title = title.Replace('+', ' ');
			}
			
			string param = string.Empty;
			
			string data = v;
			
			// int.Parse throws FormatException when a seed was not found, since regExResult then
			// returns an empty string.
			int high = int.Parse(so);
            int low = int.Parse(lo);
            
            // Each hex digit becomes four characters '0' or '1': 'a' is 10, which gives "1010". A
            // v of 32 hex digits gives 128 bit characters; the swaps below touch positions up to
            // 127, so v needs at least 32 digits.
            StringBuilder bits = new StringBuilder();
            foreach (char c in data.ToCharArray())
			{
            	bits.Append(Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0'));
			}
			param = bits.ToString();
			
			
			// Two linear congruential sequences run side by side and each key is their sum modulo
			// 128, a position in the first 128 bits. Example with both seeds 1: high becomes (11 +
			// 77213) % 81371 = 77224, low becomes (17 + 92717) % 192811 = 92734, and keys[0] =
			// 169958 % 128 = 102. After the first step high stays below 81371 and low below
			// 192811, so the products stay within int.
			int [] keys = new int[384];
			for (int i = 0; i < 384; i++) {
				high = (high * 11 + 77213) % 81371;
				low = (low * 17 + 92717) % 192811;
				keys[i] = (high + low) % 128;
			}

			// Keys 256 down to 0 drive swaps: position keys[i] trades places with position i %
			// 128, starting from the highest i, so the loop direction is part of the scheme. Keys
			// 257 to 383 serve only the XOR pass below; key 256 serves both.
			char[] cc = param.ToCharArray();
			for (int i = 256; i >= 0; i--) {
				char swap = cc[keys[i]];
				cc[keys[i]] = cc[i % 128];
				cc[i % 128] = swap;
			}
			// XOR with 0 or 1 flips the character code between '0' (48) and '1' (49), so the array
			// still holds only bit characters; the low bit of keys 256 to 383 decides which of the
			// first 128 positions flip.
			for (int i = 0; i < 128; i++) {
				cc[i] = (char)(cc[i] ^ (keys[i + 256] & 1));
			}
			param = new string(cc);
			data = string.Empty;
            // Each run of four bit characters is parsed back into a number 0 to 15 and written as
            // one lower-case hex digit, giving 32 digits; "1010" yields "a".
            for (int i = 0; i < 32; i++) {
                int x = Convert.ToByte(param.Substring(i * 4, 4), 2);
                data += string.Format("{0:x}", x);
            }
			
			return "http://www" + server + ".megavideo.com/files/" + data.ToLower() + "/";
			
		}

		/// <summary>
		/// Same unscrambling as GetFlv_Megavideo, applied to the given page directly with this site
		/// key's substitution for the hex string and seeds; the address is built on this site's
		/// host.
		/// </summary>
		public static string GetFlv_Megaporn(WebClientEx wc, string pageurl, ref string title) {
            string v, so, lo, server;
            string html = getDL(pageurl, wc);
            v = regExResult(html,
                            Sites.Instance.GetGetURLRegEx("megaporn.com") + "_v'\\].*value=\"(.*?)\";",
                            Sites.Instance.GetPageSubstitution("megaporn.com"));
            so = regExResult(html,
                            Sites.Instance.GetGetURLRegEx("megaporn.com") + "_l'\\].*value=\"(\\d+)\";",
                            Sites.Instance.GetPageSubstitution("megaporn.com"));
            lo = regExResult(html,
                            Sites.Instance.GetGetURLRegEx("megaporn.com") + "_k'\\].*value=\"(\\d+)\";",
                            Sites.Instance.GetPageSubstitution("megaporn.com"));
            server = regExResult(html,
                            Sites.Instance.GetGetURLRegEx("megaporn.com") + "_s'\\].*value=\"(\\d+)\";",
                            "$1");
            title = regExResult(html,
                               @"<title>(.*?)</title>",
                                "$1");
            title = DecodeURL(title);
            title = title.Replace('+', ' ');

            string param = string.Empty;

			string data = v;
			int high = int.Parse(so);
            int low = int.Parse(lo);

            StringBuilder bits = new StringBuilder();
            foreach (char c in data.ToCharArray())
			{
            	bits.Append(Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0'));
			}
			param = bits.ToString();
			
			
			int [] keys = new int[384];
			for (int i = 0; i < 384; i++) {
				high = (high * 11 + 77213) % 81371;
				low = (low * 17 + 92717) % 192811;
				keys[i] = (high + low) % 128;
			}
			
			
			char[] cc = param.ToCharArray();
			for (int i = 256; i >= 0; i--) {
				char swap = cc[keys[i]];
				cc[keys[i]] = cc[i % 128];
				cc[i % 128] = swap;
			}
			for (int i = 0; i < 128; i++) {
				cc[i] = (char)(cc[i] ^ (keys[i + 256] & 1));
			}
			param = new string(cc);
			data = string.Empty;
            for (int i = 0; i < 32; i++) {
                int x = Convert.ToByte(param.Substring(i * 4, 4), 2);
                data += string.Format("{0:x}", x);
            }
			
			return "http://www" + server + ".megaporn.com/files/" + data.ToLower() + "/";		}

        /// <summary>
        /// Like GrabWithGetUrlNoHeaders, except that before the info page it requests the threadUrl
        /// value found on the page.
        /// </summary>
        public static string GetFlv_livevideo(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "livevideo.com";
			
			string reg1 = Sites.Instance.GetPageRegEx1(site);
			string subs = Sites.Instance.GetPageSubstitution(site);
			string titlereg = Sites.Instance.GetTitleRegEx(site);
			string urlReg = Sites.Instance.GetGetURLRegEx(site);
			string urlSubs = Sites.Instance.GetGetURL(site);
			
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, titlereg);
			string url = regExResult(pageurl, urlReg, urlSubs);
			if (url.Length == 0 || url == null){
				url = regExResult(html, urlReg, urlSubs);
				url = DecodeURL(url);
			}
			string threadUrl = regExResult(html, @"threadUrl=(.*?)&", "$1");
			threadUrl = DecodeURL(threadUrl);
			// The response is discarded; the request matters only for whatever effect it has
			// before the info page is fetched, so it must stay ahead of that download.
			getDL(threadUrl, wc);
			string infoPage = getDL(url, wc);
			string flv = regExResult(infoPage, reg1, subs);
			flv = DecodeURL(flv);
			return flv;
		}

        /// <summary>
        /// Posts the site's auth data to its auth URL first and ignores the reply; the page grab
        /// then follows on the same client.
        /// </summary>
        public static string GetFlv_PornoTube(WebClientEx wc, string pageurl, ref string title) {

            string site = "porntube.com";

            getULwithHeader(Sites.Instance.GetAuth(site),
								    Sites.Instance.GetAuthData(site), wc);

			return SimpleGrab2(wc, pageurl, ref title, Sites.Instance.GetPageRegEx1(site),
				               Sites.Instance.GetPageSubstitution(site), string.Empty);
        }

        public static string GetFlv_zappinternet(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "zappinternet.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        /// <summary>
        /// Same post-and-extract flow as GetFlv_Video123, with this site key's URL, form and
        /// pattern settings.
        /// </summary>
        public static string GetFlv_libero(WebClientEx wc, string pageurl, ref string title) {
			
 			string site = "fotos.libero.it";
			
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			string id = regExResult(pageurl,
			                Sites.Instance.GetGetURLRegEx(site),
			                Sites.Instance.GetPostData(site)
			                       );
			string flv = getULwithHeader(Sites.Instance.GetPostUrl(site),
			                             id, wc);
			flv = regExResult(flv,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site));
			
			return flv;
		}

        /// <summary>
        /// The literal text "&amp;amp;output_format=" is removed wherever it appears in the grabbed
        /// link.
        /// </summary>
        public static string GetFlv_dada(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "dada.pe";
			
			string flv =  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
			return flv.Replace("&amp;output_format=","");
		}

		public static string GetFlv_clickjuegos(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "clickjuegos.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
        public static string GetFlv_rutube(WebClientEx wc, string pageurl, ref string title) {

            string site = "rutube.ru";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        public static string GetFlv_kewego(WebClientEx wc, string pageurl, ref string title) {

            string site = "kewego.com";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        public static string GetFlv_orangees(WebClientEx wc, string pageurl, ref string title) {

			string site = "orange.es";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}
        
        public static string GetFlv_buenamusica(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "buenamusica.cl";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        public static string GetFlv_globo(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "globo.tv";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        /// <summary>
        /// Four strategies in order, each returning as soon as it yields something. First, direct
        /// download links matching an "a_" file pattern, then a "b_" pattern, returning the first
        /// match in the page. Second, the site's two-step grab. Third, a form built from the page
        /// plus an hq flag, posted to the site's post URL. Last, a media-generator request built
        /// from the id in the page address. The third and fourth results get
        /// "&amp;start=0&amp;end=1" appended.
        /// </summary>
        public static string GetFlv_gametrailers(WebClientEx wc, string pageurl, ref string title) {

            string site = "gametrailers.com";
			
			string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			List<string> urls = new List<string>();
			getHiAndLo(urls, html, pageurl, "http://www.gametrailers.com/external.php\\?freelink=http%3A%2F%2Fdownload.gametrailers.com%2Fvideos%2F.*?%2Fgt_(.*?)a_(.*?).mov");
			if (urls.Count == 0){
				getHiAndLo(urls, html, pageurl, "http://www.gametrailers.com/external.php\\?freelink=http%3A%2F%2Fdownload.gametrailers.com%2Fvideos%2F.*?%2Fgt_(.*?)b_(.*?).mov");
			}
			if (urls.Count > 0) {
				return urls[0];
			}
			
			// This grab downloads the page again and overwrites the title set above.
			string flv = GrabWithGetUrl(wc, pageurl, ref title,
			                  		Sites.Instance.GetPageRegEx1(site),
			                  		Sites.Instance.GetPageSubstitution(site),
			                  		string.Empty,
			                  		Sites.Instance.GetGetURLRegEx(site),
			                  		Sites.Instance.GetGetURL(site)
			                 );
			if (flv.Length > 0) {
				return flv;
			}
			
			string text = regExResult(html, Sites.Instance.GetGetURLRegEx(site), Sites.Instance.GetPostData(site));
            if (text.Length > 0) {
				// hq=1 is sent when the text "HQ" appears anywhere in the page, case-sensitively,
				// and hq=0 otherwise.
				if (html.Contains("HQ")) {
                    text = "hq=1&" + text;
                } else {
                    text = "hq=0&" + text;
                }
                string url = getULwithHeader(Sites.Instance.GetPostUrl(site), text, wc);
				string flv2 = regExResult(url, Sites.Instance.GetPageRegEx1(site), Sites.Instance.GetPageSubstitution(site));
				flv2 = DecodeURL(flv2) + "&start=0&end=1";
				return flv2;
			}

            // The id is whatever lies between the first "video/" and the next '/', so
            // ".../video/some-trailer/12345" gives "some-trailer".
            string id = regExResult(pageurl, @"video/(.*?)/", "$1");
            string data = getDL("http://www.gametrailers.com/neo/?page=xml.mediaplayer.Mediagen&movieId=" + id, wc);
            string flv3 = regExResult(data, Sites.Instance.GetPageRegEx1(site), @"$1");
            flv3 = DecodeURL(flv3) + "&start=0&end=1";
            return flv3;
		}
				
		public static string GetFlv_clipfish(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "clipfish.de";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
        public static string GetFlv_batanga(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "batanga.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty,
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        /// <summary>
        /// When the two-step grab finds nothing, an encoded .flv address is pulled from the page,
        /// appended to the site's player-file address, and that address is resolved with
        /// GetFlv_YouTube.
        /// </summary>
        public static string GetFlv_vxv(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "vxv.com";
			
			string res = GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
			if (res.Length == 0){
				string html = wc.DownloadString(pageurl);
				string flv = regExResult(html, @"\}(.*?)http%3A\/\/(.*?).flv%26", @"http%3A\/\/$2.flv");
				string url = @"http://www.vxv.com/webm/9?file=" + flv;
                res = GetFlv_YouTube(wc, url, ref title);
			}
			return res;
		}

        public static string GetFlv_sevenload(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "sevenload.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_liveleak(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "liveleak.com";
			
			string res = GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
			
			return res;
		}

        public static string GetFlv_terra(WebClientEx wc, string pageurl, ref string title) {

            string site = "terra.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_YouPorn(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "youporn.com";
			
			string re4 = regExResult(pageurl,
			                @"http://(preview|www)\.youporn\.com/information/watch/([^<]*?)/([^<]*?)/",
			                "$2"
			                        );
			
            if (re4.Length > 0) {
            	pageurl = pageurl.Replace(re4, "13483021");
            } else {
            	pageurl = pageurl.ToLower().Replace("www.youporn.com" , "preview.youporn.com");
            }
            string auth = Sites.Instance.GetAuth(site);
            getDL(auth, wc);

            string res = SimpleGrab2(wc, pageurl, ref title,
                              	Sites.Instance.GetPageRegEx1(site),
                              	Sites.Instance.GetPageSubstitution(site),
                              	Sites.Instance.GetTitleRegEx(site)
                             	);
            res = res.Replace("profile://", "http://");
            return res;
        }

        /// <summary>
        /// Requests the site's auth URL first and discards the reply, then grabs the page with the
        /// site's title pattern.
        /// </summary>
        public static string GetFlv_yuvutu(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "yuvutu.com";
			
			
			string auth = Sites.Instance.GetAuth(site);
			getDL(auth, wc);
			
			return SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site)
			                 );
		}

        public static string GetFlv_xvideos(WebClientEx wc, string pageurl, ref string title) {

            string site = "xvideos.com";

            string res = SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );

            return res;
        }

        public static string GetFlv_tuporno(WebClientEx wc, string pageurl, ref string title) {

            string site = "tuporno.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

		public static string GetFlv_blastro(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "blastro.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_tubeko(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "tubeko.com";
			
			string flv = SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
			flv = flv.Replace("profile://", "http://");
			return flv;
		}

        public static string GetFlv_pornhub(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "pornhub.com";
			
			string flv = SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
			if (flv.Length == 0){
				flv = SimpleGrab2(wc, pageurl, ref title,
						         "[\\[\\s\\]]*\"(.*?)([^\"\"].*?)\",(\\s*?)$",
						         "$1$2",
						         "param value=\"options=(.*?)\" /"
						        );
			}
			flv = flv.Replace("profile://", "");
			flv = flv.Replace("\\20", "");
			return flv;
		}
				
        public static string GetFlv_rude(WebClientEx wc, string pageurl, ref string title) {

            string site = "rude.tv";
			
			return  GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

		public static string GetFlv_youjizz(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "youjizz.com";
			
			return  GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
		public static string GetFlv_videolog(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "videolog.tv";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
		public static string GetFlv_godtube(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "godtube.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}
		
        public static string GetFlv_moviegator(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "moviegator.com";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        /// <summary>
        /// Tries the site's first page pattern and, if it finds nothing, the second, downloading
        /// the page again for the retry.
        /// </summary>
        public static string GetFlv_xhamster(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "xhamster.com";
			
			string html = SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
			if (html.Length == 0){
				html = SimpleGrab2(wc, pageurl, ref title,
				                  Sites.Instance.GetPageRegEx2(site),
				                  Sites.Instance.GetPageSubstitution(site),
				                  string.Empty
				                 );
			}
			return html;
			
		}

        public static string GetFlv_realhomesex(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "realhomesex.com";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}
		
        public static string GetFlv_sematos(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "sematos.com";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}
		
        public static string GetFlv_damevideos(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "damevideos.com";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

		public static string GetFlv_skimtube(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "skimtube.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_gutter(WebClientEx wc, string pageurl, ref string title) {

            string site = "gutter.com";

            return  GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        /// <summary>
        /// Switches the page to the api host, reads the video id and path from its response, and
        /// calls the embed endpoint with them, a time value and Origin and Referer headers. time is
        /// the Unix time in whole seconds times 1000: 1300000000.7 seconds becomes 1300000000000,
        /// so the last three digits are always zero. The embed reply is searched for the high
        /// default, then the low default, then a default guarded by a high-quality flag, then a
        /// generic address; matching ignores case, so "addvariable" also matches "addVariable".
        /// </summary>
        public static string GetFlv_tube8(WebClientEx wc, string pageurl, ref string title) {

            pageurl = pageurl.Replace("www.tube8.com", "api.tube8.com");
            string html = getDL(pageurl, wc);
            title = getPageTitle(html, string.Empty);
            string videoid = regExResult(html, @"""id"":""(.*?)""", @"$1");
            string path = regExResult(html, @"""path"":""(.*?)""", @"$1");
            ulong tim;
            TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1);
            tim = (ulong)t.TotalSeconds * 1000;
            wc.Headers.Add("Origin", "http://cdn1d-static-shared.tube8.com");
            wc.Headers.Add("Referer", pageurl);
            string html2 = wc.DownloadString("http://cdn1b-www.tube8.com/syndication/videoplayerembed/?time=" + tim + "&id=" + videoid + "&path=" + path);
            html2 = html2.Replace("flashPlayerURL_d=", string.Empty);
            string returl = regExResult(html2, @"addvariable\(""vidsdefaultHigh"",""(.*?)""", @"$1");
            if (returl.Length == 0) {
                returl = regExResult(html2, @"addvariable\(""vidsdefaultLow"",""(.*?)""", @"$1");
            }
            if (returl.Length == 0) {
                returl = regExResult(html2, @"var supportsHighQuality= 1;\s+addVariable\(""vidsdefault"",\s""(.*?)""", @"$1");
            }
            if (returl.Length == 0) {
                returl = regExResult(html2, @"addVariable\(""vidsurl"",\s""(.*?)""", @"$1");
            }


            return returl;

        }

        public static string GetFlv_virgula(WebClientEx wc, string pageurl, ref string title) {

            string site = "virgula.uol.com.br";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
        }

        public static string GetFlv_belacena(WebClientEx wc, string pageurl, ref string title) {

            string site = "belacena.tv";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        /// <summary>
        /// Finds the link ending in "latest/Video/" on the page, builds a download page address
        /// from the text before that plus "/download.html?=360", and reads the lien_diffuseur value
        /// from that page, decoded and without the "flashPlayerURL_d=" text.
        /// </summary>
        public static string GetFlv_wat(WebClientEx wc, string pageurl, ref string title) {

            string html = getDL(pageurl, wc);
            title = getPageTitle(html, string.Empty);
            string url = regExResult(html, "href=\"(.*?)latest/Video/\"", "$1/download.html?=360");
            string html2 = getDL(url, wc);
            string url2 = regExResult(html2, @"lien_diffuseur"":""(.*?)""", @"$1");
            url2 = DecodeURL(url2);
            url2 = url2.Replace("flashPlayerURL_d=", "");
            return url2;
		}
		
		/// <summary>
		/// Follows the player's getFlvPath response to rebuild segment addresses from a key built
		/// from two hex digits and a FileName value, a file id unscrambled with a seeded character
		/// shuffle, and one address per segment found. Only the first segment address is returned,
		/// which requires the response to contain at least one segment match.
		/// </summary>
		public static string GetFlv_youku(WebClientEx wc, string pageurl, ref string title) {

            string html = getDL(pageurl, wc);
            string vidstring = regExResult(html, @"<script src=""http://f\.youku\.com/player/getFlvPath/sid/(.*?)/st", "$1");
            if (vidstring.Length == 0) {
                vidstring = regExResult(html, @"<script src=""http://static\.youku\.com/v/swf/qplayer\.swf\?id=(.*?)&sid=", "$1");
            }
            string url = "http://f.youku.com/player/getFlvPath/sid/" + vidstring;
            string html1 = getDL(url, wc);
            string keystr1 = regExResult(html1, @"getFlvPath/sid/\w+?_(\w\w)", "$1");
            string keystr2 = regExResult(html1, @"FileName=(\w+?)\*", "$1");
            // The two hex digits are XORed with 0xA55AA5A5 and written as lower-case hex after the
            // FileName value: "1f" gives 0xA55AA5BA, so the key ends in "a55aa5ba".
            uint decodeString = uint.Parse(keystr1, System.Globalization.NumberStyles.HexNumber) ^ 0xA55AA5A5;
            string strKey = keystr2 + decodeString.ToString("x");
            // int.Parse throws when the seed is missing or not decimal.
            int difuss = int.Parse(regExResult(html1, @"seed=(\w+?)&", "$1"));
            string fromCode = "f0346f974dd31b7bd7";
            List<string> resURLs = new List<string>();
            string hashString = string.Empty;

            int length = fromCode.Length;
            // Each step advances difuss = (difuss * 211 + 30031) % 65536, scales it into the
            // current length of fromCode to pick a character, appends that character to hashString
            // and removes every copy of it from fromCode. Example with seed 1000: difuss becomes
            // 241031 % 65536 = 44423, and 44423 / 65536 * 18 is about 12.2, so index 12 is picked
            // on the first step.
            for (int i = 0; i < length; i++) {
                difuss = (difuss * 211 + 30031) % 65536;
                int index = (int)Math.Floor(difuss / 65536d * fromCode.Length);
                char getStr = fromCode[index];
                hashString += getStr;
                fromCode = fromCode.Replace(new string(getStr, 1), string.Empty);
            }
            string fileAddr = regExResult(html1, @"<fileid>(.*?)</", "$1");
            // The fileid value is a '*'-separated list of indexes into hashString; each index
            // picks one character of the real file id, and an index beyond hashString throws.
            string[] indexArray = fileAddr.Split(new[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
            string Fileid = string.Empty;

            for (int i = 0; i < indexArray.Length; i++) {
                int getIndex = int.Parse(indexArray[i]);

                Fileid += hashString[getIndex];
            }

            fileAddr = Fileid;
            // Each match stands for one segment, so the count decides how many addresses are
            // built.
            Regex reg = new Regex("t=\"(\\d)\"((?!></seg></segs>).)*?<seg id=\"(\\d{2})\".*?/seg>", RegexOptions.Singleline);
            MatchCollection mc = reg.Matches(html1);
            int count = mc.Count;
            string host = regExResult(html1, @"<u>(.*?)</u>", "$1");

            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1);
            Random rnd = new Random();
            // sid joins the local time in milliseconds since 1970 with a number from 1000 to 1998
            // and one from 1000 to 9999.
            string sid = ((long)ts.TotalMilliseconds).ToString() + (1000 + rnd.Next(999)).ToString() + (1000 + rnd.Next(9000)).ToString();
            for (int i = 0; i < count; i++) {
                // Segment numbers are two lower-case hex digits and replace characters 8 and 9 of
                // the file id: segment 10 puts "0a" there. The file id must therefore have at
                // least 10 characters.
                string index = i.ToString("x2");
                string segUrl = "http://f.youku.com/player/getFlvPath/sid/" + sid + "_" + index
                    + "/st/flv?host=" + host + "&fileid=" + fileAddr.Substring(0, 8) + index + fileAddr.Substring(10)
                    + "&K=" + strKey.ToLower();
                resURLs.Add(segUrl);
            }
            return resURLs[0];
        }

        /// <summary>
        /// Opens the page with "?f=1" appended, takes the title from video_title or else
        /// &lt;title&gt;, and posts post_name, URL-encoded, and file_name to the site's post URL,
        /// extracting the media address from the reply. An empty extraction returns an empty
        /// string, and an address containing "removed.mp4" is also returned as empty.
        /// </summary>
        public static string GetFlv_XTube(WebClientEx wc, string pageurl, ref string title)	{
			
			pageurl = pageurl + "?f=1";
			string site = "xtube.com";
			string postUrl = Sites.Instance.GetPostUrl(site);
			wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
			wc.Headers.Add("Accept-Encoding", "gzip, deflate");
            wc.Headers.Add("Accept-Language", "en-US");

			string html = getDL(pageurl, wc);
			
			string res1 = regExResult(html, @"video_title\s:\s\'([^<]*?)\'", @"$1");
			if (res1.Length == 0){
				res1 = regExResult(html, @"<title>(.*?)</title>", @"$1");
			}
			if (res1.Length > 0){
				// The title is only replaced when one of the patterns matched; otherwise the
				// caller's value stays.
				title = res1.Trim();
			}
			string file = regExResult(html, @"file_name\s:\s\'([^<]*?)\'", @"$1");
			string name = regExResult(html, @"post_name\s:\s\'([^<]*?)\'", @"$1");

			string pr = "post_name=" + HttpUtility.UrlEncode(name) + "&file_name=" + file;
            wc.Headers.Add("Referer", pageurl);
            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
			// wc.Cookies is replaced by a new, empty container just before the POST and again
			// after it, so the caller gets wc back with an empty container.
			wc.Cookies = new CookieContainer();			
			string objectInfo = getULwithHeader(postUrl, pr, wc);
			string objectVid = regExResult(objectInfo, Sites.Instance.GetPageRegEx1(site),
			                               Sites.Instance.GetPageSubstitution(site));
			if (objectVid.Length == 0){
				return string.Empty;
			}
			objectVid = Uri.UnescapeDataString(objectVid);
			objectVid = HttpUtility.HtmlDecode(objectVid);
            wc.Headers.Add("Accept", "Shockwave Flash");
			wc.Cookies = new CookieContainer();
			// The Accept header added just above and the fresh container stay on wc for the
			// caller's next request.
			if (objectVid.Contains("removed.mp4")) {
				objectVid = string.Empty;
			}
			return objectVid;
		}

        /// <summary>
        /// Returns the raw text in html between "args": and ,"attrs":, which is the player
        /// arguments object as JSON text, or an empty string when the page has none.
        /// </summary>
        public static string GetFlv_YouTubeviaweb(string pageurl, string html)
        {
            string temp = pageurl.Replace("youtu.be/", "youtube.com/watch?v=");
            temp = temp.Replace("/v/", string.Empty);
            temp = temp.Replace("&feature=mfu_in_order&list=UL", "&nomore=1");
            temp = temp.Replace("&fmt=18", "&fmt=37");
            temp = temp.Replace("https://", "http://");
            if (temp.Contains("feature=player_embedded")) {
                temp = temp.Replace("feature=player_embedded", string.Empty);
            }
            if (temp.Contains("features=youtube")) {
                string ttmp1 = regExResult(temp, @"(.*?)v=(.*?)\&(.*?)feature=youtube(.*?)$", "$2");
                if (ttmp1.Length > 0) {
                    temp = "https://youtube.com/v/" + ttmp1;
                }
            }

            string resaux = regExResult(html, @"""args"":(.*?),""attrs"":", "$1");
            return resaux;
        }

		/// <summary>
		/// Resolves a watch page to one stream address: it finds the video id, asks get_video_info
		/// for the stream maps, builds a sorted list of candidates, sets the title and picks a key
		/// according to Utils.GetYouTubeConfigQuality. When no stream map is found at all, it
		/// returns the player's archive address from the page.
		/// </summary>
		public static string GetFlv_YouTube(WebClientEx wc, string pageurl, ref string title) {

            // Called on every resolve; repeated calls only keep the framework setting at true.
            SetAllowUnsafeHeaderParsing20();

			string resaux = string.Empty;
            // An empty or relative pageurl makes this throw UriFormatException, which reaches the
            // caller.
            Uri uri = new Uri(pageurl);
			// The id is everything after "?v=" when the query starts with it, so "?v=abc&t=5"
			// gives "abc&t=5", and the extra parameter then rides along in the get_video_info
			// query.
			string videoId = regExResult(uri.Query, @"^\?v=(.+)", "$1");
			string html = string.Empty;
            wc.AddCookie(".youtube.com", "PREF", "f1=50000000&hl=en-US");
            wc.AddCookie(".youtube.com", "PREF", "f1=50000000");
            html = getDL(pageurl, wc);
			// Later fallbacks search the page HTML, then the address, then a /v/ form of the
			// address; the first that succeeds ends the search, and if none does the method
			// returns an empty string without touching the title.
			if (videoId.Length == 0) {
				videoId = regExResult(html, @"/watch/\?v=(.+)", "$1");
			}
			if (videoId.Length == 0) {
				videoId = regExResult(pageurl, @"www.youtube.com/watch/\?v=(.+)", "$1");
			}
			if (videoId.Length == 0) {
				videoId = regExResult(uri.ToString(), @"www.youtube.com/v/(.+)/", "$1");
			}
			if (videoId.Length == 0){
				return string.Empty;
			}
            string adaptive_fmts = string.Empty;
            wc.Cookies = new CookieContainer();
            string html3 = getDL("https://www.youtube.com/get_video_info?&el=detailpage&html5=1&video_id=" + videoId, wc);
            // The adaptive list is sought in the info response, then in the page, then with a
            // pattern that stops before '<'; it is percent-decoded once, only when found.
            adaptive_fmts = regExResult(html3, @"adaptive_fmts=(.*?)&", "$1");
            if (adaptive_fmts.Length == 0) {
                adaptive_fmts = regExResult(html, @"adaptive_fmts=(.*?)&", "$1");
            }
            if (adaptive_fmts.Length == 0) {
                adaptive_fmts = regExResult(html3, @"adaptive_fmts=([^<]*?)\&", "$1");
            }
            if (adaptive_fmts.Length > 0) {
                adaptive_fmts = Uri.UnescapeDataString(adaptive_fmts);
            }
            // The older fmt_url_map form is preferred; only when it is absent is
            // url_encoded_fmt_stream_map used, and encodedMap records that entries are query
            // strings rather than "key|url" pairs.
            string sUrlsM1 = regExResult(html3, @"fmt_url_map=(.*?)&", "$1");
            if (sUrlsM1.Length > 0) {
                sUrlsM1 = Uri.UnescapeDataString(sUrlsM1);
            }
            bool encodedMap = false;
            if (sUrlsM1.Length == 0) {
                sUrlsM1 = regExResult(html3, @"url_encoded_fmt_stream_map=(.*?)&", "$1");
                sUrlsM1 = Uri.UnescapeDataString(sUrlsM1);
                encodedMap = true;
            }
            string[] sArrayUrlsM;
            if (sUrlsM1.Length == 0) {
				// With no map in the info response, the player arguments JSON from the page is
				// split on "url=" and each piece has its encoded "&quality=" turned into a comma.
				sUrlsM1 = GetFlv_YouTubeviaweb(pageurl, html);
				sArrayUrlsM = sUrlsM1.Split(new [] {"url="}, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < sArrayUrlsM.Length; i++) {
					sArrayUrlsM[i] = sArrayUrlsM[i].Replace("%26quality%3D", ",");
				}
                if (adaptive_fmts.Length == 0) {
                    adaptive_fmts = regExResult(html, @"\\""adaptive_fmts\\"": \\""(.*?)\\""", @"$1").Replace("\\u0026", "&");
                }
			} else {
				sArrayUrlsM = sUrlsM1.Split(',');
			}
			if (sUrlsM1.Length == 0){
				title = getPageTitle(html, string.Empty);
				title = title.Replace(" - YouTube", string.Empty);
				string archive = regExResult(html, @"\/player\W+archive"":\""(.*?)\""", "$1");
				archive = archive.Replace("\\u0026", "&");
				return archive;
			}
		
			// A SortedList keeps keys in comparer order, so "first key" below means the smallest
			// key, not the first stream in the map; on a duplicate key the first entry seen is
			// kept.
			SortedList<string, string> urls = new SortedList<string, string>(sArrayUrlsM.Length);
			if (encodedMap)
			{
				foreach (string text in sArrayUrlsM) { 
					// The media address is everything after the first "url=" in the entry,
					// percent-decoded.
					string rurl = regExResult(text, @"url=(.*?)$", @"$1");
					rurl = Uri.UnescapeDataString(rurl);
					// The signature comes from sig= up to '&', else from sig= to the end, else
					// from unscrambling the s= value; descramble_cipher returns null for unknown
					// lengths and ?? turns that into an empty string, leaving the address without
					// a signature.
					string sig = regExResult(text, @"sig=(.*?)&", @"$1");
					if (sig.Length == 0) {
						sig = regExResult(text, @"(.*?)sig=(.*?)$", @"$2");
					}
					if (sig.Length == 0) {
						sig = descramble_cipher(regExResult(text, @"s=(.*?)&", "$1")) ?? string.Empty;
					}
					if (sig.Length > 0)
					{
						rurl = rurl + "&signature=" + sig;
					}
					// The key is the entry's mime= value up to the next '&', still
					// percent-encoded; entries lacking an address or a mime value are skipped.
					string temp = regExResult(text, @"mime=(.*?)&", "$1");
					if (rurl.Length > 0 && temp.Length > 0 && !urls.ContainsKey(temp))
				    {
					    urls.Add(temp, rurl);
				    }
				}
			}
			else
			{
				foreach (string text in sArrayUrlsM) {
					// Old-style entries are "key|url" pairs; an entry without '|' is skipped.
					string[] parts = text.Split('|');
					if (parts.Length >= 2 && !urls.ContainsKey(parts[0])) {
						urls.Add(parts[0], parts[1]);
					}
				}
			}

			// The title comes from the info response's title parameter, else from the page; it is
			// then percent-decoded with '+' read as a space and trimmed. An empty result becomes
			// "video", so this path never leaves the title empty.
			title = regExResult(html3, @"title=(.*?)&", "$1");
			if (title.Length == 0) {
				title = getPageTitle(html, string.Empty);
				title = title.Replace(" - YouTube", string.Empty);
			}
			if (title.Length > 0) {
				title = Uri.UnescapeDataString(title);
				title = title.Replace('+', ' ');
				title = title.Trim();
			}
			if (title.Length == 0) {
				title = "video";
			}

            // Quality selection runs only when an adaptive list exists: "AUTO" drops the three
            // larger keys before CheckURLs, "CUSTOM" goes through selectResolutionIfNotAuto, and
            // any other setting uses CheckURLs on the full list. An empty choice falls back to the
            // smallest key; urls must then hold at least one entry, or Keys[0] throws.
            if (adaptive_fmts.Length > 0) {
				string[] sArrayAdaptive = adaptive_fmts.Split(',');
				List<string> aquals = new List<string>();
				foreach (var s in sArrayAdaptive) {
					string lqaux = s.Substring(0, s.IndexOf('/'));
					aquals.Add(lqaux);
				}
				long sizevid = 0L;
				if (Utils.GetYouTubeConfigQuality() == "AUTO"){
					urls.Remove("720/1280");
					urls.Remove("480/854");
					urls.Remove("360/480");
				}
				string reso = string.Empty;
				if (Utils.GetYouTubeConfigQuality() == "CUSTOM"){
					reso = selectResolutionIfNotAuto(urls, sizevid, title, wc);
				} else {
					reso = CheckURLs(urls, wc);
				}
				if (reso.Length > 0)
				{
					resaux = urls[reso];
				}
				else
				{
					resaux = urls[urls.Keys[0]];
				}
			}
			else
			{
				resaux = urls[urls.Keys[0]];
			}
				
			return resaux;
		}

        /// <summary>
        /// Substring from start up to but not including end: cut("abcdef", 1, 4) is "bcd". An end
        /// below start or past the length throws ArgumentOutOfRangeException.
        /// </summary>
        private static string cut(string inp, int start, int end)
        {
            int diff = end - start;
            string res = inp.Substring(start, diff);
            return res;
        }

        /// <summary>
        /// Returns input with its characters in reverse order: "abc" gives "cba".
        /// </summary>
        private static string reverse(string input) {
			char[] userInput = input.ToCharArray();
			Array.Reverse(userInput);
			return new string(userInput);
		}

        /// <summary>
        /// Rearranges a scrambled signature with a fixed permutation chosen by its length; the
        /// output is built from single characters and slices, some reversed, and is shorter than
        /// the input because some positions are dropped. Null input returns null, as does a length
        /// without a branch; the caller maps null to an empty signature.
        /// </summary>
        private static string descramble_cipher(string input) {
			
			if (input == null) return input;
			StringBuilder pre = new StringBuilder();
			// Length 92: position 25, then 3 to 24, 0, 26 to 41, 79, 43 to 78, 91 and 80 to 82,
			// giving 81 characters.
			if (input.Length == 92) {
				pre.Append(input[25]);
				pre.Append(cut(input, 3, 25));
				pre.Append(input[0]);
				pre.Append(cut(input, 26, 42));
				pre.Append(input[79]);
				pre.Append(cut(input, 43, 79));
				pre.Append(input[91]);
				pre.Append(cut(input, 80, 83));
			} else if (input.Length == 90) {
				pre.Append(input[25]);
				pre.Append(cut(input, 3, 25));
				pre.Append(input[2]);
				pre.Append(cut(input, 26, 40));
				pre.Append(input[77]);
				pre.Append(cut(input, 41, 77));
				pre.Append(input[89]);
				pre.Append(cut(input, 78, 81));
			} else if (input.Length == 88) {
				pre.Append(input[48]);
				pre.Append(reverse(cut(input, 68, 82)));
				pre.Append(input[82]);
				pre.Append(reverse(cut(input, 63, 67)));
				pre.Append(input[85]);
				pre.Append(reverse(cut(input, 49, 62)));
				pre.Append(input[67]);
				pre.Append(reverse(cut(input, 13, 48)));
				pre.Append(input[3]);
				pre.Append(reverse(cut(input, 4, 12)));
				pre.Append(input[2]);
				pre.Append(input[12]);
			} else if (input.Length == 87) {
				pre.Append(cut(input, 4, 23));
				pre.Append(input[86]);
				pre.Append(cut(input, 24, 85));
			} else if (input.Length == 86) {
				pre.Append(cut(input, 83, 85));
				pre.Append(input[26]);
				pre.Append(reverse(cut(input, 47, 80)));
				pre.Append(input[85]);
				pre.Append(reverse(cut(input, 37, 46)));
				pre.Append(input[30]);
				pre.Append(reverse(cut(input, 31, 36)));
				pre.Append(input[46]);
				pre.Append(reverse(cut(input, 27, 30)));
				pre.Append(input[82]);
				pre.Append(reverse(cut(input, 2, 26)));
			} else if (input.Length == 85) {
				pre.Append(cut(input, 2, 8));
				pre.Append(input[0]);
				pre.Append(cut(input, 9, 21));
				pre.Append(input[65]);
				pre.Append(cut(input, 22, 65));
				pre.Append(input[84]);
				pre.Append(cut(input, 66, 82));
				pre.Append(input[21]);
			} else if (input.Length == 84) {
				pre.Append(reverse(cut(input, 37, 84)));
				pre.Append(input[2]);
				pre.Append(reverse(cut(input, 27, 36)));
				pre.Append(input[3]);
				pre.Append(reverse(cut(input, 4, 26)));
				pre.Append(input[26]);
			} else if (input.Length == 83) {
				pre.Append(cut(input, 0, 15));
				pre.Append(input[80]);
				pre.Append(cut(input, 16, 80));
				pre.Append(input[15]);
			} else if (input.Length == 82) {
				pre.Append(input[36]);
				pre.Append(reverse(cut(input, 68, 80)));
				pre.Append(input[81]);
				pre.Append(reverse(cut(input, 41, 67)));
				pre.Append(input[33]);
				pre.Append(reverse(cut(input, 37, 40)));
				pre.Append(input[40]);
				pre.Append(input[35]);
				pre.Append(input[0]);
				pre.Append(input[67]);
				pre.Append(reverse(cut(input, 1, 33)));
				pre.Append(input[34]);
			} else if (input.Length == 81) {
				pre.Append(input[56]);
				pre.Append(reverse(cut(input, 57, 80)));
				pre.Append(input[41]);
				pre.Append(reverse(cut(input, 42, 56)));
				pre.Append(input[80]);
				pre.Append(reverse(cut(input, 35, 41)));
				pre.Append(input[0]);
				pre.Append(reverse(cut(input, 30, 34)));
				pre.Append(input[34]);
				pre.Append(reverse(cut(input, 10, 29)));
				pre.Append(input[29]);
				pre.Append(reverse(cut(input, 1, 9)));
				pre.Append(input[9]);
			} else if (input.Length == 79) {
				pre.Append(input[54]);
				pre.Append(reverse(cut(input, 55, 78)));
				pre.Append(input[39]);
				pre.Append(reverse(cut(input, 40, 54)));
				pre.Append(input[78]);
				pre.Append(reverse(cut(input, 35, 39)));
				pre.Append(input[0]);
				pre.Append(reverse(cut(input, 30, 34)));
				pre.Append(input[34]);
				pre.Append(reverse(cut(input, 10, 29)));
				pre.Append(input[29]);
				pre.Append(reverse(cut(input, 1, 9)));
				pre.Append(input[9]);
			} else {
				return null;
			}
			return pre.ToString();
		}

        public static string GetFlv_cuatro(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "cuatro.com";
			
			return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_guba(WebClientEx wc, string pageurl, ref string title) {
			
        	string site = "guba.com";
        	
        	return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_telecinco(WebClientEx wc, string pageurl, ref string title)	{
			
        	string site = "telecinco.es";
        	
        	return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_cbs(WebClientEx wc, string pageurl, ref string title) {

            string site = "cbs.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        /// <summary>
        /// Uses the posted variant; the last argument fills postData, so that address string is
        /// what gets posted as the body to the page URL.
        /// </summary>
        public static string GetFlv_clicrbs(WebClientEx wc, string pageurl, ref string title) {

            string site = "clicrbs.com.br";

            return GrabWithPostedGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site),
                              "http://www.clicrbs.com.br/adm/_vti_bin/Evp/GetTrueUrl.aspx"
                             );
        }

        public static string GetFlv_wideo(WebClientEx wc, string pageurl, ref string title) {

            string site = "wideo.virgula.uol.com.br";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        public static string GetFlv_reuters(WebClientEx wc, string pageurl, ref string title) {

            string site = "reuters.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        /// <summary>
        /// Two-step grab, then the same current_url fallback to GetFlv_YouTube as GetFlv_NetLog
        /// when the result is not an http address.
        /// </summary>
        public static string GetFlv_lastfm(WebClientEx wc, string pageurl, ref string title) {

            string site = "last.fm";

            string a =  GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );

            if (!a.StartsWith("http://"))
            {
                string pages = wc.DownloadString(pageurl);
            	a = regExResult(pages, "current_url: '(.*?)', videoid", "$1");
                if (a.StartsWith("http://"))
                {
                    a = GetFlv_YouTube(wc, a, ref title);
                }
            }
			return a;
		}

		/// <summary>
		/// Same steps as GetFlv_lastfm, with the same site key.
		/// </summary>
		public static string GetFlv_last_fm(WebClientEx wc, string pageurl, ref string title) {

			string site = "last.fm";

			string a =  GrabWithGetUrl(wc, pageurl, ref title,
			                        Sites.Instance.GetPageRegEx1(site),
			                        Sites.Instance.GetPageSubstitution(site),
			                        Sites.Instance.GetTitleRegEx(site),
			                        Sites.Instance.GetGetURLRegEx(site),
			                        Sites.Instance.GetGetURL(site)
			                       );
			
			if (!a.StartsWith("http://"))
			{
				string pages = wc.DownloadString(pageurl);
				a = regExResult(pages, "current_url: '(.*?)', videoid", "$1");
				if (a.StartsWith("http://"))
				{
					a = GetFlv_YouTube(wc, a, ref title);
				}
			}
			return a;
		}
		
        public static string GetFlv_ebaumsworld(WebClientEx wc, string pageurl, ref string title) {

            string site = "ebaumsworld.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_espn(WebClientEx wc, string pageurl, ref string title) {

            string site = "espn.go.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_repubblica(WebClientEx wc, string pageurl, ref string title) {

            string site = "video.repubblica.it";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        public static string GetFlv_howcast(WebClientEx wc, string pageurl, ref string title) {

            string site = "howcast.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_tvig(WebClientEx wc, string pageurl, ref string title) {

            string site = "tvig.com";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
		}	
       
		public static string GetFlv_mundocanibal(WebClientEx wc, string pageurl, ref string title) {

            string site = "mundocanibal.tv";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
		}

		public static string GetFlv_sapo(WebClientEx wc, string pageurl, ref string title) {

            string site = "sapo.pt";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
		}

		public static string GetFlv_yourfilehost(WebClientEx wc, string pageurl, ref string title) {

            string site = "yourfilehost.com";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
		}

		public static string GetFlv_revver(WebClientEx wc, string pageurl, ref string title) {

            string site = "revver.com";

            return  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
		}
		
        /// <summary>
        /// Adds browser headers, reads the page title and media address, then downloads a reference
        /// address and derives a hash parameter from it, which becomes ".mp4" whenever the
        /// downloaded text contains ".mp4". The result is the decoded media address plus
        /// "&amp;hash=", the hash, and "&amp;type=flv".
        /// </summary>
        public static string GetFlv_trilulilu(WebClientEx wc, string pageurl, ref string title) {

            string site = "trilulilu.ro";

            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
            string html = getDL(pageurl, wc);
            title = getPageTitle(html, string.Empty);
            string url = regExResult(html, Sites.Instance.GetPageRegEx1(site), Sites.Instance.GetPageSubstitution(site));
            url = DecodeURL(url);
            string referenceUrl = regExResult(html, Sites.Instance.GetPageRegEx1(site), @"http\%3A\%2F\%2Fwww\.trilulilu\.ro\%2F(.*?)$");
            string stream = getDL(referenceUrl, wc);
            string hash = regExResult(stream, @"http://fs(.*?)\.trilulilu\.ro/stream\.php\?type=video&), extractor: function\(data\) \{return data\.server(.*?)&hash=(.*?)&GLOBALS", "$1");
            if (stream.Contains(".mp4")){
            	hash = ".mp4";
            }
			url = url + "&hash=" + hash + "&type=flv";
        	return url;
        }

        public static string GetFlv_videojug(WebClientEx wc, string pageurl, ref string title) {
			
        	string site = "videojug.com";
        	
        	return GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
		}

        public static string GetFlv_aniboom(WebClientEx wc, string pageurl, ref string title) {

            string site = "aniboom.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_abcgo(WebClientEx wc, string pageurl, ref string title) {

            string site = "abc.go.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        /// <summary>
        /// Reads the playlist id from the page, requests the playlist XML only for its response,
        /// and reads the videoId parameter from the address that response ended at. That response
        /// is taken by reflection from a private field named _httpWebResponse on WebClientEx; its
        /// ResponseUri is the address after any redirects. A missing field or response fails inside
        /// the try and yields an empty string.
        /// </summary>
        public static string GetFlv_maxim(WebClientEx wc, string pageurl, ref string title) {

            string source = wc.DownloadString(pageurl);
            string parts = regExResult(source, @"/pl2/player2/blank\.asp\?playlistId=(.*?)""", @"$1");
            wc.DownloadString("http://www.maxim.com/pl2/playlistXml.asp?pl=" + parts + "&hasPlayList=N");
            title = getPageTitle(source, string.Empty);
            FieldInfo _httpWebResponse = typeof(WebClientEx).GetField("_httpWebResponse", BindingFlags.NonPublic | BindingFlags.Instance);
            try {
                HttpWebResponse wResp = (HttpWebResponse)_httpWebResponse.GetValue(wc);
                string url = wResp.ResponseUri.ToString();
                string videoid = regExResult(url, @"/videoDetail.asp\?videoId=(.*?)$", "$1");
                // Only three escapes are undone: "%20" to a space, "%2B" to '+', and a doubled
                // "amp;amp;y" back to "&amp;y"; other percent sequences stay.
                videoid = videoid.Replace("%20", " ").Replace("%2B", "+").Replace("amp;amp;y", "&amp;y");
                return videoid;
            } catch {
                return string.Empty;
            }
        }

        public static string GetFlv_documaniatv(WebClientEx wc, string pageurl, ref string title) {

            string site = "documaniatv.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
        }

        public static string GetFlv_redkaraoke(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "redkaraoke.com";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        public static string GetFlv_hardsextube(WebClientEx wc, string pageurl, ref string title) {

            string site = "hardsextube.com";

            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
            string html = getDL(pageurl, wc);
            title = getPageTitle(html, Sites.Instance.GetTitleRegEx(site));
			html = wc.DownloadString(@"http://" +regExResult(pageurl, @"http:\/\/(.*?)\/", "$1")+"/flashplayer/gg.php");
			string e = regExResult(html, @"http://(.*?)/flashplayer", "$1");
			string f = regExResult(html, @"file=(.*?)&", "$1");
			string flv = DecodeURL(e + f);
			return flv;
		}
		
        public static string GetFlv_tuberussian(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "tuberussian.com";
			
			return  SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  string.Empty
			                 );
		}

        public static string GetFlv_baluart(WebClientEx wc, string pageurl, ref string title) {

            string site = "baluart.com";

            string html = wc.DownloadString(pageurl);
            string check = regExResult(html, @"content=""http://www\.youtube-nocookie\.com/v/(.*?)&hl=fr_FR&fs=1&rel=0\"">", "$1");
            if (check.StartsWith("http://")) {
                if (check.StartsWith("http://")) {
                    check = GetFlv_YouTube(wc, check, ref title);
                }
                return check;
            }

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_empflix(WebClientEx wc, string pageurl, ref string title) {

            string site = "empflix.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_spankwire(WebClientEx wc, string pageurl, ref string title) {

            string site = "spankwire.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_tnaflix(WebClientEx wc, string pageurl, ref string title) {

            string site = "tnaflix.com";

            return GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        /// <summary>
        /// Maps the embed address to the main site by replacing the site key's text with its
        /// shorter form, grabs a page address from it with the embed key's settings, and hands that
        /// to GetFlv_pornhub as a page URL.
        /// </summary>
        public static string GetFlv_pornhubemb(WebClientEx wc, string pageurl, ref string title) {

            string site = "pornhubemb";

            pageurl = pageurl.Replace(site, "pornhub");
            string flv = SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              string.Empty
                             );
            return GetFlv_pornhub(wc, flv, ref title);
        }

        /// <summary>
        /// Falls back to the site's second pattern, and when the fallback is used the title is then
        /// set to empty, so the caller gets no title in that case.
        /// </summary>
        public static string GetFlv_keezmovies(WebClientEx wc, string pageurl, ref string title) {

            string site = "keezmovies.com";

            string res =  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
            if (res.Length == 0) {
            	res =  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx2(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
            	title = string.Empty;
			}
			return res;
        }

        public static string GetFlv_mofosex(WebClientEx wc, string pageurl, ref string title) {

            string site = "mofosex.com";

            return 	SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
        }

        public static string GetFlv_naughtytube(WebClientEx wc, string pageurl, ref string title) {

            string site = "naughtytube.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_shufuni(WebClientEx wc, string pageurl, ref string title)
        {
            string site = "shufuni.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
        }

        public static string GetFlv_youhot(WebClientEx wc, string pageurl, ref string title) {

            string site = "youhot.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        /// <summary>
        /// Falls back to the second pattern with the same title pattern; unlike GetFlv_keezmovies,
        /// the title from the fallback is kept.
        /// </summary>
        public static string GetFlv_extremetube(WebClientEx wc, string pageurl, ref string title) {

            string site = "extremetube.com";

            string flv =  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
            if (flv.Length == 0) {
            	flv =  SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx2(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
			}
			return flv;
        }

        public static string GetFlv_sextube(WebClientEx wc, string pageurl, ref string title) {

            string site = "sextube.com.br";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        public static string GetFlv_videoschistosos(WebClientEx wc, string pageurl, ref string title) {

            string site = "videoschistosos.com";

            return SimpleGrab2(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site)
                             );
        }

        public static string GetFlv_bigtube(WebClientEx wc, string pageurl, ref string title) {

            string site = "bigtube.com";

            return 	GrabWithGetUrl(wc, pageurl, ref title,
                              Sites.Instance.GetPageRegEx1(site),
                              Sites.Instance.GetPageSubstitution(site),
                              Sites.Instance.GetTitleRegEx(site),
                              Sites.Instance.GetGetURLRegEx(site),
                              Sites.Instance.GetGetURL(site)
                             );
        }

        /// <summary>
        /// Addresses containing "video/" try the two-step grab first. Otherwise, or if that finds
        /// nothing, an info address is built with the site's GetURL substitution from a flvUrl
        /// expression or else from an iid of one to seven digits, and grabbed with SimpleGrab2. An
        /// empty title is replaced by "tudou", a random non-negative number and ".avi".
        /// </summary>
        public static string GetFlv_tudou(WebClientEx wc, string pageurl, ref string title) {

            string site = "tudou.com";

            string flv = string.Empty;

            if (pageurl.Contains("video/"))
            {
            	flv =  GrabWithGetUrl(wc, pageurl, ref title,
            	                 Sites.Instance.GetPageRegEx1(site),
            	                 Sites.Instance.GetPageSubstitution(site),
            	                 Sites.Instance.GetTitleRegEx(site),
            	                 Sites.Instance.GetGetURLRegEx(site),
            	                 Sites.Instance.GetGetURL(site)
            	                );
            }
            if (flv.Length == 0)
            {
            	string html = wc.DownloadString(pageurl);
            	string getUrl = regExResult(html, "url: window.flvUrl \\|\\| (.*?)\\+", Sites.Instance.GetGetURL(site));
            	if (getUrl.Length == 0) {
            		getUrl = regExResult(html, @",iid:\s\'([0-9]{1,7})\',", Sites.Instance.GetGetURL(site));
            	}
            	flv =	SimpleGrab2(wc, getUrl, ref title,
            	               Sites.Instance.GetPageRegEx1(site),
			                   Sites.Instance.GetPageSubstitution(site),
			                   Sites.Instance.GetTitleRegEx(site)
            	              );
            }
            if (title.Length == 0) {
            	Random random = new Random();
            	title = "tudou" + random.Next().ToString() + ".avi";
            }
            return flv;
        }

        public static string GetFlv_drtuber(WebClientEx wc, string pageurl, ref string title) {

            wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Language", "en-US");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
		  	string html = getDL(pageurl, wc);
			title = getPageTitle(html, string.Empty);
			string html2 = DecodeURL(regExResult(html, @"Config\((.*?)\);",
			                "$1"
			                        ));
			string urlcode = regExResult(html2, @"'config_url',\s'(.*?)'", "$1");
			byte[] cvrt = Convert.FromBase64String("DRTUBER_SALT_BASE64_PLACEHOLDER");
			string s = Encoding.UTF8.GetString(cvrt);
			string url = (pageurl+@"/configs.php?t=" + md5(urlcode+s).ToLower());
			wc.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET4.0C; .NET4.0E; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 3.0.30618)");
            wc.Headers.Add("Accept", "*/*");
            wc.Headers.Add("Accept-Encoding", "gzip, deflate");
        	if (url.Length > 0) {
				string html4 = getDL(url, wc);
				string flv = regExResult(html4, @"<file>(.*?)</file>", "$1");
				flv = DecodeURL(flv);
				return flv;
			}
			return string.Empty;
		}

        /// <summary>
        /// MD5 of input as 32 upper-case hex digits with no separators: "abc" gives
        /// "900150983CD24FB0D6963F7D28E17F72". The bytes come from Encoding.Default, the machine's
        /// ANSI code page on .NET Framework, so input outside ASCII can hash differently on
        /// differently configured machines.
        /// </summary>
        private static string md5(string input)
        {
            byte[] ba = Encoding.Default.GetBytes(input);
            MD5CryptoServiceProvider md = new MD5CryptoServiceProvider();
            byte[] hash = md.ComputeHash(ba);
            return BitConverter.ToString(hash).Replace("-", "");
        }
        
        public static string GetFlv_pornoxo(WebClientEx wc, string pageurl, ref string title)	{
			
			string site = "pornoxo.com";
			
			return SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site)
			                 );
		}
		
		/// <summary>
		/// Requests a counter address first and discards the reply, then grabs the page with the
		/// site's title pattern.
		/// </summary>
		public static string GetFlv_mojoflix(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "mojoflix.com";
			
			wc.DownloadString("http://admin.powerfulbeauty.com/xml/count.php?path=www.mojoflix.com&time_date=14/12/2011&pid=32130");
			
			return SimpleGrab2(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site)
			                 );
		}
		
		/// <summary>
		/// Two-step grab with the site's title pattern; the result is returned unchanged.
		/// </summary>
		public static string GetFlv_justintv(WebClientEx wc, string pageurl, ref string title) {
			
			string site = "justin.tv";
			
			string res = GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
			return res;
		}

		public static string GetFlv_hentaitube(WebClientEx wc, string pageurl, ref string title)
		{
			
			string site = "hentaitube.tv";
			
			string res = GrabWithGetUrl(wc, pageurl, ref title,
			                  Sites.Instance.GetPageRegEx1(site),
			                  Sites.Instance.GetPageSubstitution(site),
			                  Sites.Instance.GetTitleRegEx(site),
			                  Sites.Instance.GetGetURLRegEx(site),
			                  Sites.Instance.GetGetURL(site)
			                 );
			return res;
		}
		#endregion
	}
}
