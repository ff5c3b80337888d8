// Stand-in for the Windows Media Player interop (WMPLib): play states and the play list.
using System.Collections.Generic;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined, wmppsStopped, wmppsPaused, wmppsPlaying, wmppsScanForward, wmppsScanReverse,
        wmppsBuffering, wmppsWaiting, wmppsMediaEnded, wmppsTransitioning, wmppsReady, wmppsReconnecting, wmppsLast
    }

    /// <summary>The play list: the media URLs in play order.</summary>
    public class WMPPlaylist
    {
        readonly List<string> _items = new List<string>();

        public int count
        {
            get { return _items.Count; }
        }

        public string get_Item(int index)
        {
            return _items[index];
        }

        public void clear()
        {
            _items.Clear();
        }

        public void appendItem(string url)
        {
            _items.Add(url);
        }
    }
}
