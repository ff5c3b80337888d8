/*
 * Main window that hosts add-in views inside one Perspective control and keeps a project file in
 * step with them. On construction it sets the window icon, finds IView add-ins in the startup
 * folder, wires each into the observer lists and the two "show view" menus, then loads a project
 * (the command-line argument or init.ilp) through loadConfig. loadConfig pushes settings from
 * Cache.Profile into the form and the views, then calls reLoad to rebuild the perspective buttons.
 * The perspective buttons act as a radio group through showPerspective. Views report edits through
 * change(), which sets the title's update mark; New, Open and closing offer to save while that
 * mark is " *", and saveConfig writes views, perspective layout and tool strip positions back
 * through Cache.Profile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Addin.Interfaces;
using Addin.Utilitys;

using Plantilla.Perspectives;

using Norterex.Controls;

using Property;

using CommonControl.Change.Interfaces;
using System.Runtime.InteropServices;

namespace Plantilla
{
    public partial class PerspectiveForm : Form, IChangeObserver, IChangeSubject
    {
        /// <summary>
        /// Colour schemes that changeStyle maps to a renderer, a dock bay appearance and the text
        /// and back colours of the menu, status bar and tool strips.
        /// </summary>
        public enum SDockBayStyle { BlackAndBlack, SilverAndViolet, Default };

        /// <summary>
        /// Static, so one renderer per scheme is shared; changeStyle assigns them to
        /// ToolStripManager.Renderer, which is process-wide for strips that use the manager's
        /// renderer.
        /// </summary>
        private static ToolStripProfessionalRenderer _rBlackAndBlack =
            new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.BlackAndBlack);
        private static ToolStripProfessionalRenderer _rSilverAndViolet =
            new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.SilverAndViolet);
        private static ToolStripProfessionalRenderer _rProffesional = new ToolStripProfessionalRenderer();

        /// <summary>
        /// Flags for SHGetFileInfo: SHGFI_ICON asks for an icon handle, and since the large-icon
        /// flag is zero, leaving out the small flag yields the large icon.
        /// </summary>
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;    // 'Large icon
        private const uint SHGFI_SMALLICON = 0x1;    // 'Small icon

        /// <summary>
        /// Sequential ANSI layout so the marshaller matches the shell's file info structure; the
        /// two strings are fixed in-line buffers of 260 and 80 characters filled by the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Returns zero on failure; initialize treats any non-zero result as meaning hIcon was
        /// filled.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);

        /// <summary>
        /// Add-in views keyed by their ViewName, filled by initializeView; showView hands this same
        /// name to the perspective.
        /// </summary>
        public Dictionary<string, IView> Views
        {
            set
            {
                _views = value;
            }
            get
            {
                return _views;
            }
        }

        /// <summary>
        /// Subset of the views that also implement IItem, gathered in initializeView.
        /// </summary>
        public List<IItem> ItemViews
        {
            set
            {
                _itemViews = value;
            }
            get
            {
                return _itemViews;
            }
        }

        #region メンバ変数
        /// <summary>
        /// Holds the program name, file name and update mark; its Change event drives the window
        /// caption.
        /// </summary>
        private Title _title;

        /// <summary>
        /// Path of the current project; null or empty means no file yet, so Save falls back to the
        /// save dialog.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Add-in descriptions found by loadView; null is treated by initializeView as no views.
        /// </summary>
        private AddinInfo[] _viewInfos;
        /// <summary>
        /// Perspective names read by loadPerspective; initializePerspective makes one tool strip
        /// button per name.
        /// </summary>
        private List<string> _perspectiveInfos;

        private Dictionary<string, IView> _views;
        private List<IItem> _itemViews;

        /// <summary>
        /// The single Perspective control in the content panel; views are initialized against it,
        /// and perspectives are shown and saved through it.
        /// </summary>
        private Perspective _showPerspective;

        /// <summary>
        /// Current text colours for menu and status bar (M) and tool strips (T), plus the status
        /// bar back colour, all set by changeStyle.
        /// </summary>
        private Color _crtFColM;
        private Color _crtFColT;
        private Color _crtBColMS;
        #endregion

        #region 初期化
        /// <summary>
        /// Order matters: the perspective must exist before initializeView hands it to each view,
        /// and the views must exist before loadConfig pushes their settings.
        /// </summary>
        public PerspectiveForm()
        {
            initialize();
            loadView();
            initializeView();
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program itself, so a length of 2 means exactly one argument, taken as
            // the project path; any other count opens init.ilp from the startup folder.
            if (args.Length == 2)
            {
                loadConfig(args[1]);
            }
            else
            {
                loadConfig(Application.StartupPath + @"\init.ilp");
            }
            // Called after the load, as msNew_Click and msOpen_Click also do.
            _title.Init();
        }

        /// <summary>
        /// Takes a panel's full type name; only the application config panel triggers a restyle and
        /// reload. The checked perspective's layout is saved under its name before reLoad rebuilds
        /// the buttons and shows the perspectives again.
        /// </summary>
        public void settingUpdate(string panelName)
        {
            if (panelName.Equals(typeof(Dialogs.Options.AppConfigPanel).FullName))
            {
                changeStyle(Cache.Profile.Style);
                foreach (ToolStripButton tsb in tsPerspective.Items)
                {
                    if (tsb.Checked)
                    {
                        _showPerspective.savePerspective(tsb.Text);
                    }
                }
                reLoad();
            }
        }

        /// <summary>
        /// ユーザー インターフェイスの更新を一時中断します。
        /// </summary>
        private void BeginUpdate()
        {
            // Must be paired with EndUpdate, which resumes the two in reverse order.
            SuspendLayout();
            tsPerspective.SuspendLayout();
        }

        /// <summary>
        /// ユーザー インターフェイスの更新を再開します。
        /// </summary>
        private void EndUpdate()
        {
            tsPerspective.ResumeLayout(true);
            ResumeLayout(true);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void initialize()
        {
            // Asks the shell for the icon of the running executable's file.
            SHFILEINFO shFileInfo = new SHFILEINFO();
            IntPtr hSuccess = SHGetFileInfo(Assembly.GetEntryAssembly().Location, 0,
                ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), SHGFI_ICON);

            if (hSuccess != IntPtr.Zero)
            {
                Icon = System.Drawing.Icon.FromHandle(shFileInfo.hIcon);
            }
            else
            {
                // Used when the shell call returns zero.
                Icon = SystemIcons.Application;
            }

            // The designer controls must exist before the perspective is added to tsContainer's
            // content panel.
            InitializeComponent();
            // Tag carries a reference back to this form.
            _showPerspective = new Perspective() { Tag = this };
            tsContainer.ContentPanel.Controls.Add(_showPerspective);
            _title = new Title();
            // _title_Change copies the title text into the caption; ProgramName starts from the
            // caption the designer set.
            _title.Change += new Title.ChangeEventHandler(_title_Change);
            _title.ProgramName = Text;
        }

        /// <summary>
        /// プラグインの一覧作成
        /// </summary>
        private void loadView()
        {
            string path = Application.StartupPath;
            // Scans the startup folder for add-in types implementing the IView interface, named by
            // its full type name.
            _viewInfos = AddinInfo.FindAddins(path, "Addin.Interfaces.IView");
        }

        /// <summary>
        /// 透視図の一覧取得
        /// </summary>
        private void loadPerspective()
        {
            // The 'as' cast yields null if the stored Tag is not a List<string>.
            _perspectiveInfos = Cache.Profile.AppConfig["perspectiveList"]["Tag"] as List<string>;
        }

        /// <summary>
        /// プラグインの初期化
        /// </summary>
        private void initializeView()
        {
            _views = new Dictionary<string, IView>();
            _itemViews = new List<IItem>();
            // The null check lets the loop run zero times when no add-ins were found.
            for (int i = 0; _viewInfos != null && i < _viewInfos.Length; i++)
            {
                IView view = _viewInfos[i].CreateInstance() as IView;
                if (view is IItem)
                {
                    _itemViews.Add(view as IItem);
                }
                // Views that observe changes are told when the project is saved (preservation) and
                // when the update mark is cleared (resetChenged).
                if (view is IChangeObserver)
                {
                    addPreservationObserver(view as IChangeObserver);
                    addResetChengedObserver(view as IChangeObserver);
                }
                // Views that raise changes notify this form: change() sets the update mark and
                // preservation() clears it.
                if (view is IChangeSubject)
                {
                    IChangeSubject cs = view as IChangeSubject;
                    cs.addChangeObserver(this);
                    cs.addPreservationObserver(this);
                }
                // Dictionary.Add throws ArgumentException if two add-ins report the same ViewName.
                _views.Add(view.ViewName, view);
            }

            foreach (IView view in _views.Values)
            {
                view.initialize(_showPerspective);
                view.loadConfig(Cache.Profile.getViewConfig(view.ViewName));
                // Two items are needed because a ToolStripItem belongs to only one strip at a
                // time: one goes under the View menu, the other into the content panel's context
                // menu, and both call showView with the view name as text.
                ToolStripMenuItem tsiItemMenu = new ToolStripMenuItem(view.ViewName);
                ToolStripMenuItem tsiItem = new ToolStripMenuItem(view.ViewName);
                tsiItemMenu.Click += new EventHandler(showView);
                tsiItem.Click += new EventHandler(showView);
                tsiShowView.DropDownItems.Add(tsiItemMenu);
                cmShowView.Items.Add(tsiItem);
            }
        }

        /// <summary>
        /// 透視図の初期化
        /// </summary>
        private void initializePerspective()
        {
            _showPerspective.initialize();

            // Cleared first so a reload does not duplicate buttons.
            tsPerspective.Items.Clear();
            foreach (string viewName in _perspectiveInfos)
            {
                ToolStripButton tsi = new ToolStripButton(viewName);
                tsPerspective.Items.Add(tsi);
                tsi.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsi.CheckOnClick = true;
                // CheckOnClick toggles the button, and every toggle runs showPerspective.
                tsi.CheckedChanged += new EventHandler(showPerspective);
            }
            // Needs at least one perspective name; checking the first button fires showPerspective
            // and shows it.
            ToolStripButton first = tsPerspective.Items[0] as ToolStripButton;
            first.Checked = true;
            first.CheckState = CheckState.Checked;
        }

        /// <summary>
        /// プロジェクトを閲覧する
        /// </summary>
        /// <param name="path">プロジェクトファイルへのパス</param>
        private void loadConfig(string path)
        {
            // The profile is loaded first because the form properties, every view's settings and
            // reLoad all read from Cache.Profile.
            Cache.Profile.load(path);

            PropertyControl.load(this, Cache.Profile.Main);

            foreach (string viewName in _views.Keys)
            {
                _views[viewName].loadConfig(Cache.Profile.getViewConfig(viewName));
            }
            reLoad();
        }

        /// <summary>
        /// プロジェクトの再読込を行います。
        /// </summary>
        private void reLoad()
        {
            // Layout stays suspended until EndUpdate while the perspectives are switched below.
            BeginUpdate();

            loadPerspective();
            initializePerspective();
            // After initializePerspective only the first button is checked, so lastClicked is that
            // button.
            ToolStripButton lastClicked = null;
            foreach (ToolStripButton tsb in tsPerspective.Items)
            {
                if (tsb.Checked)
                {
                    lastClicked = tsb;
                    break;
                }
            }
            // Checking each button in turn runs showPerspective for it, so every perspective is
            // shown once and the others are unchecked; changeStyle reapplies colours after each.
            // With A, B and C, the perspectives A, B and C are shown in order, leaving C checked.
            foreach (ToolStripButton tsb in tsPerspective.Items)
            {
                tsb.Checked = true;
                tsb.CheckState = CheckState.Checked;
                changeStyle(Cache.Profile.Style);
            }
            // Checking the first button again shows it and unchecks the rest, so the first
            // perspective ends up active. With a single button it is already checked and no event
            // fires.
            lastClicked.Checked = true;
            lastClicked.CheckState = CheckState.Checked;

            // Controls 0 to 2 are msMain, tsMain and tsPerspective, added in InitializeComponent;
            // only the strips after them get saved positions, matched by order. With five controls
            // and one saved point, only index 3 moves and index 4 keeps its place.
            for (int i = 3; i < tsContainer.TopToolStripPanel.Controls.Count; i++)
            {
                if (Cache.Profile.ToolStrip.Count > i - 3)
                {
                    tsContainer.TopToolStripPanel.Controls[i].Location =
                        (Point)Cache.Profile.ToolStrip[i - 3];
                }
            }

            EndUpdate();
        }

        /// <summary>
        /// プロジェクトを保存する
        /// </summary>
        /// <param name="path">プロジェクトファイルへのパス</param>
        private void saveConfig(string path)
        {
            // Each view's settings are stored under its name.
            foreach (string viewName in _views.Keys)
            {
                Cache.Profile.setViewConfig(viewName, _views[viewName].saveConfig());
            }
            // Stores the layout of the checked perspective under its button text.
            foreach (ToolStripButton tsb in tsPerspective.Items)
            {
                if (tsb.Checked)
                {
                    _showPerspective.savePerspective(tsb.Text);
                }
            }
            // Cleared and refilled from index 3 on, the same order reLoad reads it in.
            Cache.Profile.ToolStrip.Clear();
            for (int i = 3; i < tsContainer.TopToolStripPanel.Controls.Count; i++)
            {
                Cache.Profile.ToolStrip.Add(tsContainer.TopToolStripPanel.Controls[i].Location);
            }
            // Form properties are captured last, just before the profile is written to the path.
            Cache.Profile.Main = PropertyControl.save(this, Cache.Profile.Main);
            Cache.Profile.save(path);
        }

        /// <summary>
        /// 保存確認
        /// </summary>
        private void PerspectiveForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //保存の確認
            if (_title.UpdateMark == " *")
            {
                // Yes saves, and if the save dialog was cancelled the mark is still set, so
                // closing is cancelled; No closes without saving; Cancel keeps the form open.
                DialogResult dr = MessageBox.Show("内容が変更されています。保存しますか？",
                    "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    msSave_Click(null, null);
                    if (!string.IsNullOrEmpty(_title.UpdateMark))
                    {
                        e.Cancel = true;
                    }
                    return;
                }
                if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 存在するすべてのビューを破棄
        /// </summary>
        private void PerspectiveForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Each view is cast to Control and disposed once the window has closed.
            foreach (IView view in this.Views.Values)
            {
                ((Control)view).Dispose();
            }
        }
        #endregion

        #region メニューイベント
        /// <summary>
        /// ビュー表示
        /// </summary>
        private void showView(object sender, EventArgs e)
        {
            // The item text is the view name set in initializeView.
            ToolStripMenuItem tsi = sender as ToolStripMenuItem;
            _showPerspective.addView(tsi.Text);
        }

        /// <summary>
        /// 透視図の表示切替
        /// </summary>
        private void showPerspective(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            // Shows the named perspective and unchecks the others; each uncheck re-enters this
            // handler, finds this button still checked and changes nothing.
            if (tsb.Checked)
            {
                _showPerspective.showPerspective(tsb.Text);
                foreach (ToolStripButton state in tsPerspective.Items)
                {
                    if (tsb.Text != state.Text)
                    {
                        state.Checked = false;
                    }
                }
            }
            else
            {
                // When the user clicks the active button no button is left checked, so it is
                // checked again, which re-enters the handler and shows it again.
                bool flag = false;
                foreach (ToolStripButton state in tsPerspective.Items)
                {
                    if (state.Checked)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    tsb.Checked = true;
                }
            }
        }
        /// <summary>
        /// Titleの変更
        /// </summary>
        private void _title_Change(object sender, EventArgs e)
        {
            // The sender is the Title, whose string form becomes the caption.
            Text = sender.ToString();
            // An empty mark means no unsaved changes, so observer views are told to reset their
            // own changed state.
            if (string.IsNullOrEmpty(_title.UpdateMark))
            {
                resetChengedObservers();
            }
        }

        /// <summary>
        /// バージョン表示
        /// </summary>
        private void msVersion_Click(object sender, EventArgs e)
        {
            Dialogs.VersionDialog vd = new Plantilla.Dialogs.VersionDialog();
            vd.ShowDialog(this);
        }

        /// <summary>
        /// オプションダイアログ
        /// </summary>
        private void msOption_Click(object sender, EventArgs e)
        {
            // The dialog receives this form and the view dictionary.
            Dialogs.OptionDialog od = new Plantilla.Dialogs.OptionDialog(this,_views);
            od.ShowDialog(this);
        }

        /// <summary>
        /// 新規作成
        /// </summary>
        private void msNew_Click(object sender, EventArgs e)
        {
            // Same prompt as on closing, but a failed save or Cancel aborts the new project, while
            // No discards the changes.
            if (_title.UpdateMark == " *")
            {
                DialogResult dr = MessageBox.Show("内容が変更されています。保存しますか？",
                    "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    msSave_Click(null, null);
                    if (!string.IsNullOrEmpty(_title.UpdateMark))
                    {
                        return;
                    }
                }
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            // Clearing the path makes the next Save ask for a file name; the new project is loaded
            // from init.ilp in the startup folder.
            _filePath = "";
            loadConfig(Application.StartupPath + @"\init.ilp");
            _title.Init();
        }

        /// <summary>
        /// プロジェクトを開く
        /// </summary>
        private void msOpen_Click(object sender, EventArgs e)
        {
            // Same prompt and rules as msNew_Click.
            if (_title.UpdateMark == " *")
            {
                DialogResult dr = MessageBox.Show("内容が変更されています。保存しますか？",
                    "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    msSave_Click(null, null);
                    if (!string.IsNullOrEmpty(_title.UpdateMark))
                    {
                        return;
                    }
                }
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            ofd.Filter = "ILファイル(*.ilp)|*.ilp|すべてのファイル(*.*)|*.*";
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                // The path is stored before loading so a later Save writes back to the opened
                // file.
                _filePath = ofd.FileName;
                loadConfig(ofd.FileName);
                _title.Init();
                _title.FileName = System.IO.Path.GetFileNameWithoutExtension(_filePath);//ファイル名取得
            }
        }

        /// <summary>
        /// プロジェクトを保存
        /// </summary>
        private void msSave_Click(object sender, EventArgs e)
        {
            // Without a path this acts like Save As; cancelling returns before Init, so the update
            // mark stays as it was, which the callers' IsNullOrEmpty checks rely on.
            if (string.IsNullOrEmpty(_filePath))
            {
                sfd.Filter = "ILファイル(*.ilp)|*.ilp|すべてのファイル(*.*)|*.*";
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    _filePath = sfd.FileName;
                }
                else
                {
                    return;
                }
            }
            saveConfig(_filePath);
            _title.Init();
            _title.FileName = System.IO.Path.GetFileNameWithoutExtension(_filePath);//ファイル名取得
        }

        /// <summary>
        /// プロジェクトを名前を付けて保存
        /// </summary>
        private void msSaveAs_Click(object sender, EventArgs e)
        {
            // Always asks for a path; on OK the new path becomes the current one for later saves.
            sfd.Filter = "ILファイル(*.ilp)|*.ilp|すべてのファイル(*.*)|*.*";
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                _filePath = sfd.FileName;
                saveConfig(sfd.FileName);
                _title.Init();
                _title.FileName = System.IO.Path.GetFileNameWithoutExtension(_filePath);//ファイル名取得
            }
        }

        /// <summary>
        /// プログラム終了
        /// </summary>
        private void msExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the save prompt applies here too.
            Close();
        }

        /// <summary>
        /// ヘルプ表示
        /// </summary>
        private void msContents_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("まだありませんm(_ _)m");
        }
        #endregion

        #region その他メソッド
        /// <summary>
        /// Only BlackAndBlack sets the dock bay's active tab colour. A value outside the three
        /// cases leaves the stored colours unchanged, and SetColors applies them again.
        /// </summary>
        private void changeStyle(SDockBayStyle style)
        {
            switch (style)
            {
                case SDockBayStyle.BlackAndBlack:
                    SDockBase.SetToolStripAppearance(_showPerspective.sDockBay, ProfessionalColorTableForSDock.BlackAndBlack);
                    _showPerspective.sDockBay.TabActiveColor = Color.DarkGray;
                    ToolStripManager.Renderer = _rBlackAndBlack;
                    _crtFColM = Color.WhiteSmoke;
                    _crtFColT = Color.WhiteSmoke;
                    _crtBColMS = ProfessionalColorTableForSDock.BlackAndBlack.BackColor;
                    break;
                case SDockBayStyle.SilverAndViolet:
                    SDockBase.SetToolStripAppearance(_showPerspective.sDockBay, ProfessionalColorTableForSDock.SilverAndViolet);
                    ToolStripManager.Renderer = _rSilverAndViolet;
                    _crtFColM = Color.Black;
                    _crtFColT = Color.Black;
                    _crtBColMS = ProfessionalColorTableForSDock.SilverAndViolet.BackColor;
                    break;
                case SDockBayStyle.Default:
                    SDockBase.SetToolStripAppearance(_showPerspective.sDockBay, ProfessionalColorTableForSDock.Default);
                    ToolStripManager.Renderer = _rProffesional;
                    _crtFColM = SystemColors.ControlText;
                    _crtFColT = SystemColors.ControlText;
                    _crtBColMS = ProfessionalColorTableForSDock.Default.BackColor;
                    break;
            }

            SetColors(_crtFColM, _crtFColT, _crtBColMS);
        }

        /// <summary>
        /// 色をセットする
        /// </summary>
        private void SetColors(Color fcolM, Color fcolT, Color bcol)
        {
            // The menu and status bar share fcolM; the tool strips get fcolT through the overload
            // below.
            msMain.ForeColor = fcolM;
            ssBar.ForeColor = fcolM;
            ssBar.BackColor = bcol;
            SetColors(tsMain, fcolT);
            SetColors(tsPerspective, fcolT);
        }
        /// <summary>
        /// ツールバーに色をセットする
        /// </summary>
        private void SetColors(ToolStrip ts, Color fcol)
        {
            foreach (ToolStripItem item in ts.Items)
            {
                if ((item is ToolStripComboBox) ||
                    (item is ToolStripSeparator))
                {
                    //ToolStripComboBoxやToolStripSeparatorには、
                    //色を設定しない
                    continue;
                }
                item.ForeColor = fcol;
            }
        }
        #endregion

        #region Observer
        /// <summary>
        /// Called by views that registered this form through addChangeObserver when their content
        /// changes.
        /// </summary>
        public void change()
        {
            _title.UpdateMark = "*";
        }

        /// <summary>
        /// Called by views that registered this form through addPreservationObserver; clears the
        /// mark and forwards to every view in the preservation list.
        /// </summary>
        public void preservation()
        {
            _title.UpdateMark = "";
            preservationObservers();
        }

        public void resetChenged()
        {
            //何もしない
        }

        /// <summary>
        /// initializeView adds views only to the other two lists, not to this one.
        /// </summary>
        private List<IChangeObserver> _changeObserver = new System.Collections.Generic.List<CommonControl.Change.Interfaces.IChangeObserver>();
        public void addChangeObserver(IChangeObserver observer)
        {
            _changeObserver.Add(observer);
        }
        public void changeObservers()
        {
            foreach (IChangeObserver observer in _changeObserver)
            {
                observer.change();
            }
        }

        /// <summary>
        /// Observer views added in initializeView; preservation() forwards to them.
        /// </summary>
        private List<IChangeObserver> _preservationObserver = new System.Collections.Generic.List<CommonControl.Change.Interfaces.IChangeObserver>();
        public void addPreservationObserver(IChangeObserver observer)
        {
            _preservationObserver.Add(observer);
        }
        public void preservationObservers()
        {
            foreach (IChangeObserver observer in _preservationObserver)
            {
                observer.preservation();
            }
        }

        /// <summary>
        /// Observer views added in initializeView; _title_Change calls resetChengedObservers when
        /// the mark becomes empty.
        /// </summary>
        private List<IChangeObserver> _resetChengedObserver = new System.Collections.Generic.List<CommonControl.Change.Interfaces.IChangeObserver>();
        public void addResetChengedObserver(IChangeObserver observer)
        {
            _resetChengedObserver.Add(observer);
        }
        public void resetChengedObservers()
        {
            foreach (IChangeObserver observer in _resetChengedObserver)
            {
                observer.resetChenged();
            }
        }
        #endregion

        #region テスト
        /// <summary>
        /// フォルダ構造でプロジェクトを保存
        /// </summary>
        private void プロジェクト形式で保存テストToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same path handling as msSave_Click.
            if (string.IsNullOrEmpty(_filePath))
            {
                sfd.Filter = "ILファイル(*.ilp)|*.ilp|すべてのファイル(*.*)|*.*";
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    _filePath = sfd.FileName;
                }
                else
                {
                    return;
                }
            }
            // Drops the last four characters, the .ilp extension in the usual case: proj.ilp
            // becomes the folder proj with a template subfolder inside. CreateDirectory does
            // nothing for a folder that already exists.
            string baseDir = _filePath.Substring(0, _filePath.Length - 4);
            System.IO.Directory.CreateDirectory(baseDir);
            string templateDir = System.IO.Path.Combine(baseDir, "template");
            System.IO.Directory.CreateDirectory(templateDir);
            _title.Init();
            _title.FileName = System.IO.Path.GetFileNameWithoutExtension(_filePath);//ファイル名取得
        }
        #endregion
    }
}
