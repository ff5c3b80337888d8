/*
 * Declares the program's main window as a partial form class that also implements IMessageFilter.
 * It holds the window's designer controls, resources shared across instances, state for one
 * window, and native entry points. The message-ID constants are values that incoming window
 * messages can be compared against. Static lists and toolstrip renderers are shared by every
 * instance of the form. Instance fields track content pages, timers, favorites and mouse state for
 * a single window. Disposal runs four teardown helpers first, then releases the designer
 * container, then the base form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Norterex.Controls;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SDockMMB
{
	public partial class SDockMMBMainForm : Form, IMessageFilter
	{
		#region const

		/// <summary>
		/// Clipboard format number for ANSI text in the Win32 clipboard API.
		/// </summary>
		const int CF_TEXT = 1;
		/// <summary>
		/// Standard Win32 mouse message IDs. Comparing Message.Msg against these identifies
		/// left-button release, mouse movement, right-button press and release, and wheel turns.
		/// </summary>
		const int WM_LBUTTONUP = 0x0202;
		const int WM_MOUSEMOVE = 0x0200;
		const int WM_RBUTTONDOWN = 0x0204;
		const int WM_RBUTTONUP = 0x0205;
		const int WM_MOUSEWHEEL = 0x020A;
		/// <summary>
		/// Virtual-key code of the Alt key. Windows sends WM_SYSKEYDOWN for keys pressed while Alt
		/// is held, and for F10.
		/// </summary>
		const int VK_MENU = 18;
		const int WM_SYSKEYDOWN = 0x0104;
		/// <summary>
		/// Lowest message number Windows leaves free for an application's private messages, so IDs
		/// built on it do not clash with system messages.
		/// </summary>
		const int WM_USER = 0x0400;
		const int WWP_UnkownQueryDragAndDrop = 47806;

		#endregion const

		#region designer field

		/// <summary>
		/// Container the designer code registers its components with. Dispose frees it only when
		/// disposing is true, not on a finalizer call.
		/// </summary>
		private IContainer components;
		private ToolStrip mToolStripWeb;
		private StatusStrip mStatusStrip;
		private ToolStripContainer mToolStripContainer;
		private ToolStripStatusLabel mTSStatusLabel;
		private ToolStripProgressBar mTSStatusProgress;
		private ToolStripButton mTSBtnFavorites;
		private ToolStripSeparator mTSSepWeb1;
		private ToolStripSplitButton mTSBtnSrch;
		private ToolStripSeparator mTSSepWeb3;
		private SDockTabPage _pageEventLog;
		private RichTextBox _rTextEventLog;
		private SDockTabPage _pageTextFirst;
		private SDockTabPage _pageProperties;
		private PropertyGridEx _ProperyGrid;
		private ToolStripButton mTSBtnBack;
		private ToolStripButton mTSBtnForward;
		private ToolStripButton mTSBtnStop;
		private ToolStripSplitButton mTSBtnRefresh;
		private ToolStripSeparator mTSSepWeb2;
		private MenuStrip mMenuStrip;
		private ToolStripMenuItem mTSMenuFile;
		private ToolStripMenuItem mTSMenuSFOpenBinary;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem mTSMenuSFSaveBinary;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem mTSMenuSFClose;
		private ToolStripMenuItem mTSMenuContent;
		private ToolStripMenuItem mTSMenuSCText;
		private ToolStripMenuItem mTSMenuSCCTextToMain;
		private ToolStripMenuItem mTSMenuSCPic;
		private ToolStripMenuItem mTSMenuSCCPicToMain;
		private ToolStripMenuItem mTSMenuSCMedia;
		private ToolStripMenuItem mTSMenuSCCMediaToMain;
		private ToolStripMenuItem mTSMenuSCWeb;
		private ToolStripMenuItem mTSMenuSCCWebToMain;
		private ToolStripMenuItem mTSMenuView;
		private ToolStripMenuItem mTSMenuSVProperty;
		private ToolStripMenuItem mTSMenuSVEventLog;
		private ToolStripMenuItem mTSMenuSVPlayList;
		private ToolStripMenuItem mTSMenuSVFavorites;
		private ToolStripMenuItem mTSMenuAppearance;
		private ToolStripMenuItem mTSMenuSABlackAndWhite;
		private ToolStripMenuItem mTSMenuSABlackAndBlack;
		private ToolStripMenuItem mTSMenuSAPowderBlue;
		private ToolStripMenuItem mTSMenuSADarkSlateBlue;
		private ToolStripMenuItem mTSMenuSASilverAndViolet;
		private ToolStripMenuItem mTSMenuSASimple;
		private ToolStripMenuItem mTSMenuSASystem;
		private ToolStripMenuItem mTSMenuSADefault;
		private ToolStripMenuItem mTSMenuHelp;
		private ToolStripMenuItem mTSMenuSHAbout;
		private ToolStripMenuItem mTSMenuSABlackAncBlack2;
		private SDockBay sDockBay;
		private ToolStripButton mTSBtnHome;
		private SDockPane sDockPane1;
		private SDockPane sDockPane2;
		private ToolStrip mToolStripTool;
		private ToolStripButton mTSBtnOpenBinary;
		private ToolStripButton mTSBtnSaveBinary;
		private ToolStripSeparator mTSSepTool1;
		private ToolStripButton mTSBtnText;
		private ToolStripButton mTSBtnPicture;
		private ToolStripButton mTSBtnMedia;
		private ToolStripMenuItem mTSMenuSHTips;
		private ToolStripSeparator mTSSepTool2;
		private ToolStripButton mTSBtnAutoDeserialize;
		private ToolStripDropDownButton mTSDrDBtnWebRes;
		private RichTextBoxEx _rTextFirst;
		private ToolStripButton mTSBtnIEProperty;
		private ToolStripSeparator mTSSepTool3;
		private ToolStripSplitButton mTSBtnScript;
		private ToolStripSplitButton mTSBtnActiveX;
		private ToolStripMenuItem mTSDrdMenuRefreshAll;
		private ToolStripMenuItem mTSMenuScriptAll;
		private ToolStripMenuItem mTSMenuActiveXAll;
		private SDockTabPage _pageToolStrip;
		private ToolStripEx mToolStripInPage;
		private ToolStripMenuItem mTSMenuSVToolStrip;
		private ToolStripMenuItem mTSMenuSetting;
		private ToolStripMenuItem mTSMenuSSMHover;
		private ToolStripComboBox mTSMenuSSSMHoverTime;
		private ToolStripComboBox mTSMenuSSSMHoverSize;
		private ToolStripComboBox mTSComboSrch;
		private ToolStripMenuItem mTSBtnSrchGoogle;
		private ToolStripMenuItem mTSBtnSrchMSN;
		private ToolStripMenuItem mTSBtnSrchYahoo;
		private ToolStripMenuItem mTSBtnSrchOCN;
		private ToolStripMenuItem mTSBtnSrchNifty;
		private ToolStripDropDownButton mTSDrDBtnAdd;
		private ToolStripComboBox mTSComboAddress;
		private ToolStripMenuItem ツールバーのストレッチToolStripMenuItem;
		private ToolStripMenuItem mTSMenuTSToolStretch;
		private ToolStripMenuItem mTSMenuTSWebStretch;
		private ToolStripMenuItem mTSMenuTSMenuStretch;
		private ToolStripMenuItem mTSMenuResetTS;
		private ToolStripMenuItem mTSMenuResetTSTool;
		private ToolStripMenuItem mTSMenuResetTSWeb;
		private ToolStripButton mTSBtnSrchPage;
		private ToolStripMenuItem mTSMenuSrchPage;
		private ToolStripMenuItem mTSMenuSFPrint;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem mTSMenuSSMaxPageCount;
		private ToolStripButton mTSBtnPrint;
		private ToolStripPanel _tsPanel;
		private ToolStripMenuItem tmiEventLogStop;

		#endregion designer field

		#region static field

		//static
		private static Image sEmptyImage;
		/// <summary>
		/// Static, so one list is shared by every instance of this form and lives for the whole
		/// process rather than for one window.
		/// </summary>
		private static List<Image> _imageList;
		//static member コンテント系
		private static List<string> sLoadableExtentionsText;
		private static List<string> sLoadableExtentionsWeb;

		//static member WebInnerObj系
		private static List<string> sPluginObjKey;

		//static member その他
		private static List<string> sPropCategory; // 設定に使用するカテゴリ名
		/// <summary>
		/// The renderers are static too, so every form that switches appearance reuses the same
		/// renderer instances.
		/// </summary>
		private static ToolStripProfessionalRenderer _rBlackAndWhite;
		private static ToolStripProfessionalRenderer _rBlackAndBlack;
		private static ToolStripProfessionalRenderer _rBlackAndBlack2;
		private static ToolStripProfessionalRenderer _rDarkSlateBlue;
		private static ToolStripProfessionalRenderer _rPowderBlue;
		private static ToolStripProfessionalRenderer _rSilverAndWhite;
		private static ToolStripProfessionalRenderer _rProffesional;
		/// <summary>
		/// This is the only renderer typed as ToolStripSystemRenderer, which draws with system
		/// colours instead of a professional colour table.
		/// </summary>
		private static ToolStripSystemRenderer _rSystem;

		#endregion static field

		#region field

		private AboutDialog _aboudDialog;

		//ContentList.
		private List<SDockTabPage> _contentMedia;
		private List<SDockTabPage> _contentPicture;
		private List<SDockTabPage> _contentText;
		private List<SDockTabPage> _contentWeb;
		/// <summary>
		/// There is one int list per content kind, beside the page lists for text, picture, web and
		/// media. These are separate lists, so nothing in their types keeps an index list the same
		/// length as its page list.
		/// </summary>
		private List<int> _indexText;
		private List<int> _indexPicture;
		private List<int> _indexWeb;
		private List<int> _indexMedia;
		private System.Windows.Forms.Control _contentLastFocused;
		private Color _crtBColMS;
		private Color _crtFColM;
		private Color _crtFColT;
		private MainFormKeySetting _setKey;
		private SDockBayStyle _bayStyle;
		private ToolStripMenuItem _crtCheckedMenu;

		private Color _crtColorActive;
		private int _curDueTime;
		private bool _nowLinkDragging;
		private int _suspendCheckMaxPageCnt;
		private bool _suspendNWinWithRButton;
		private bool _suspendSecBtnState;

		//Size
		private Size _lastSizeEventLog;
		private Point _lastRClickedPoint;
		private Control _ctrlLastRClicked;

		//MenuStrip
		private bool _menuStripOpened;
		private string _lastClickedLink;

		private Size _lastSizeFavorites;

		//マウスのジェスチャー保存用
		private MouseGesture2 _lastGesture;
		private System.Windows.Forms.MouseButtons _lastDragMouseBtn;
		private int _maxPageCount;
		private MouseGesture2 _mg;
		private int _tmrImfHoverSize2;
		private int _tmrImfHoverSize;
		private System.EventHandler<FaviconDownloadedEventArgs> _favDownloaded;
		private System.EventHandler<FaviconFindEventArgs> _favComplete;
		private FaviconFinder _favfinder;

		private bool _isMultiSearch;
		private bool _blockLogging;

		//Favorites
		private Dictionary<ExtendedWebBrowser, string> _favItems;
		/// <summary>
		/// Reverse map of _favItems. Lookups from browser to string and from string to browser only
		/// agree while every add and remove is made to both maps. A string key can hold just one
		/// browser at a time, so two browsers cannot share the same string here.
		/// </summary>
		private Dictionary<string, ExtendedWebBrowser> _favItemsRev;
		private SDockTabPage _pageFavorites;

		private int _lastTickofCheckMaxPage;
		/// <summary>
		/// This Windows Forms timer ticks on the UI thread. The System.Threading timer below
		/// differs: its callback runs on a thread-pool thread and must marshal through Invoke
		/// before touching controls.
		/// </summary>
		private System.Windows.Forms.Timer _timerForWebInnerObj;
		private System.Threading.TimerCallback _timerForWebInnerCallback;
		private System.Threading.Timer _timerImf2;
		private ExtendedWebBrowser _ctrlImf;
		private System.Threading.TimerCallback _timerCBImf;
		private EventHandler _timerCBEvnt;
		private bool _tmrImfMMoved;
		private Rectangle _boundImf;
		private Point _pointImf;

		private int _expandTick;

		private List<ExtendedWebBrowser> _webInnerObjTable;

		List<SDockTabPage> _itemPlayList;

		private List<ToolStripItem> _tsCatTool1;
		private List<ToolStripItem> _tsCatTool2;
		private List<ToolStripItem> _tsCatTool3;
		private List<ToolStripItem> _tsCatTool4;

		private List<ToolStripItem> _tsCatWeb1;
		private List<ToolStripItem> _tsCatWeb2;
		private List<ToolStripItem> _tsCatWeb3;
		private List<ToolStripItem> _tsCatWeb4;

		/// <summary>
		/// Message is a struct, so this field holds its own copy of the message assigned to it, not
		/// a reference to the original.
		/// </summary>
		private Message _lstMsg;

		#endregion field

		#region extern

		/// <summary>
		/// Entry point in the Internet Options control panel module, inetcpl.cpl. The call can only
		/// resolve where that module can be loaded.
		/// </summary>
		[DllImport("inetcpl.cpl", EntryPoint = "LaunchInternetControlPanel")]
		public static extern bool LaunchInternetControlPanel(IntPtr hWnd);

		/// <summary>
		/// Win32 call that sets the working-set bounds of the process given by the first handle.
		/// Passing -1 for both min and max asks Windows to trim that process's working set.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
		public static extern bool SetProcessWorkingSetSize(IntPtr hwnd, int min, int max);

		/// <summary>
		/// SendMessage is synchronous. It returns only after the target window's procedure has
		/// handled the message, and its int result is that procedure's return value.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

		#endregion extern

		/// <summary>
		/// Runs the four teardown helpers on every call, whatever the value of disposing. They run
		/// before this call disposes the designer container or the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DisposeContent();
			DisposePanes();
			DisposePlayList();
			DisposeAppearance();
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// base.Dispose comes last because it releases the window handle and child controls,
			// which the steps above may still use.
			base.Dispose(disposing);
		}
	}
}
