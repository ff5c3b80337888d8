/*
 * Builds and loads the main window of a docking-pane editor for text, picture, web and media
 * pages. The constructor creates the content lists and panes. OnLoad wires icons, menus and
 * dock-bay events, prepares the first text page and the event-log menu, then either restores a
 * saved layout or removes the log and property pages. CreateImageList assembles an icon list by
 * index, overlaying smaller icons on larger ones through MergeImage. Dock-bay handlers log only
 * while BlockLogging is off. The tab-closing handler keeps tool pages alive, unregisters content
 * pages, and asks before discarding edited text; throughout, pages are told apart by prefixes of
 * their Keyword, which SetFileInfo builds from a type prefix plus the file path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;

using Norterex.Controls;


namespace SDockMMB
{
    /// <summary>
    /// SDockMMBのメインフォームです
    /// </summary>
    public partial class SDockMMBMainForm : Form, IMessageFilter {
        #region 添付ファイル

        private readonly Object _syncFav = new object();

        /// <summary>
        /// ファイル名に使える文字を制限する為に使われる
        /// </summary>
        List<char> sDisAllowFileNameChar = new List<char>(new char[] {
            '"', '*', '/', ':', '<', '>', '?', '\\', '|' }
        );

        #endregion

        #region 初期化

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public SDockMMBMainForm() {

            //一時停止
            _suspendSecBtnState = true;

            // The splash status text is updated at each stage of construction and loading, so the
            // last message shown tells which stage startup last reached.
            SplashWindow.StatusText = "Initializing...";

            //起動位置の設定
            StartPosition = FormStartPosition.CenterScreen;


            //コンテンツ追加
            InitializeContent();

            //SDockペイン追加
            InitializePanes();

            //プレイリスト関係初期化
            InitializePlayList();

            //キー関係
            InitializeKey();

            //コントロールのサイズをデフォルトのサイズに戻す
            Size = DefaultSize;

            //コンポーネントの初期化
            InitializeComponent();

            //gridviewのようにstockの検索ボタンに仕込む文字を追加
            InitializeSrchBtns();

            //ツールバーにページツールを追加
            InitializeToolStripInPage();

            //たまに例外が起きるので
            BlockLogging = true;

            //起動はしている状態の処理
            //toolstrippanelけっこー重いので
            _tsPanel = new ToolStripPanel();

            // BlockLogging is true by now, so the dock-bay handlers wired in OnLoad write nothing
            // until something sets it to false, such as the stop-logging menu item.
            SplashWindow.StatusText = "Initialized...";

            //フォーム活性化イベント
            Activated += MainForm_Activated;
        }

        /// <summary>
        /// SDockMMBの初期化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e) {


            //Textboxをリストに追加
            _contentText.Add(_pageTextFirst);

            //アップデート開始
            sDockBay.BeginUpdate();

            //toolstripの更新停止
            mToolStripTool.SuspendLayout();

            // Both tool strips stay suspended while their icons are assigned and are resumed with
            // ResumeLayout(false), which ends the suspension without forcing an immediate layout
            // pass; the bay's BeginUpdate is matched by EndUpdate further down.
            mToolStripWeb.SuspendLayout();


            #region アイコン設定

            //アイコンの設定をしています
            _pageTextFirst.Image = _imageList[0];
            // These indices match positions in the list CreateImageList builds: 0 text, 1 picture,
            // 2 web, 3 media, 4 terminal, 5 floppy, 6 favorites, 7 media library, 8 back, 9
            // forward, 10 block, 11 refresh, 12 internet, 13 open folder, 15 save, 16 help, 17
            // configurator with internet, 20 search over internet, 21 search over text, 22
            // printer; inserting an image there shifts every index used here.
            _pageEventLog.Image = _imageList[5];
            _pageEventLog.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            mTSMenuSVEventLog.Image = _imageList[5];
            _pageProperties.Image = _imageList[4];
            _pageProperties.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            mTSMenuSVProperty.Image = _imageList[4];
            mTSMenuSCText.Image = _imageList[0];
            mTSMenuSCPic.Image = _imageList[1];
            mTSMenuSCMedia.Image = _imageList[3];
            mTSMenuSCWeb.Image = _imageList[2];
            mTSMenuSVFavorites.Image = _imageList[6];
            mTSMenuSVPlayList.Image = _imageList[7];
            mTSBtnSrchPage.Image = _imageList[21];
            mTSBtnFavorites.Image = _imageList[6];
            mTSDrDBtnWebRes.Image = _imageList[2];
            mTSBtnBack.Image = _imageList[8];
            mTSBtnForward.Image = _imageList[9];
            mTSBtnStop.Image = _imageList[10];
            mTSBtnRefresh.Image = _imageList[11];
            mTSBtnHome.Image = _imageList[12];
            mTSBtnSrch.Image = _imageList[20];
            mTSMenuSFOpenBinary.Image = _imageList[13];
            mTSMenuSFSaveBinary.Image = _imageList[15];
            mTSBtnOpenBinary.Image = _imageList[13];
            mTSBtnSaveBinary.Image = _imageList[15];
            mTSBtnText.Image = _imageList[0];
            mTSBtnPicture.Image = _imageList[1];
            mTSBtnMedia.Image = _imageList[3];
            mTSMenuSHTips.Image = _imageList[16];
            mTSBtnIEProperty.Image = _imageList[17];
            AllowActiveX = true;
            AllowScript = true;
            mTSBtnPrint.Image = _imageList[22];

            //HoverSizeテキストに初期値を入れます
            mTSMenuSSSMHoverTime.SelectedIndex = 2;

            mTSMenuSSSMHoverSize.SelectedIndex = 2;

            //イベントを受け取る
            SetIMessageFilter(true);

            this.mTSMenuSVProperty.ToolTipText = "このアプリケーションのインターフェースの詳細画面を設定できるページを表示します。";

            this.mTSMenuSVEventLog.ToolTipText = "このアプリケーションの動作を記録するページを開きます。※開発者向けです";

            #endregion

            //Toolstripの更新を再開
            mToolStripTool.ResumeLayout(false);
            mToolStripWeb.ResumeLayout(false);

            SplashWindow.StatusText = "Completed to link images...";

            #region イベント登録

            //メニューが開くイベント
            foreach (ToolStripMenuItem tmi in mMenuStrip.Items) {

                //開くイベント
                tmi.DropDownOpening += this.MenuStrip_DropDownOpened;

                //閉じるイベント
                tmi.DropDownClosed += this.MenuStrip_DropDownClosed;
            }

            // The loop above casts every top-level item to ToolStripMenuItem, so any other item
            // type in mMenuStrip.Items would throw InvalidCastException during load. The three
            // stretch options then all start checked through one chained assignment.
            mTSMenuTSMenuStretch.Checked = mTSMenuTSWebStretch.Checked = mTSMenuTSToolStretch.Checked = true;

            //ペイン追加
            this.sDockBay.AfterCreatePaneAll += this.EventSDockBay_AfterCreatePane;

            //ドッキング
            this.sDockBay.AfterDockedPaneAll += this.EventSDockBay_AfterDockedPane;

            //結合
            this.sDockBay.AfterMergedPaneAll += this.EventSDockBay_AfterMergedPane;

            //閉じる操作の時
            this.sDockBay.BeforeClosePaneAll += this.EventSDockBay_BeforeClosePane;

            //タブページを閉じる時
            this.sDockBay.BeforeCloseTabPageAll += this.EventSDockBay_BeforeCloseTabPage;

            //ページを閉じた後
            this.sDockBay.AfterCloseTabPageAll += this.sDockBay_AfterCloseTabPageAll;

            //ページを切り替えた時
            this.sDockBay.ChangedSelectedIndexAll += this.EventSDockBay_ChangedSelectedIndex;

            //キー操作を受け取る
            this.sDockBay.SDockProcessCmdKey += this.sDockBay_SDockProcessCmdKey;

            // 値true にした場合は AutoShow にマウスオーバーした
            //瞬間SDockTAbpageのAfterAutoShowed が起動する
            //false はヘッダを押した瞬間にSDockTAbpage のAfterAutoShowed が発生する
            //grid view のようにStockをマウスを滑らしただけで
            //起動するようにしたいので自身は
            //true を選択しました

            //あわせてHoverSizeの値も調整しました

            this.sDockBay.AlwaysHoverAutoShow = true;

            #endregion

            SplashWindow.StatusText = "Completed to link event...";

            // The form's layout stays suspended while the tab title width, appearance, property
            // grid, first text page and event-log menu are set up, and is resumed once they are
            // done.
            this.SuspendLayout();

            //残念ながらこっちじゃないと上手く機能しない
            //ペインのマウスオーバしたタブのタイトルの表示幅
            this.sDockBay.TabTitleMaxWidth = 80;

            //外観を変更する
            this.InitializeAppearance();

            // KeyPreview lets the form see key events before the focused control does.
            KeyPreview = true;

            //プロパティグリッドを登録
            _ProperyGrid.SelectedObject = sDockBay;

            //値を更新した時呼び出されるイベントを登録
            _ProperyGrid.UpdatedGridItems += this._ProperyGrid_UpdatedGridItems;

            //メニューのvisibleをオンに
            mTSMenuSVProperty.Checked = true;

            mTSMenuSVEventLog.Checked = true;

            mTSMenuSVToolStrip.Checked = true;

            #region 初期ページの設定

            //制御文字を含めないcontrolにしても
            //一度文字を表示させる前に
            //CreateControl しないと
            //windowsの bellのような音がなる。

            //元々、白紙のテキストボックスでなっていたが、
            //先述の問題を解決してみて気づいた

            _rTextFirst.Text = "";

            //漢字コードを前提としているので、
            //はやく書いた場合はleft＆new line は 半角になる
            //従って、漢字コードで 文字数をカウントするには やや問題がある
            _rTextFirst.Font = new Font("MS Gothic", 9);

            //最初のrichtextboxにdrag and drop のイベントを追加
            _rTextFirst.AllowDrop = true;

            // Drops are only accepted once AllowDrop is set; rt_DragEnter and rt_DragDrop then
            // handle drags onto the first text box.
            _rTextFirst.DragEnter += this.rt_DragEnter;

            _rTextFirst.DragDrop += this.rt_DragDrop;

            _rTextFirst.WordWrap = false;

            // This handler also runs when EventSDockBay_ChangedSelectedIndex focuses the first
            // child of a newly selected text page.
            _rTextFirst.GotFocus += new EventHandler(Content_GotFocus);

            // The close handler treats a non-null Tag on a text box as unsaved edits, so whatever
            // rt_TextChanged does with Tag decides whether closing this page prompts for saving.
            _rTextFirst.TextChanged += new EventHandler(rt_TextChanged);

            this.SetContextMenuStrip(_rTextFirst);

            //Event Log Menu Settings
            LinkContextMenuStripForText(_pageTextFirst);

            // The event log gets its own context menu with two items: one clears the log text, the
            // other toggles BlockLogging and shows its state as a check mark.
            ContextMenuStrip cms = new ContextMenuStrip();

            var tmi1 = new ToolStripMenuItem("ログのクリア");

            tmiEventLogStop = new ToolStripMenuItem("ログを記録しない");

            // The constructor set BlockLogging to true, so unless it changed since, the stop item
            // starts checked; from now on the BlockLogging setter keeps the check in step.
            tmiEventLogStop.Checked = _blockLogging;

            tmi1.Click += this.tmiEventLog_Click;

            tmiEventLogStop.Click += tmiEventLogStop_Click;

            cms.Items.Add(tmi1);

            cms.Items.Add(tmiEventLogStop);

            _pageEventLog.ContextMenuStrip = cms;

            #endregion

            SplashWindow.StatusText = "Completed to set appearance...";

            this.ResumeLayout();

            //アップデート終了
            sDockBay.EndUpdate();

            // Registering the form as a message filter lets its PreFilterMessage see messages for
            // the whole application from here on.
            Application.AddMessageFilter(this);

            //SDockの設定の逆シリアル化
            var s = this.GetAutoDeserializeLocation();

            // A saved layout file decides the startup path: with one, the layout is restored and
            // the auto-restore button is checked; without one, the event-log and property pages
            // are removed, so a first start shows only the other pages.
            if (File.Exists(s)) {

                SplashWindow.StatusText = "Found AutoDeserializeFile...";

                // DeserilizeWindow returns an error text; null or empty counts as success, and
                // anything else is shown only after base.OnLoad has run.
                var err = DeserilizeWindow(s, false);

                mTSBtnAutoDeserialize.Checked = true;

                // Enum.GetName gives the name of the key stored in _setKey.Address, or null when
                // the value is not a single named Keys member, in which case the added line starts
                // with the space.
                mTSDrDBtnAdd.ToolTipText += Environment.NewLine + Enum.GetName(typeof(Keys), _setKey.Address) + " でドロップダウンを開きます";

                // base.OnLoad raises the Load event, so Load subscribers run after the layout
                // restore and before any restore error is shown.
                base.OnLoad(e);

                if (err != null && err.Length > 0) {

                    // If restoring fails, the error is shown and OnLoad returns early.
                    MessageBox.Show("設定の復元に失敗しました" + err);

                    return;
                }

            } else {

                //初期ページを除く
                RemovePage(_pageEventLog);

                RemovePage(_pageProperties);

                //auto deserializeのページがされていない場合
                mTSDrDBtnAdd.ToolTipText += Environment.NewLine + Enum.GetName(typeof(Keys), _setKey.Address) + " でドロップダウンを開きます";

                // Both branches add the same tooltip line and call base.OnLoad once; only this
                // branch reports the final splash status.
                base.OnLoad(e);

                SplashWindow.StatusText = "Completed to load...";
            }
        }


        /// <summary>
        /// Lazily creates one blank 32 by 32 bitmap on first access and returns the same cached
        /// instance afterwards, so all callers share a single bitmap.
        /// </summary>
        private static Image EmptyImage {

            get {

                if (sEmptyImage == null) {

                    Bitmap b = new Bitmap(32, 32);

                    sEmptyImage = b;
                }

                return sEmptyImage;
            }
        }

        /// <summary>
        /// メニューとかのイメージリスト
        /// </summary>
        /// <returns>16*16サイズの画像イメージリスト、使う人は自分でインスタンス化する
        /// </returns>
        static List<Image> CreateImageList() {

            // Builds 23 images in a fixed order that callers address by position: plain icons
            // converted to bitmaps, and composites where a second icon is drawn smaller over a
            // first through MergeImage. Each call creates new bitmaps.
            List<Image>  li = new List<Image>();

            Icon it = Properties.Resources.Text_orange;

            li.Add(it.ToBitmap());

            // Entries 1 to 3 overlay another icon on the orange text icon; a smaller Point offset
            // gives a larger overlay, so the media icon at (3,3) covers more than the two at
            // (4,4).
            li.Add(MergeImage(it, Properties.Resources.Desktop_Windows, new Point(4,4)));

            li.Add(MergeImage(it, Properties.Resources.Internet_Explorer, new Point(4, 4)));

            li.Add(MergeImage(it, Properties.Resources.MediaPlayer, new Point(3, 3)));

            li.Add(Properties.Resources.term_wgray.ToBitmap());

            li.Add(Properties.Resources.FloppyDrive.ToBitmap());

            li.Add(Properties.Resources.StandardOrange_Favorites.ToBitmap());

            li.Add(Properties.Resources.standardOrange_MyWindowsMedia.ToBitmap());

            li.Add(Properties.Resources.Back.ToBitmap());

            li.Add(Properties.Resources.Forward.ToBitmap());

            li.Add(Properties.Resources.Block.ToBitmap());

            li.Add(Properties.Resources.Refresh.ToBitmap());

            li.Add(Properties.Resources.Internet.ToBitmap());

            li.Add(Properties.Resources.standardOrange_Folder_Opened.ToBitmap());

            li.Add(Properties.Resources.standardOrange_Folder_Closed.ToBitmap());

            li.Add(Properties.Resources.Save.ToBitmap());

            li.Add(Properties.Resources.Help.ToBitmap());

            li.Add(MergeImage(Properties.Resources.Configurator, Properties.Resources.Internet, new Point(6, 6)));

            li.Add(Properties.Resources.Check.ToBitmap());

            li.Add(Properties.Resources.Error.ToBitmap());

            // These two composites use explicit rectangles: the search icon fills the whole 32 by
            // 32 square and the second icon sits in the lower-right 20 by 20 corner, from (12,12)
            // through (31,31).
            li.Add(MergeImage(Properties.Resources.Search, Properties.Resources.Internet, new Rectangle(0, 0, 32, 32), new Rectangle(12, 12, 20, 20)));

            li.Add(MergeImage(Properties.Resources.Search, Properties.Resources.Text_orange, new Rectangle(0, 0, 32, 32), new Rectangle(12, 12, 20, 20)));


            li.Add(Properties.Resources.Printer.ToBitmap());


            return li;
        }

        /// <summary>
        /// Two-argument form that uses an inset of (4,4) for the overlay.
        /// </summary>
        private static Bitmap MergeImage(Icon i1, Icon i2) {

            return MergeImage(i1, i2, new Point(4, 4));
        }


        /// <summary>
        /// Draws i1 over the full area of a cleared, transparent 32 by 32 bitmap, then draws i2
        /// inset by twice the point's values on the top and left.
        /// </summary>
        private static Bitmap MergeImage(Icon i1, Icon i2, Point p) {

            Bitmap b = new Bitmap(32, 32);

            using (Graphics g = Graphics.FromImage(b)) {

                g.Clear(Color.Transparent);

                g.DrawIcon(i1, new Rectangle(0, 0, 32, 32));

                // For p = (4,4) the overlay goes to (8,8) with size 23 by 23, ending at pixel 30;
                // (3,3) gives (6,6) sized 25 by 25, and (6,6) gives (12,12) sized 19 by 19.
                g.DrawIcon(i2, new Rectangle(p.X * 2, p.Y * 2, 31 - (2 * p.X), 31 - (2 * p.Y)));
            }

            return b;
        }

        /// <summary>
        /// Same as the Point overload but with caller-given rectangles for both icons, drawn in
        /// order so i2 lands on top of i1.
        /// </summary>
        private static Bitmap MergeImage(Icon i1, Icon i2, Rectangle rect1, Rectangle rect2) {

            Bitmap b = new Bitmap(32, 32);

            using (Graphics g = Graphics.FromImage(b)) {

                g.Clear(Color.Transparent);

                g.DrawIcon(i1, rect1);

                g.DrawIcon(i2, rect2);
            }

            return b;
        }


        /// <summary>
        /// マウス操作などを伴っていないのにグリッドの値が更新されたことを通知します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _ProperyGrid_UpdatedGridAppearance(object sender, EventArgs e) {

            //Initを経由しなければならない機能に対応しない為、これだけにする
            this.ApplyAppearance();
        }

        /// <summary>
        /// 指定した名前の画像を得ます
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Image GetImage(ImageName name) {

            // The enum value is used directly as a position in _imageList, so ImageName members
            // must stay in the same order as the images there; a value outside the list throws.
            return _imageList[(int)name];
        }

        /// <summary>
        /// Scales src into a new 16 by 16 bitmap in 24-bit RGB, a format with no alpha channel. The
        /// MakeTransparent call afterwards alters src itself, not the returned bitmap, which has
        /// already been drawn.
        /// </summary>
        private static Bitmap GetImage(Bitmap src) {

            Bitmap b = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(b)) {

                g.DrawImage(src, 0, 0, 16, 16);

                src.MakeTransparent(Color.Black);

            }

            return b;
        }


        #endregion

        #region ログ編集系

        /// <summary>
        /// ログが記録されない状態の時はtrue
        /// </summary>
        bool BlockLogging {
            get {

                return _blockLogging;
            }
            //ログを記録するか、しないか、値を指定する
            set {

                _blockLogging = value;

                // The constructor sets BlockLogging before OnLoad creates this menu item, which
                // then takes the value.
                if (tmiEventLogStop != null) {

                    tmiEventLogStop.Checked = value;
                }

            }
        }

        /// <summary>
        /// ログを記録しないアイテム
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmiEventLogStop_Click(object sender, EventArgs e) {

            // The toggle runs only when sender is a menu item. Both keywords start with EventLog,
            // so the close handler's StartsWith("EventLog") branch keeps matching the page whether
            // or not logging is stopped.
            var tsmi = sender as ToolStripMenuItem;

            if (tsmi != null) {

                BlockLogging = !BlockLogging;

                if (_blockLogging) {

                    _pageEventLog.Keyword = "EventLogN";

                } else {

                    _pageEventLog.Keyword = "EventLog";
                }
            }
        }



        /// <summary>
        /// Event logを全て消すアイテム　記録停止とは関係ない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmiEventLog_Click(object sender, EventArgs e) {

            // Clears only the log text; BlockLogging is left as it is.
            if (_rTextEventLog != null) {

                _rTextEventLog.Text = "";
            }
        }

        /// <summary>
        /// 選択しているタブが変更された時に呼び出されます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventSDockBay_ChangedSelectedIndex(object sender, EventArgs e) {

            #region eventlog

            // A logging failure is shown in a message box instead of being thrown, and the handler
            // goes on to the focus step.
            if (!_blockLogging) {

                try {

                    //nullの場合、切り捨てられる
                    var pane = sender as SDockPane;


                    var tab = pane.SelectedTab;

                    string lg = "ChangedSelectedIndex: " + pane.Name + " : " + (tab == null ? "none" : tab.Text);

                    AppendToLog(lg);

                } catch (Exception ex) {

                    MessageBox.Show(ex.Message + ex.StackTrace);

                }
            }

            #endregion

            Control ctrl;

            // Both the log step and this step expect sender to be an SDockPane, and this step
            // reads pn.SelectedTab with no null check. Focus moves to the first child of the newly
            // selected content page so keyboard input goes there at once; the event-log, favorites
            // and property pages are skipped.
            var pn = sender as SDockPane;

            if (pn.SelectedTab != null) {

                var sp = pn.SelectedTab;

                if (!sp.Equals(_pageEventLog) && !sp.Equals(_pageFavorites) && !sp.Equals(_pageProperties)) {

                    ctrl = sp.FirstChild;

                    ctrl.Focus();
                }
            }
        }


        /// <summary>
        /// タブのクローズに関する処理を記述しています
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventSDockBay_BeforeCloseTabPage(object sender, BeforeCloseTabPageEventArgs e) {

            #region eventlog

            // Here logging can cancel the whole close: if writing the list of closing tab names
            // throws, e.Cancel is set and none of the per-page handling below runs.
            if (!_blockLogging) {

                try {

                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("BeforeCloseTabPage:");

                    foreach (var sp in e.Tab) {

                        sb.Append("\t").AppendLine(sp.Text);
                    }

                    AppendToLog(sb.ToString());

                } catch (Exception ex) {

                    MessageBox.Show(ex.Message + ex.StackTrace);

                    //Cancelしないとかなりのエラーが出る。
                    e.Cancel = true;

                    return;
                }
            }

            #endregion

            // sloc and li are filled together, so sloc[k] is always the text page e.Tab[li[k]];
            // each entry is a text page whose box has a non-null Tag. Closing tabs [Web, edited
            // Text, edited Text] gives li = [1, 2].
            List<SDockTabPage> sloc = new List<SDockTabPage>();

            List<int> li = new List<int>();

            // e.DisposePages and e.CancelPages are indexed like e.Tab; setting DisposePages[i] to
            // false keeps that page object for reuse after it leaves the bay.
            for (int i = 0; i < e.Tab.Length; i++) {

                var stp = e.Tab[i];

                // Pages are sorted by keyword prefix. The event-log page is kept, its menu check
                // is cleared, and its pane size is stored in _lastSizeEventLog.
                if (stp.Keyword.StartsWith("EventLog")) {

                    e.DisposePages[i] = false;

                    this.mTSMenuSVEventLog.Checked = false;

                    _lastSizeEventLog = stp.Pane.Size;

                } else if (stp.Keyword.StartsWith("ToolStrip")) {

                //ページ追加ツールバーが隠れてしまった場合、支障をきたすので正規の値に戻す
                    e.DisposePages[i] = false;

                    this.SetKeywordForToolStrip();

                    this.BeforeToolStripInPageClose();

                } else if (stp.Keyword.Equals("Property")) {

                    // The property page matches only the exact keyword and is not marked to be
                    // kept: its field is set to null and its menu item unchecked.
                    _pageProperties = null;

                    this.mTSMenuSVProperty.Checked = false;

                } else if (stp.Keyword.Equals("Favorites")) {

                //お気に入りページなど、削除したら後で使い物にならない機能とかについては保存しておく
                    e.DisposePages[i] = false;

                    _lastSizeFavorites = stp.Pane.Size;

                } else if (stp.Keyword.StartsWith("Text")) {

                    // For a text page, FirstChild is cast to RichTextBox and used with no null
                    // check, so every text page must hold one. _contentLastFocused is cleared so
                    // it does not point at a closing box.
                    RichTextBox rt = stp.FirstChild as RichTextBox;

                    if (rt.Equals(_contentLastFocused)) {

                        _contentLastFocused = null;
                    }

                    //編集して保存してない場合は保存
                    if (rt.Tag != null) {

                        //後でSaveFileDialolgを表示する為に検出しておく
                        sloc.Add(stp);

                        li.Add(i);

                    } else {

                    //上書き保存などした場合はきちんとごみ処理
                        if (stp.Equals(_pageTextFirst)) {

                            _pageTextFirst = null;
                        }

                        if (_contentText.Contains(stp)) {

                            this._contentText.Remove(stp);
                        }

                        // A saved text page is unregistered right away; the same three clean-up
                        // steps run for unsaved pages further down, but only once the user has
                        // answered the save prompt.
                        stp.IsDisposableContextMenuStrip = true;
                    }

                } else if (stp.Keyword.StartsWith("Picture")) {

                    // Picture, Web and Media pages are unregistered from their own list and their
                    // context menu is marked disposable; DisposePages is left as it came.
                    if (stp.FirstChild.Equals(_contentLastFocused)) {

                        _contentLastFocused = null;
                    }

                    if (this._contentPicture.Contains(stp)) {

                        this._contentPicture.Remove(stp);
                    }

                    stp.IsDisposableContextMenuStrip = true;

                } else if (stp.Keyword.StartsWith("Web")) {

                    if (stp.FirstChild.Equals(_contentLastFocused)) {

                        _contentLastFocused = null;
                    }

                    if (this._contentWeb.Contains(stp)) {

                        this._contentWeb.Remove(stp);
                    }

                    // A closing web page is also removed from the web resource menu and unlinked
                    // through UnlinkWebInner. The favorites selector is detached only when its
                    // Browser is this page's browser, so it does not keep pointing at the closing
                    // browser.
                    RemoveWebResItem(stp);

                    stp.IsDisposableContextMenuStrip = true;

                    var ewb = stp.FirstChild as ExtendedWebBrowser;

                    UnlinkWebInner(ewb);

                    if (_pageFavorites != null) {

                        var fs = _pageFavorites.FirstChild as FavoritesSelector;

                        if (ewb.Equals(fs.Browser)) {

                            fs.Browser = null;
                        }
                    }

                    // The shared status label is blanked only when this browser has non-empty
                    // status text.
                    if (!string.IsNullOrEmpty(ewb.StatusText)) {

                        this.mTSStatusLabel.Text = "";
                    }

                } else if (stp.Keyword.StartsWith("Media")) {

                    // ResetLink receives the page's MediaLoader before the page is unregistered.
                    ResetLink(stp.FirstChild as MediaLoader);

                    if (stp.FirstChild.Equals(this._contentLastFocused)) {

                        this._contentLastFocused = null;
                    }

                    if (this._contentMedia.Contains(stp)) {

                        this._contentMedia.Remove(stp);
                    }

                    stp.IsDisposableContextMenuStrip = true;


                } else if (stp.Keyword.StartsWith("PlayList")) {

                    if (stp.FirstChild.Equals(_contentLastFocused)) {

                        _contentLastFocused = null;
                    }

                    // Play-list pages are kept, and their Tag holds the menu item that shows them,
                    // which is unchecked here; a Tag of any other type makes tsmi null, and the
                    // next line throws.
                    e.DisposePages[i] = false;

                    var tsmi = stp.Tag as ToolStripMenuItem;

                    tsmi.Checked = false;
                }
            }

            // With one unsaved text page, BeforeTextLoad handles the prompt; a false result
            // cancels only that page and ends the handler, while the other pages in the same close
            // go ahead.
            if (sloc.Count == 1) {

                if (!BeforeTextLoad(sloc[0].FirstChild as RichTextBox)) {

                    e.CancelPages[li[0]] = true;

                    return;
                }

                var stp = e.Tab[li[0]];

                if (stp.Equals(_pageTextFirst)) {

                    _pageTextFirst = null;
                }

                if (this._contentText.Contains(stp)) {

                    this._contentText.Remove(stp);
                }

                stp.IsDisposableContextMenuStrip = true;

            } else if (sloc.Count > 0) {

                // With several unsaved pages, one ConfirmFileDiaolg lists them all, each row
                // checked by default. A row holds full path, name and extension, or a placeholder
                // path, the tab text and .txt when GetFileInfo returns null for a page never saved
                // to a file.
                var dlg = new ConfirmFileDiaolg();

                try {

                    var lsvi = new ListViewItem[sloc.Count];

                    var fis = new FileInfo[sloc.Count];

                    for (int i = 0; i < sloc.Count; i++) {

                        var stp = sloc[i];

                        // fis keeps the GetFileInfo answers in row order, so the save step can
                        // tell rows backed by a file from new ones.
                        var fi = this.GetFileInfo(stp, "Text");

                        fis[i] = fi;

                        var ss = new string[3];

                        if (fi != null) {

                            ss[2] = fi.Extension;

                            ss[1] = fi.Name;

                            ss[0] = fi.FullName;

                        } else {

                            ss[2] = ".txt";

                            ss[1] = stp.Text;

                            ss[0] = "未保存アイテム";

                        }

                        lsvi[i] = new ListViewItem(ss);

                        lsvi[i].Tag = stp;

                        lsvi[i].Checked = true;
                    }

                    dlg.Items.AddRange(lsvi);

                    //SaveFiledialogはShowで開くと保存しないでも動作が続くので
                    //dpになっている。
                    if (dlg.ShowDialog(this) == DialogResult.OK) {

                        // On OK, checked rows are saved: rows without a file through
                        // SaveTextWithSaveFileDialog, rows with a file straight to its path. Every
                        // row, checked or not, is then unregistered, so unchecked pages close
                        // without saving.
                        for (int i = 0; i < lsvi.Length; i++) {

                            //新しくこしらえたアイテム
                            if (lsvi[i].Checked && fis[i] == null) {

                                var rt = sloc[i].FirstChild as RichTextBox;

                                //上書き保存ではないなら、直接SaveFileDialogインスタンスを操作
                                this.SaveTextWithSaveFileDialog(rt);

                            } else if (lsvi[i].Checked) {
                            //アプリケーション起動中に開いたアイテム

                                var fi = fis[i];

                                var rt = sloc[i].FirstChild as RichTextBox;

                                string filaname = fi.FullName;

                                // ToLower makes the extension check case-insensitive: a file named
                                // NOTE.RTF is written as rich text, any other extension as plain
                                // text.
                                if (fi.Extension.ToLower().Equals(".rtf")) {

                                    rt.SaveFile(filaname, RichTextBoxStreamType.RichText);

                                } else {

                                    rt.SaveFile(filaname, RichTextBoxStreamType.PlainText);
                                }
                            }

                            // li[i] maps the dialog row back to its position in e.Tab, since the
                            // rows hold only the unsaved text pages.
                            var stp = e.Tab[li[i]];

                            if (stp.Equals(_pageTextFirst)) {

                                _pageTextFirst = null;
                            }

                            if (this._contentText.Contains(stp)) {

                                this._contentText.Remove(stp);
                            }

                            stp.IsDisposableContextMenuStrip = true;

                        }

                    } else {

                        // Any answer other than OK cancels every unsaved text page in this close;
                        // the other pages in e.Tab still close.
                        for (int i = 0; i < li.Count; i++) {

                            e.CancelPages[li[i]] = true;
                        }
                    }

                } finally {

                    // dlg is assigned before the try, so it is disposed here whatever the dialog
                    // result, and also when saving throws.
                    if (dlg != null) {

                        dlg.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// get rid of webbrowser memory leak!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sDockBay_AfterCloseTabPageAll(object sender, AfterCloseTabPageEventArgs e) {

            #region 色々初期化してみる

            // wc, pc and mc count closed Web, Picture and Media pages by keyword prefix. Trimming
            // is considered with two or more web pages or any picture or media page; closing one
            // web tab alone gives wc = 1 and skips it.
            int wc = 0, mc = 0, pc = 0;

            for (int i = 0; i < e.TabKeywords.Length; i++) {

                if (e.TabKeywords[i].StartsWith("Picture")) {

                    pc++;

                } else if (e.TabKeywords[i].StartsWith("Web")) {

                    wc++;

                } else if (e.TabKeywords[i].StartsWith("Media")) {

                    mc++;
                }
            }

            if (wc > 1 || pc > 0 || mc > 0) {

                Process p = Process.GetCurrentProcess();

                long i = p.WorkingSet64;

                // The working set is trimmed only when it exceeds 1,280,000 bytes. Passing -1 for
                // both sizes asks Windows to remove as many pages as it can from the process
                // working set.
                if (i > (1280000)) {

                    SetProcessWorkingSetSize(p.Handle, -1, -1);

                }
            }

            #endregion

        }


        /// <summary>
        /// ペインを閉じる時に呼出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EventSDockBay_BeforeClosePane(object sender, CancelAndDisposeEventArgs e) {

            #region eventlog

            if (!_blockLogging) {

                try {

                    // This handler only logs. It cancels the pane close only when logging is on
                    // and writing the line throws, as when sender is not an SDockPane and
                    // pane.Name is read from null.
                    var pane = sender as SDockPane;

                    string lg = "BeforeClosePane: " + pane.Name;

                    AppendToLog(lg);

                } catch (Exception ex) {

                    MessageBox.Show(ex.Message + ex.StackTrace);

                    //Cancelしないとかなりのエラーが出る。
                    e.Cancel = true;
                }

            }

            #endregion

        }

        /// <summary>
        /// ペインの結合があった後、呼出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EventSDockBay_AfterMergedPane(object sender, ChangedPaneCompositionEventArgs e) {

            #region eventlog

            if (!_blockLogging) {

                try {

                    // The merge, dock and create handlers each write the same one-line record of
                    // the root and target pane names.
                    StringBuilder sb = new StringBuilder("AfterMergedPane:");

                    sb.Append(" root: ").Append(e.Root.Name).Append(" target: ").AppendLine(e.Target.Name);

                    this.AppendToLog(sb.ToString());

                } catch (Exception ex) {

                    MessageBox.Show(ex.Message + ex.StackTrace);
                }
            }

            #endregion

        }

        /// <summary>
        /// ペインをドッキングした後に呼出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EventSDockBay_AfterDockedPane(object sender, ChangedPaneCompositionEventArgs e) {

            #region eventlog

            if (!_blockLogging) {

                // Unlike the merge and create handlers, this one has no try block, so an exception
                // while building or appending the line propagates to whoever raised the event.
                StringBuilder sb = new StringBuilder("AfterDockedPane:");

                sb.Append(" root: ").Append(e.Root.Name).Append(" target: ").AppendLine(e.Target.Name);

                AppendToLog(sb.ToString());
            }

            #endregion

        }

        /// <summary>
        /// タブページのペインを新規作成した端に呼出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventSDockBay_AfterCreatePane(object sender, ChangedPaneCompositionEventArgs e) {

            #region eventlog

            if (!_blockLogging) {

                try {

                    StringBuilder sb = new StringBuilder("AfterCreatePane:");

                    sb.Append(" root: ").Append(e.Root.Name).Append(" target: ").AppendLine(e.Target.Name);

                    this.AppendToLog(sb.ToString());

                } catch (Exception ex) {

                    MessageBox.Show(ex.Message + ex.StackTrace);
                }
            }

            #endregion

        }
        #endregion

        /// <summary>
        /// _demandedPageで共通の要素、Pageが送ってきたファイルを開くのに使われます
        /// </summary>
        void InitializeContent() {

            // Runs first in the constructor, so the per-type page lists and index lists exist
            // before panes, play lists or OnLoad use them; OnLoad adds the first text page to
            // _contentText.
            _contentText = new List<SDockTabPage>();

            _contentPicture = new List<SDockTabPage>();

            _contentWeb = new List<SDockTabPage>();

            _contentMedia = new List<SDockTabPage>();

            _webInnerObjTable = new List<ExtendedWebBrowser>();

            _indexText = new List<int>();

            _indexPicture = new List<int>();

            _indexWeb = new List<int>();

            _indexMedia = new List<int>();
        }

        /// <summary>
        /// Empties the four page lists only; the index lists and _webInnerObjTable keep their
        /// contents, and the pages themselves are not disposed here.
        /// </summary>
        void DisposeContent() {

            _contentText.Clear();
            _contentPicture.Clear();
            _contentWeb.Clear();
            _contentMedia.Clear();

        }

        /// <summary>
        /// ページにファイル情報を登録します。
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="fi"></param>
        /// <param name="keyMdf"></param>
        void SetFileInfo(SDockTabPage tp, FileInfo fi, string keyMdf) {

            // A null FileInfo leaves the page unchanged.
            if (fi == null) {

                return;
            }

            // The tab shows the file name without its extension: for memo.txt, Name has 8
            // characters and Extension 4, giving memo. A name that is all extension, such as
            // .profile, gives an empty tab text.
            tp.Text = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);

            tp.ToolTipText = fi.FullName;

            // The keyword is the type prefix followed by the full path, so prefix checks such as
            // StartsWith("Text") in the close handlers still recognise the page type.
            tp.Keyword = keyMdf + fi.FullName;

        }



    }

}
