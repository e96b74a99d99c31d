/*
 * Static helpers for the downloader. They extract a page title and turn download states into
 * localized or lowercase export text and back. They also format speeds and sizes and strip names
 * down to ones usable as files. Other helpers probe URLs over HTTP and read quality settings from
 * the app configuration. The rest show a quality-choice dialog and register or check the custom
 * URL protocol handler in the registry. The last one switches on lenient HTTP header parsing
 * through reflection. StateTostring and StringToState are inverses for every state listed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Web;

namespace DownVideo
{
    public class Utils
    {
        public const string PROGRAM_VERSION = "1.1.3";

        /// <summary>
        /// An empty regex falls back to one whose lookbehind skips the opening title tag and its
        /// whitespace, so the whole match ($0) is the title text up to the next '&lt;'. The text is
        /// HTML-decoded, e.g. "Tom &amp;amp; Jerry" becomes "Tom &amp; Jerry". Returns an empty
        /// string when nothing matches.
        /// </summary>
        public static string GetPageTitle(string pageHTML, string regex)
        {
            if (regex.Length == 0)
                regex = @"(?<=<[Tt][Ii][Tt][Ll][Ee]?>\s*)[^<]*";
            Regex titleRegEx = new Regex(regex, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match m = titleRegEx.Match(pageHTML);
            if (m.Success)
                return HttpUtility.HtmlDecode(m.Result("$0"));
            else
                return String.Empty;
        }

        /// <summary>
        /// Each listed state maps to its own localizer key, and an unlisted state gives an empty
        /// string.
        /// </summary>
        internal static string StatusToString(DownloadState state)
        {
            switch (state)
            {
                case DownloadState.Decoding:
                    return Localizer.GetInstance().GetText("StatusDecoding");
                case DownloadState.Downloading:
                    return Localizer.GetInstance().GetText("StatusDownloading");
                case DownloadState.Extracting:
                    return Localizer.GetInstance().GetText("StatusExtracting");
                case DownloadState.Finished:
                    return Localizer.GetInstance().GetText("StatusFinished");
                case DownloadState.Muxing:
                    return Localizer.GetInstance().GetText("StatusMuxing");
                case DownloadState.Stopped:
                    return Localizer.GetInstance().GetText("StatusStopped");
                case DownloadState.Pending:
                    return Localizer.GetInstance().GetText("StatusPending");
            }
            return string.Empty;
        }

        /// <summary>
        /// Speed is in bytes per second and 0 shows as "-". Below 10240 it stays in bytes, so 1536
        /// gives "1536 B/s". Above that it is divided by 1024, so 20480 gives "20 kB/s", since
        /// "#0.#" drops a trailing zero decimal.
        /// </summary>
        public static string SpeedToString(double speed)
        {
            if (speed == 0)
            {
                return "-";
            }
            StringBuilder sb = new StringBuilder();
            if (speed < (1024 * 10))
            {
                sb.Append(speed.ToString("#0.#"));
                sb.Append(" B/s");
            }
            else
            {
                double s = speed / 1024;
                sb.Append(s.ToString("#0.#"));
                sb.Append(" kB/s");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Zero is shown as "0 KB", while 500 gives "500 B". The KB branch uses integer division,
        /// so 1536 gives "1 KB". MB and GB use floats with one decimal, e.g. 1572864 gives "1.5
        /// MB". A negative size falls into the first branch, e.g. -1 gives "-1 B".
        /// </summary>
        public static string SizeToString(long size)
        {
            if (size == 0)
                return "0 KB";
            StringBuilder ret = new StringBuilder();
            if (size < 1024) // Bytes
            {
                ret.Append(size);
                ret.Append(" B");
            }
            else if (size >= 1024 && size < 1048576)
            {
                ret.Append(size / 1024);
                ret.Append(" KB");
            }
            else if (size >= 1048576 && size < (1024 * 1024 * 1024))
            {
                float s = size / ((float)(1024 * 1024));
                ret.Append(s.ToString("#0.#"));
                ret.Append(" MB");
            }
            else if (size >= (1024 * 1024 * 1024))
            {
                float s = size / ((float)(1024 * 1024 * 1024));
                ret.Append(s.ToString("#0.#"));
                ret.Append(" GB");
            }
            return ret.ToString();
        }

        /// <summary>
        /// Both values are shown in MB with at most one decimal. For example, 5242880 and 10485760
        /// give "5 / 10 MB".
        /// </summary>
        public static string SizePartialTotalToString(long partial, long total)
        {
            float sPartial = partial / ((float)(1024 * 1024));
            string sP = sPartial.ToString("#0.#");
            string sT = (total / ((float)(1024 * 1024))).ToString("#0.#");
            return sP + " / " + sT + " MB";
        }

        /// <summary>
        /// First removes nine separator and wildcard characters outright. It then turns any
        /// remaining character that the platform rejects in file names into '_'. A name that is a
        /// whole device-like name gets a '_' prefix, e.g. "lpt1" becomes "_lpt1". The check covers
        /// the whole name only, so "con.txt" is left unchanged.
        /// </summary>
        public static string GetValidFileName(string filenametodisk)
        {
            filenametodisk = filenametodisk.Replace("/", string.Empty);
            filenametodisk = filenametodisk.Replace("?", string.Empty);
            filenametodisk = filenametodisk.Replace(":", string.Empty);
            filenametodisk = filenametodisk.Replace("*", string.Empty);
            filenametodisk = filenametodisk.Replace("\"", string.Empty);
            filenametodisk = filenametodisk.Replace("<", string.Empty);
            filenametodisk = filenametodisk.Replace(">", string.Empty);
            filenametodisk = filenametodisk.Replace("|", string.Empty);
            filenametodisk = filenametodisk.Replace("\\", string.Empty);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                filenametodisk = filenametodisk.Replace(c, '_');
            }
            Regex re = new Regex("^COM?[123456789](:)?$|^CON(:)?$|^LPTP?[123456789](:)?$|^LPTP(:)?$|^LPT(:)?$", RegexOptions.IgnoreCase);
            Match ma = re.Match(filenametodisk);
            if (ma.Success)
            {
                filenametodisk = "_" + filenametodisk;
            }
            return filenametodisk;
        }

        /// <summary>
        /// Sends a HEAD request and returns true only for status 200. In that case size is the
        /// Content-Length, which is -1 when the header is absent. A non-200 status that does not
        /// throw, or any WebException from a 4xx or 5xx status or a network failure, gives false
        /// with size -1. Other exceptions, such as a malformed URL, are not caught.
        /// </summary>
        public static bool UrlExistsHead(string url, out long size)
        {
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;
            try
            {
                webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                webRequest.Method = "HEAD";
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                try
                {
                    if (webResponse.StatusCode == HttpStatusCode.OK)
                    {
                        size = webResponse.ContentLength;
                        webResponse.Close();
                        return true;
                    }
                }
                finally
                {
                    webResponse.Close();
                }
            }
            catch (WebException)
            {
            }
            size = -1;
            return false;
        }

        /// <summary>
        /// Same as UrlExistsHead but with a GET request. The body is never read, and the response
        /// is closed once the status is checked.
        /// </summary>
        public static bool UrlExists(string url, out long size)
        {
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;
            try
            {
                webRequest = (HttpWebRequest)WebRequest.Create(url);
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                try
                {
                    if (webResponse.StatusCode == HttpStatusCode.OK)
                    {
                        size = webResponse.ContentLength;
                        webResponse.Close();
                        return true;
                    }
                }
                finally
                {
                    webResponse.Close();
                }
            }
            catch (WebException)
            {
            }
            size = -1;
            return false;
        }

        public static string GetYouTubeConfigQuality()
        {
            return AppContext.GetInstance().Config.GetString("YouTubeQuality");
        }

        public static bool GetDailymotionHQEnabled()
        {
            return AppContext.GetInstance().Config.GetBool("DailymotionHQ");
        }

        /// <summary>
        /// Blocks until the modal dialog closes, then reads its Selected value before disposing it.
        /// </summary>
        public static string SelectYouTubeQuality(bool HD, bool HQ, long sizeHD, long sizeHQ, long sizeNormal, string name)
        {
            YouTubeQualityDialog ytd = new YouTubeQualityDialog(HD, HQ, sizeHD, sizeHQ, sizeNormal, name);
            ytd.ShowDialog();
            string s = ytd.Selected;
            ytd.Dispose();
            return s;
        }

        // ***  Exportador
        internal static string StateTostring(DownloadState state)
        {
            // Produces the lowercase names that StringToState parses back, and an empty string for
            // any unlisted state.
            switch (state)
            {
                case DownloadState.Decoding:
                    return "decoding";
                case DownloadState.Downloading:
                    return "downloading";
                case DownloadState.Extracting:
                    return "extracting";
                case DownloadState.Finished:
                    return "finished";
                case DownloadState.Muxing:
                    return "muxing";
                case DownloadState.Pending:
                    return "pending";
                case DownloadState.Stopped:
                    return "stopped";
            }
            return string.Empty;
        }

        internal static DownloadState StringToState(string strstate)
        {
            // The match is case-sensitive. Any other text, null included, becomes Pending.
            switch (strstate)
            {
                case "decoding":
                    return DownloadState.Decoding;
                case "extracting":
                    return DownloadState.Extracting;
                case "downloading":
                    return DownloadState.Downloading;
                case "finished":
                    return DownloadState.Finished;
                case "muxing":
                    return DownloadState.Muxing;
                case "pending":
                    return DownloadState.Pending;
                case "stopped":
                    return DownloadState.Stopped;
            }
            return DownloadState.Pending;
        }

        // ***  MediaLinks
        internal static bool MLinksAssignedCurrentUser()
        {
            // Checks the current user's protocol command key. Its default value must equal the
            // quoted executable path followed by -pi -w "%1". A missing key is created empty, so
            // the check itself can write to the registry and then report false. Any exception also
            // gives false.
            Microsoft.Win32.RegistryKey rkey, srkey = null;
            try
            {
                rkey = Microsoft.Win32.Registry.CurrentUser;
                srkey = rkey.OpenSubKey(@"Software\Classes\Movier\shell\open\command", false);
                if (srkey == null)
                {
                    srkey = rkey.CreateSubKey(@"Software\Classes\Movier\shell\open\command");
                }
                string path = (string)srkey.GetValue(string.Empty);
                if (srkey != null)
                    srkey.Close();
                rkey.Close();
                if (path != "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -pi -w \"%1\"")
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same check as MLinksAssignedCurrentUser, but in HKEY_CLASSES_ROOT. Creating the key
        /// there usually needs administrator rights, and a failure only yields false.
        /// </summary>
        internal static bool MLinksAssigned()
        {
            Microsoft.Win32.RegistryKey rkey, srkey = null;
            try
            {
                rkey = Microsoft.Win32.Registry.ClassesRoot;
                srkey = rkey.OpenSubKey(@"Movier\shell\open\command", false);
                if (srkey == null)
                {
                    srkey = rkey.CreateSubKey(@"Movier\shell\open\command");
                }
                string path = (string)srkey.GetValue(string.Empty);
                if (srkey != null)
                    srkey.Close();
                rkey.Close();
                if (path != "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -pi -w \"%1\"")
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Registers the protocol in HKEY_CLASSES_ROOT. The root key holds a description and an
        /// empty "URL Protocol" value, which Windows uses to mark a URL handler. The shell key
        /// holds the executable path. The command value is rewritten only when it differs from the
        /// expected command line. Returns false on any exception, with earlier keys possibly
        /// already written.
        /// </summary>
        internal static bool AssignMlinks()
        {
            Microsoft.Win32.RegistryKey rkey, srkey = null;
            try
            {
                rkey = Microsoft.Win32.Registry.ClassesRoot;
                srkey = rkey.CreateSubKey(@"Movier");
                srkey.SetValue(string.Empty, @"URL: Movier Protocol");
                srkey.SetValue("URL Protocol", string.Empty);
                srkey.Close();
                srkey = rkey.CreateSubKey(@"Movier\shell");
                srkey.SetValue(string.Empty, Application.ExecutablePath);
                srkey.Close();
                srkey = rkey.OpenSubKey(@"Movier\shell\open\command", true);
                if (srkey == null)
                {
                    srkey = rkey.CreateSubKey(@"Movier\shell\open\command");
                }
                rkey.Close();
                string path = (string)srkey.GetValue(string.Empty);
                if (path != "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -pi -w \"%1\"")
                {
                    path = "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -pi -w \"%1\"";
                    srkey.SetValue(string.Empty, path);
                }
                srkey.Close();

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same registration as AssignMlinks but under the current user's Software\Classes. That
        /// registration covers only that user.
        /// </summary>
        internal static bool AssignMlinksCurrentUser()
        {
            Microsoft.Win32.RegistryKey rkey, srkey = null;
            try
            {
                rkey = Microsoft.Win32.Registry.CurrentUser;
                srkey = rkey.CreateSubKey(@"Software\Classes\Movier");
                srkey.SetValue(string.Empty, @"URL: Movier Protocol");
                srkey.SetValue("URL Protocol", string.Empty);
                srkey.Close();
                srkey = rkey.CreateSubKey(@"Software\Classes\Movier\shell");
                srkey.SetValue(string.Empty, Application.ExecutablePath);
                srkey.Close();
                srkey = rkey.OpenSubKey(@"Software\Classes\Movier\shell\open\command", true);
                if (srkey == null)
                {
                    srkey = rkey.CreateSubKey(@"Software\Classes\Movier\shell\open\command");
                }
                rkey.Close();
                string path = (string)srkey.GetValue(string.Empty);
                if (path != "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -pi -w \"%1\"")
                {
                    path = "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -pi -w \"%1\"";
                    srkey.SetValue(string.Empty, path);
                }
                srkey.Close();

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changes a private flag in the framework's network settings, so the setting applies to
        /// the whole process. It returns true only when every internal member is found and set. It
        /// returns false when the runtime lacks any of them or reflection throws.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20()
        {
            try
            {
                //Get the assembly that contains the internal class
                System.Reflection.Assembly aNetAssembly = System.Reflection.Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
                if (aNetAssembly != null)
                {
                    //Use the assembly in order to get the internal type for the internal class
                    System.Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                    if (aSettingsType != null)
                    {
                        //Use the internal static property to get an instance of the internal settings class.
                        object anInstance = aSettingsType.InvokeMember("Section",
                      System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.NonPublic, null, null, new object[] { });

                        if (anInstance != null)
                        {
                            //Locate the private bool field that tells the framework is unsafe header parsing should be allowed or not
                            System.Reflection.FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                            if (aUseUnsafeHeaderParsing != null)
                            {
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
    }
}
