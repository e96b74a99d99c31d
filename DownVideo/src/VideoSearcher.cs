/*
 * Runs a keyword search against the searcher URL configured for "tudou", scrapes the page with two
 * regular expressions from Sites.Instance, and appends each parsed entry to the inherited results
 * list. Search stores the request, builds the URL, wires a completion callback and then starts the
 * download. SearchCompleted handlers, when any are attached, receive the results and manager after
 * success, failure, cancellation, or an exception while starting.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Text.RegularExpressions;
using DownVideo;

internal sealed class VideoSearcher : SearchProviderBase {
	private CompletionHandler searchCompleted;
	public WebClientEx client;
	public override event CompletionHandler SearchCompleted {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add {
			searchCompleted += value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove {
			searchCompleted -= value;
		}
	}
	public override void Search(SearchRequest request) {
		this.request = request;
		this.client = new WebClientEx();
		string url = Sites.Instance.GetSearcherUrl("tudou");
		if (url.Contains("{0}")) {
			url = url.Replace("{0}", Uri.EscapeDataString(this.request.term));
		} else {
			url = url + Uri.EscapeDataString(this.request.term);
		}
		this.client.DownloadStringCompleted += delegate(object sender, DownloadStringEventArgs e) {
			// A cancelled or failed download reports the empty list, so listeners learn that the
			// search ended.
			if (e.Cancelled || e.Error!=null) {
				if (searchCompleted != null) {
					searchCompleted(this.results, this.manager);
				}
				return;
			}
			string text = e.GetResult();
			Regex root_item = new Regex(Sites.Instance.GetSearcherItemRegEx("tudou"), RegexOptions.IgnoreCase | RegexOptions.Singleline);
			string text_item;
			// Each outer match's "item" group is parsed with the detail pattern, and items whose
			// detail pattern fails are skipped.
			for (Match match_item = root_item.Match(text) ; match_item.Success; match_item = match_item.NextMatch()) {
				text_item = match_item.Result("${item}");
				Regex root_detail = new Regex(Sites.Instance.GetSearcherDetailRegEx("tudou"), RegexOptions.IgnoreCase | RegexOptions.Singleline);
				Match match_detail = root_detail.Match(text_item);
				if (match_detail.Success) {
					SearchResult result = new SearchResult();
					result.anw = -1;
					result.id = match_detail.Result("${id}");
					result.picture = match_detail.Result("${pic}");
					result.title = match_detail.Result("${title}");
					result.level = match_detail.Result("${level}");
					result.time = match_detail.Result("${time}");
					this.results.Add(result);
				}
			}
			if (searchCompleted != null) {
				searchCompleted(this.results, this.manager);
			}
		};
		// If building the Uri or starting the download throws, listeners are still notified with
		// the current results.
		try {
			this.client.DownloadStringAsync(new Uri(url));
		} catch {
			if (searchCompleted != null) {
				searchCompleted(this.results, this.manager);
			}
		}
	}
}
