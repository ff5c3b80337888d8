/*
 * A user control that hosts a tab control of template pages and plugs into a host. initialize
 * stores the host, sends item clicks into the selected page's text box, listens for host item
 * changes, attaches the tab context menu and adds a toolbar. Emphasis entries are rebuilt into the
 * shared Cache profile from the host's first two item views and then handed to templateTab. Config
 * is saved and loaded as XML through that profile. Change and save-request notifications from
 * templateTab pass through to this view's own observers, and reset notifications pass down to
 * templateTab. initialize must run before loadConfig, the toolbar actions or the emphasis rebuild,
 * because they all use _host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ViewAddin.Interfaces;

using Addin;
using Addin.Utilitys;
using Addin.Events;

using CommonControl.Change.Interfaces;

using ViewAddin.ContextMenu;
using ViewAddin.Panel;

namespace ViewAddin
{
    /// <summary>
    /// エディタのビューです。
    /// </summary>
    public class EditorView : UserControl, Addin.Interfaces.IView, ITabControl, IChangeObserver, IChangeSubject
    {
        /// <summary>
        /// テキストボックスのタブページのメニューです。
        /// </summary>
        private TabMenu _tabMenu = null;

        /// <summary>
        /// Observers that get change(); templateTab's change notices reach this view's change(),
        /// which forwards them to each entry here.
        /// </summary>
        private List<IChangeObserver> _changeObserver = new List<IChangeObserver>();
        /// <summary>
        /// Observers that get preservation(); they are filled and notified the same way as the
        /// change list.
        /// </summary>
        private List<IChangeObserver> _preservationObserver = new List<IChangeObserver>();
        /// <summary>
        /// Observers that get resetChenged(); initialize adds templateTab here, so resets flow down
        /// to the tab control rather than up from it.
        /// </summary>
        private List<IChangeObserver> _resetChengedObserver = new List<IChangeObserver>();

        public EditorView()
        {
            // Must come first, because it creates templateTab, which the constructor uses two
            // lines below.
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            // The menu is built with this view, so its tab commands can come back through
            // ITabControl.
            _tabMenu = new TabMenu(this);
            templateTab.ChangeActtion = true;
        }

        /// <summary>
        /// ホストクラスです。
        /// </summary>
        private Addin.Interfaces.IHost _host = null;

        /// <summary>
        /// Static, so one resource manager is shared by every EditorView instance; getResource
        /// creates it on first use.
        /// </summary>
        private static System.ComponentModel.ComponentResourceManager _resources;
        private IContainer components;
        private Addin.Controls.TemplateTab templateTab;

        /// <summary>
        /// Returns the cached manager, or builds it from EditorView's type resources on the first
        /// call and keeps it for later calls.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager getResource()
        {
            if (_resources != null)
            {
                return _resources;
            }
            _resources
            = new System.ComponentModel.ComponentResourceManager(
                typeof(EditorView)
                );

            return _resources;
        }

        /// <summary>
        /// edtiorToolStripを作成します。
        /// </summary>
        /// <returns></returns>
        private ToolStrip createEdtiorToolStrip() {
			// Builds a new toolbar: run, separator, cut, copy, paste, separator, new tab. Each
			// icon is looked up by its resource key, and the as cast leaves the image null if the
			// resource is missing or is not an Image.
			ToolStrip ts
			    = new ToolStrip();

            // 実行ボタン
            System.Windows.Forms.ToolStripButton tsbRun = new System.Windows.Forms.ToolStripButton();

            tsbRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbRun.Image = getResource().GetObject("実行") as System.Drawing.Image;
            tsbRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbRun.Name = "run";
            tsbRun.Size = new System.Drawing.Size(23, 22);
            // The & marks R as the mnemonic key of the button text; the other buttons use U, C, P
            // and T in the same way.
            tsbRun.Text = "実行(&R)";
            tsbRun.Click += new System.EventHandler(this.tsbRun_Click);
            ts.Items.Add(tsbRun);

            // toolStripSeparator1
            ts.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            // 切り取り
            System.Windows.Forms.ToolStripButton tsbCut = new System.Windows.Forms.ToolStripButton();

            tsbCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbCut.Image = getResource().GetObject("切り取り") as System.Drawing.Image;
            tsbCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbCut.Name = "cut";
            tsbCut.Size = new System.Drawing.Size(23, 22);
            tsbCut.Text = "切り取り(&U)";
            tsbCut.Click += new System.EventHandler(this.tsbCut_Click);
            ts.Items.Add(tsbCut);


            // コピー
            System.Windows.Forms.ToolStripButton tsbCopy = new System.Windows.Forms.ToolStripButton();

            tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbCopy.Image = getResource().GetObject("コピー") as System.Drawing.Image;
            tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbCopy.Name = "copy";
            tsbCopy.Size = new System.Drawing.Size(23, 22);
            tsbCopy.Text = "コピー(&C)";
            tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            ts.Items.Add(tsbCopy);

            // 貼り付け
            System.Windows.Forms.ToolStripButton tsbPaste = new System.Windows.Forms.ToolStripButton();

            tsbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbPaste.Image = getResource().GetObject("貼り付け") as System.Drawing.Image;
            tsbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbPaste.Name = "paste";
            tsbPaste.Size = new System.Drawing.Size(23, 22);
            tsbPaste.Text = "貼り付け(&P)";
            tsbPaste.Click += new System.EventHandler(this.tsbPaste_Click);
            ts.Items.Add(tsbPaste);

            // toolStripSeparator1
            ts.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            // 新しいタブ
            System.Windows.Forms.ToolStripButton tsbNewTab = new System.Windows.Forms.ToolStripButton();
            tsbNewTab.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbNewTab.Image = getResource().GetObject("新しいタブ") as System.Drawing.Image;
            tsbNewTab.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbNewTab.Name = "newTab";
            tsbNewTab.Size = new System.Drawing.Size(23, 22);
            tsbNewTab.Text = "新しいタブ(&T)";
            tsbNewTab.Click += new System.EventHandler(this.tsbNewTab_Click);
            ts.Items.Add(tsbNewTab);

			return ts;
        }

        /// <summary>
        /// Rebuilds every emphasis entry. The first item view named "アイテム" decides the colours: if
        /// IItemViews[0] has that name, its words get the Item colour and IItemViews[1]'s words get
        /// the Function colour; otherwise the colours are swapped. At least two item views are
        /// needed, and any views after the second are ignored.
        /// </summary>
        private void setEmphasis() {
			// Cleared first, so that repeated rebuilds on item change, load and settings update do
			// not stack copies of the same words.
			Cache.EditorProfile.EmphasisSetting.EmphasisCollection.Clear();

			if (_host.IItemViews[0].ItemName.Equals("アイテム")) {
                setEmphasis( _host.IItemViews[0], Cache.EditorProfile.EmphasisSetting.Item);
                setEmphasis( _host.IItemViews[1], Cache.EditorProfile.EmphasisSetting.Function);
            } else {
                setEmphasis( _host.IItemViews[0], Cache.EditorProfile.EmphasisSetting.Function);
                setEmphasis( _host.IItemViews[1], Cache.EditorProfile.EmphasisSetting.Item);
            }

			// Passes the rebuilt setting to templateTab so its pages pick up the new words and
			// colours.
			templateTab.EmphasisSetting = Cache.EditorProfile.EmphasisSetting;
		}

        /// <summary>
        /// Adds one entry per string in item.ItemList, all in colour c. An empty list adds nothing,
        /// and a repeated string adds a repeated entry.
        /// </summary>
        private void setEmphasis(Addin.Interfaces.IItem item ,Color c)
        {
            EmphasisEntry  em;

            foreach (string s in item.ItemList)
            {
                em = new EmphasisEntry();

                em.Moji = s;
                em.CharColor = c;

                Cache.EditorProfile.EmphasisSetting.EmphasisCollection.Add(em);
            }
        }

        /// <summary>
        /// 貼り付けの動作です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbPaste_Click(object sender, EventArgs e) {
            ((Addin.Controls.TemplatePage)(object)(templateTab).SelectedTab).FormatBox.Paste();
        }

        /// <summary>
        /// コピーの動作です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbCopy_Click(object sender, EventArgs e) {
            ((Addin.Controls.TemplatePage)(object)(templateTab).SelectedTab).FormatBox.Copy();
        }

        /// <summary>
        /// 切り取りの動作です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbCut_Click(object sender, EventArgs e) {
            ((Addin.Controls.TemplatePage)(object)(templateTab).SelectedTab).FormatBox.Cut();
        }

        /// <summary>
        /// 実行の動作です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRun_Click(object sender, EventArgs e) {
            // Saves the current cursor so it can be put back after the wait cursor.
            Cursor tmp = Cursor.Current;

            Cursor.Current = Cursors.WaitCursor;
            // Sends every page, in tab order, to the host analyzer with its page name and full
            // text.
            foreach (Addin.Controls.TemplatePage page in templateTab.TabPages)
            {
                _host.templateAnalyzer(page.PageName, page.FormatBox.Text);
            }
            Cursor.Current = tmp;

            // Shown only after all pages have been passed to the analyzer.
            MessageBox.Show("完了しました", "完了");
        }

        /// <summary>
        /// 新しいタブの動作です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbNewTab_Click(object sender, EventArgs e) {
            // Page creation is done by the context menu object, so the toolbar and the menu share
            // one path.
            _tabMenu.addTab(templateTab);
        }

        private void EditorView_Load(object sender, EventArgs e) {

        }

        #region インターフェイスオブサーバーメソッド。
        #region ユーザーコントロールメソッド。
        /// <summary>
        /// Inserts the clicked item's value into the selected page's text box, then gives that box
        /// the focus so typing continues there.
        /// </summary>
        private void item_ItemClick(object sender, Addin.Events.ItemClickEventArg e)
        {
            ((Addin.Controls.TemplatePage)(object)(templateTab).SelectedTab).FormatBox.insert(e.Value);

            ((Addin.Controls.TemplatePage)(object)(templateTab).SelectedTab).FormatBox.Focus();
        }
        #endregion

        #region hostメソッド。
        /// <summary>
        /// The host's item lists have changed, so the emphasis words are rebuilt from them.
        /// </summary>
        void _host_ItemChange(object sender, Addin.Events.ItemChangeEventArg e)
        {
            setEmphasis();
        }
        #endregion
        #endregion

        #region IViewインターフェイスプロパティ。
        /// <summary>
        /// view名です。
        /// </summary>
        public String ViewName
        {
            get {
                return "エディタ" ; 
            }
        }
        #endregion

        #region IViewインターフェイスメソッド。
        /// <summary>
        /// 初期化メソッドです。
        /// HostからViewの参照を得て、ウィンドウへの追加や、イベントのオーバーライドを行ないます。
        /// </summary>
        /// <param name="host"></param>
        public void initialize(Addin.Interfaces.IHost host)
        {
            // Stored first, because the emphasis rebuild and the toolbar handlers read it later.
            _host = host ;

			// Registers this view with templateTab for change and save requests, so templateTab's
			// notices reach change() and preservation().
			templateTab.addChangeObserver(this);
            templateTab.addPreservationObserver(this);
            // Goes the other way: templateTab listens to this view for resets.
            addResetChengedObserver(templateTab);

            // Subscribes to every item view's click, so a click in any of them inserts text into
            // the editor.
            foreach (Addin.Interfaces.IItem item in _host.IItemViews )
            {
                item.ItemClick += new Addin.Interfaces.ItemClickEventHandler(item_ItemClick);
            }
            _host.ItemChange += new Addin.Interfaces.ItemChangeEventHandler(_host_ItemChange);

            templateTab.ContextMenuStrip = _tabMenu;

            // A new toolbar is built and given to the host on each call.
            _host.addToolStrip(createEdtiorToolStrip());
        }

        /// <summary>
        /// 状態を保存するメソッドです。
        /// </summary>
        /// <returns></returns>
        public String saveConfig()
        {
            // The tab pages' state is copied into the profile first, so the XML that follows
            // includes the current templates.
            Cache.EditorProfile.Template =  templateTab.saveConfig();

            return Cache.EditorProfile.saveXml();
        }

        /// <summary>
        /// 状態をロードするメソッドです。
        /// </summary>
        public void loadConfig(String config)
        {
            // The profile must be loaded before templateTab reads its Template from it.
            Cache.EditorProfile.loadXml(config);

			templateTab.loadConfig(Cache.EditorProfile.Template);

            System.Console.WriteLine("エディタ　loadConfig");

			// Rebuilds the emphasis entries from the host's item views, because loadXml may have
			// replaced the emphasis setting.
			setEmphasis();
        }
        #endregion

        #region IConfigインターフェイスメソッド。
        /// <summary>
        /// appのアセンブリ返します。
        /// </summary>
        /// <returns></returns>
        public System.Reflection.Assembly getAssembly()
        {
            // The assembly that contains this view is returned.
            return System.Reflection.Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// 設定のパネルを決定をすると呼ばれます。
        /// </summary>
        /// <param name="panelName"></param>
        public void settingUpdate(String panelName)
        {
            // Only the emphasis config panel causes a rebuild; the check compares full type names,
            // and any other panel name is ignored.
            if (panelName.Equals(typeof(EmphasisConfigPanel).FullName) )
            {
                setEmphasis();
            }
        }
        #endregion

        #region ITabControlインターフェイスメソッド。
        public void addTabPage(String tabName)
        {
            // Adds a page with the given name to templateTab.
            templateTab.addPage(tabName);
        }

        public void delTabPage()
        {
            // Acts on the page that is selected at the time of the call.
            templateTab.delPage(templateTab.SelectedIndex);
        }

        public void reNameTabPage(String tabName)
        {
            // Renames the selected page to tabName.
            templateTab.reNamePage(templateTab.SelectedIndex, tabName);
        }
        #endregion

        #region IChangeObserverインターフェイスメソッド。
        /// <summary>
        /// 変更があった時呼びだされるメソッドです。
        /// </summary>
        public void change()
        {
            // Passes a change notice from templateTab on to this view's own change observers.
            this.changeObservers();
        }

        /// <summary>
        /// データの保存依頼を受けた時呼びだされるメソッドです。
        /// </summary>
        public void preservation()
        {
            // Passes a save request from templateTab on to this view's preservation observers.
            this.preservationObservers();
        }

        /// <summary>
        /// データがリセットされた時呼びだされるメソッドです。
        /// </summary>
        public void resetChenged()
        {
            // Sends the reset on to the registered reset observers, which include templateTab.
            resetChengedObservers();
        }
        #endregion
        #region IChangeSubjectインターフェイスメソッド。
        /// <summary>
        /// 変更通知を受け取る、オブサーバーを登録するメソッドです。
        /// </summary>
        /// <param name="observer">変更通知を受け取るオブジェクト</param>
        public void addChangeObserver(IChangeObserver observer)
        {
            // Entries are not checked for duplicates; an observer added twice is notified twice.
            _changeObserver.Add(observer);
        }

        /// <summary>
        /// 変更通知を送るメソッドです。
        /// </summary>
        public void changeObservers()
        {
            // Calls each observer in the order it was added; adding to this list during the loop
            // would make foreach throw.
            foreach (IChangeObserver rc in _changeObserver)
                rc.change();
        }

        /// <summary>
        /// 保存依頼を受け取る、オブサーバーを登録するメソッドです。
        /// </summary>
        /// <param name="observer">呼びだすメソッドを持つオブジェクト</param>
        public void addPreservationObserver(IChangeObserver observer)
        {
            _preservationObserver.Add(observer);
        }

        /// <summary>
        /// 保存依頼の通知を送るメソッドです。
        /// </summary>
        public void preservationObservers()
        {
            // Same order rule as the change list: preservation() is called on each observer in the
            // order it was added.
            foreach (IChangeObserver rc in _preservationObserver)
                rc.preservation();
        }

        /// <summary>
        /// リセットの通知を受け取る、オブサーバーを登録するメソッドです。
        /// </summary>
        /// <param name="observer">呼びだすメソッドを持つオブジェクト</param>
        public void addResetChengedObserver(IChangeObserver observer)
        {
            _resetChengedObserver.Add(observer);
        }

        /// <summary>
        /// リセットの通知を送るメソッドです。
        /// </summary>
        public void resetChengedObservers()
        {
            foreach (IChangeObserver ob in _resetChengedObserver)
            {
                // Null entries are skipped here, and the other entries get resetChenged() in the
                // order they were added.
                if (ob != null) ob.resetChenged();
            }
        }
        #endregion
        #region コンポーネントデザイナで生成されたコード

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components only on an explicit dispose, then lets the base class
            // free the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.templateTab = new Addin.Controls.TemplateTab();
			this.SuspendLayout();
			// 
			// templateTab
			// 
			this.templateTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.templateTab.Location = new System.Drawing.Point(0, 0);
			this.templateTab.Name = "templateTab";
			this.templateTab.SelectedIndex = 0;
			this.templateTab.Size = new System.Drawing.Size(477, 352);
			this.templateTab.TabIndex = 0;
			// 
			// EditorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.templateTab);
			this.Name = "EditorView";
			this.Size = new System.Drawing.Size(477, 352);
			this.Load += new System.EventHandler(this.EditorView_Load);
			this.ResumeLayout(false);

		}

        #endregion
        #endregion

    }
}
