// Stand-in for AxWMPLib.AxWindowsMediaPlayer (the ActiveX player): a plain Control that keeps URL, play state and play list, plays no sound and ends each item after a fixed second.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        string _url = "";
        WMPPlayState _playState = WMPPlayState.wmppsUndefined;
        readonly WMPPlaylist _playlist = new WMPPlaylist();
        readonly Timer _timer = new Timer();
        bool _loading;

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            _timer.Tick += delegate { Step(); };
        }

        public AxHost.State OcxState { get; set; }

        public bool stretchToFit { get; set; }

        /// <summary>Setting a URL makes it the whole play list and starts it from the message loop, as the player does.</summary>
        public string URL
        {
            get { return _url; }
            set
            {
                _url = value ?? "";
                _playlist.clear();
                _timer.Stop();
                _loading = _url.Length > 0;
                if (!_loading)
                {
                    SetState(WMPPlayState.wmppsStopped);
                    return;
                }
                _playlist.appendItem(_url);
                _timer.Interval = 1;
                _timer.Start();
            }
        }

        /// <summary>Starts the item that was set, or ends the playing one; a handler may set the next URL while it is transitioning.</summary>
        void Step()
        {
            _timer.Stop();
            if (_loading)
            {
                _loading = false;
                SetState(WMPPlayState.wmppsTransitioning);
                SetState(WMPPlayState.wmppsPlaying);
                _timer.Interval = 1000;
                _timer.Start();
                return;
            }
            SetState(WMPPlayState.wmppsMediaEnded);
            SetState(WMPPlayState.wmppsTransitioning);
            if (!_loading)
            {
                SetState(WMPPlayState.wmppsStopped);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        public WMPPlayState playState
        {
            get { return _playState; }
        }

        public WMPPlaylist currentPlaylist
        {
            get { return _playlist; }
        }

        void SetState(WMPPlayState state)
        {
            _playState = state;
            Invalidate();
            if (PlayStateChange != null)
            {
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)state));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, System.IO.Path.GetFileName(_url) + " " + _playState, Font, ClientRectangle, ForeColor);
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }
    }
}
