/*
 * Looks up and fetches site icons on thread-pool threads and reports each result through an event
 * instead of a return value. SearchFavicon probes favicon.ico at the site root with a HEAD
 * request. DownLoadFavicon fetches an icon URL resolved against the page URL and decodes it as a
 * 16x16 Icon. Failures are reported as Found false rather than thrown, and handlers run on the
 * pool thread, so UI code must marshal back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace SDockMMB
{
    /// <summary>
    /// ページのファビコン（サイト直下の favicon.ico）を別スレッドで探し、ダウンロードします。
    /// イベントはスレッドプールのスレッドから発生します。
    /// </summary>
    public class FaviconFinder
    {
        public event EventHandler<FaviconFindEventArgs> SearchComplete;
        public event EventHandler<FaviconDownloadedEventArgs> FaviconDownloaded;

        /// <summary>url のサイトの /favicon.ico があるか調べ、SearchComplete で知らせます。</summary>
        public void SearchFavicon(string url)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                string found = null;
                try
                {
                    Uri u = new Uri(url);
                    if (u.Scheme == Uri.UriSchemeHttp || u.Scheme == Uri.UriSchemeHttps)
                    {
                        // Keeps the scheme, host and any port and drops the path and query, so
                        // every page of one site probes the same address.
                        string ico = u.GetLeftPart(UriPartial.Authority) + "/favicon.ico";
                        WebRequest req = WebRequest.Create(ico);
                        req.Method = "HEAD";
                        req.Timeout = 10000;
                        // Any response counts as found. An error status, the 10-second timeout or
                        // an invalid URL throws and is treated as not found, and so is any scheme
                        // other than HTTP or HTTPS.
                        using (WebResponse res = req.GetResponse())
                        {
                            found = ico;
                        }
                    }
                }
                catch (Exception)
                {
                    found = null;
                }
                if (SearchComplete != null)
                {
                    SearchComplete(this, new FaviconFindEventArgs(found != null, url, found));
                }
            });
        }

        /// <summary>iconUrl のアイコンを読み込み、FaviconDownloaded で知らせます。</summary>
        public void DownLoadFavicon(string iconUrl, string searchUrl)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                Icon icon = null;
                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        // An absolute iconUrl is used as it is; a relative one is resolved against
                        // searchUrl.
                        byte[] data = wc.DownloadData(new Uri(new Uri(searchUrl), iconUrl));
                        // Data that is not a valid icon throws here, and the event then reports
                        // Found false with a null Icon.
                        icon = new Icon(new MemoryStream(data), 16, 16);
                    }
                }
                catch (Exception)
                {
                    icon = null;
                }
                if (FaviconDownloaded != null)
                {
                    FaviconDownloaded(this, new FaviconDownloadedEventArgs(icon != null, searchUrl, icon));
                }
            });
        }
    }

    public class FaviconFindEventArgs : EventArgs
    {
        private bool _found;
        private string _searchUrl;
        private string _foundUrl;

        public FaviconFindEventArgs(bool found, string searchUrl, string foundUrl)
        {
            _found = found;
            _searchUrl = searchUrl;
            _foundUrl = foundUrl;
        }

        public bool Found { get { return _found; } }
        public string SearchUrl { get { return _searchUrl; } }
        public string FoundUrl { get { return _foundUrl; } }
    }

    public class FaviconDownloadedEventArgs : EventArgs
    {
        private bool _found;
        private string _searchUrl;
        private Icon _icon;

        public FaviconDownloadedEventArgs(bool found, string searchUrl, Icon icon)
        {
            _found = found;
            _searchUrl = searchUrl;
            _icon = icon;
        }

        public bool Found { get { return _found; } }
        public string SearchUrl { get { return _searchUrl; } }
        public Icon Icon { get { return _icon; } }
    }
}
