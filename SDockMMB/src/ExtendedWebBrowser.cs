/*
 * Extends WebBrowser with two hooks into the underlying ActiveX browser. The native object
 * captured in AttachInterfaces lets Attach ask the control to re-query the download-control
 * ambient property, which the custom site answers from AllowScript and AllowActiveX. It also lets
 * CreateSink connect an event sink whose NewWindow2 raises StartNewWindow, where a handler can
 * cancel the popup or supply another automation object to open it in. DetachSink disconnects that
 * sink before the base detaches.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SDockMMB
{
    /// <summary>
    /// スクリプトとActiveXの許可を切り替えられ、新しいウインドウを開く前に知らせるWebBrowser
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        const int DISPID_AMBIENT_DLCONTROL = -5512;
        /// <summary>
        /// Download-control bits in which a set bit forbids something, so allowing everything gives
        /// 0.
        /// </summary>
        const int DLCTL_NO_SCRIPTS = 0x80, DLCTL_NO_DLACTIVEXCTLS = 0x200, DLCTL_NO_RUNACTIVEXCTLS = 0x400;

        private object _axIWebBrowser2;
        private AxHost.ConnectionPointCookie _cookie;
        private bool _allowScript = true;
        private bool _allowActiveX = true;

        /// <summary>ポップアップ（新しいウインドウ）を開く前に発生します。</summary>
        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNewWindow;

        /// <summary>
        /// Only stored here. The browser reads it through the site's ambient property, and Attach
        /// asks the browser to read it again.
        /// </summary>
        public bool AllowScript
        {
            get { return _allowScript; }
            set { _allowScript = value; }
        }

        public bool AllowActiveX
        {
            get { return _allowActiveX; }
            set { _allowActiveX = value; }
        }

        /// <summary>ブラウザのIWebBrowser2（ActiveXがない時はnull）</summary>
        public object AxIWebBrowser2
        {
            get { return _axIWebBrowser2; }
        }

        /// <summary>IWebBrowser2.Application（新しいウインドウを受ける自動化オブジェクト）</summary>
        public object Application
        {
            get
            {
                if (_axIWebBrowser2 == null)
                {
                    return null;
                }
                // A late-bound property read by reflection on the COM object, so no interop type
                // for IWebBrowser2 is needed.
                return _axIWebBrowser2.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, _axIWebBrowser2, null);
            }
        }

        /// <summary>
        /// AllowScript と AllowActiveX をブラウザに読み直させます（ダウンロード制御のアンビエントプロパティ）。
        /// </summary>
        public void Attach()
        {
            // Before the ActiveX control is attached, or when it does not implement IOleControl,
            // the call does nothing.
            IOleControl ctrl = _axIWebBrowser2 as IOleControl;
            if (ctrl != null)
            {
                ctrl.OnAmbientPropertyChange(DISPID_AMBIENT_DLCONTROL);
            }
        }

        internal int DownloadControlFlags
        {
            get
            {
                // Example: scripts off and ActiveX on give 0x80; both off give 0x80 | 0x200 |
                // 0x400 = 0x680.
                return (_allowScript ? 0 : DLCTL_NO_SCRIPTS) | (_allowActiveX ? 0 : DLCTL_NO_DLACTIVEXCTLS | DLCTL_NO_RUNACTIVEXCTLS);
            }
        }

        protected override void AttachInterfaces(object nativeActiveXObject)
        {
            _axIWebBrowser2 = nativeActiveXObject;
            base.AttachInterfaces(nativeActiveXObject);
        }

        protected override void DetachInterfaces()
        {
            _axIWebBrowser2 = null;
            base.DetachInterfaces();
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            // With no native object no sink is connected, so StartNewWindow cannot fire until a
            // later CreateSink finds one.
            if (_axIWebBrowser2 != null)
                _cookie = new AxHost.ConnectionPointCookie(_axIWebBrowser2, new EventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (_cookie != null)
            {
                // Disconnected first, so the sink stops receiving events before the base tears
                // down its own connection.
                _cookie.Disconnect();
                _cookie = null;
            }
            base.DetachSink();
        }

        protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
        {
            return new ExtendedSite(this);
        }

        internal void OnStartNewWindow(BrowserExtendedNavigatingEventArgs e)
        {
            if (StartNewWindow != null)
            {
                StartNewWindow(this, e);
            }
        }

        /// <summary>アンビエントプロパティ DLCONTROL を答えるサイト</summary>
        [ComVisible(true)]
        protected class ExtendedSite : WebBrowserSite
        {
            readonly ExtendedWebBrowser _browser;

            public ExtendedSite(ExtendedWebBrowser browser)
                : base(browser)
            {
                _browser = browser;
            }

            /// <summary>
            /// The browser reads ambient properties from its site by dispatch ID, so this method
            /// answers the DLCONTROL query. ComVisible on the class makes it reachable through
            /// IDispatch.
            /// </summary>
            [DispId(DISPID_AMBIENT_DLCONTROL)]
            public int AmbientDownloadControl()
            {
                return _browser.DownloadControlFlags;
            }
        }

        [ClassInterface(ClassInterfaceType.None)]
        class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            readonly ExtendedWebBrowser _browser;

            public EventSink(ExtendedWebBrowser browser)
            {
                _browser = browser;
            }

            /// <summary>
            /// Whatever the handler leaves in AutomationObject and Cancel is written back through
            /// the ref parameters, so a replaced object receives the new window and Cancel stops
            /// it.
            /// </summary>
            public void NewWindow2(ref object ppDisp, ref bool cancel)
            {
                BrowserExtendedNavigatingEventArgs e = new BrowserExtendedNavigatingEventArgs(ppDisp);
                _browser.OnStartNewWindow(e);
                ppDisp = e.AutomationObject;
                cancel = e.Cancel;
            }
        }

        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        interface DWebBrowserEvents2
        {
            /// <summary>
            /// Only this event is declared, so it is the only one the sink handles.
            /// </summary>
            [DispId(251)]
            void NewWindow2([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool cancel);
        }

        [ComImport, Guid("B196B288-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IOleControl
        {
            void GetControlInfo(IntPtr pCI);
            void OnMnemonic(IntPtr pMsg);
            void OnAmbientPropertyChange(int dispID);
            void FreezeEvents(int bFreeze);
        }
    }

    /// <summary>
    /// 新しいウインドウを開く時の引数。AutomationObject に新しいブラウザの Application を入れると、そこに開きます。
    /// </summary>
    public class BrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        private object _automationObject;

        public BrowserExtendedNavigatingEventArgs(object automationObject)
        {
            _automationObject = automationObject;
        }

        public object AutomationObject
        {
            get { return _automationObject; }
            set { _automationObject = value; }
        }
    }

    /// <summary>
    /// シェルのUIヘルパー（お気に入りの整理などのダイアログを開く）
    /// </summary>
    [ComImport, Guid("729FE2F8-1EA8-11D1-8F85-00C04FC2FBE1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IShellUIHelper
    {
        [DispId(13)]
        void ShowBrowserUI([MarshalAs(UnmanagedType.BStr)] string bstrName, ref object pvarIn);
    }
}
