/*
 * Hosts one child control per tab page, keeps a map from each hosted control to its page, and lets
 * the user rearrange pages by dragging. Controls come in through AddControl or
 * AddControlFromTabPage. They leave through RemoveControl, the right-click close menu, disposal or
 * reparenting, and each of these paths drops the map entry and the page. The mouse handlers share
 * one drag state: a left press arms it, moves mark it inner or outer, and release either reorders
 * tabs, hands the page to another MagicTabControl under the pointer in the same top-level window,
 * or moves the control into a new MagicForm. A designer class lets the control accept child
 * controls at design time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;

namespace Norterex.Controls {
    /// <summary>
    /// 複数のウインドウを登録し、１つの領域で切り替えて表示させるコントロール
    /// ドラッグ＆ドロップでページ内での順序変更ができるTabControl
    /// </summary>
    [System.ComponentModel.DesignerAttribute(typeof(Norterex.Controls.MagicTabDesigner))]
    public class MagicTabControl : TabControl {
        /// <summary>
        /// Its Tag carries the tab page that was right-clicked; OnMouseDown sets it and mi_Click
        /// clears it before raising the close event.
        /// </summary>
        private ContextMenuStrip _menuRight;		//右クリック時のコンテキストメニュー

        //コンテキストメニューの「閉じる」が選ばれた時に発生するイベント
        public event BeforeCloseMTabPageEventHandler BeforeCloseTabPage;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MagicTabControl() {
            // The designer-generated settings are applied first, and then the hosted-control
            // collection is created with this control as its owner.
            InitializeComponent();
            _items = new ControlCollectionForMagic(this);
            // This goes through the hiding Multiline property, whose setter always forces the base
            // value to false.
            Multiline = false;
            _menuRight = new ContextMenuStrip();
            ToolStripMenuItem mi = new ToolStripMenuItem();
            mi.Text = "閉じる";
            mi.Click += new EventHandler(mi_Click);
            _menuRight.Items.Add(mi);
            this.AllowDrop = true;
            // Every method that looks up hosted controls reads this map, so it must exist before
            // any control is added.
            _ctlTable = new Dictionary<Control, TabPage>();
        }

        //「閉じる」メニューがクリックさされた時
        private void mi_Click(object sender, EventArgs e) {
            // Nothing happens without a subscriber; the Tag test also makes a repeated click,
            // after Tag has been cleared, do nothing.
            if (_menuRight.Tag is TabPage && BeforeCloseTabPage != null) {
                BeforeCloseMTabPageEventArgs ep = new BeforeCloseMTabPageEventArgs(_menuRight.Tag as TabPage);
                _menuRight.Tag = null;
                BeforeCloseTabPage(this, ep);
                if (!ep.Cancel) {
                    // This calls the private TabPage overload, which honours RemoveOnly.
                    RemoveControl(ep.TabPage, ep.RemoveOnly);
                }
            }
        }

        private ControlCollectionForMagic _items;

        /// <summary>
        /// タブに登録されている全てのコントロール
        /// </summary>
        public ControlCollectionForMagic Controls {
            get {
                return _items;
            }
        }

        /// <summary>
        /// TabControl標準のTabPagesはInternalプロパティに隠します
        /// </summary>
        public new TabControl.TabPageCollection TabPages {
            internal get {
                return base.TabPages;
            }
            set {
                // NOP
            }
        }

        /// <summary>
        /// マルチラインプロパティは使わないのでBrowsableをfalseにして投げます。
        /// マルチラインでは、うまく動作しない
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public new bool Multiline {
            get {
                return false;
            }
            set {
                base.Multiline = false;
            }
        }

        private Dictionary<Control, TabPage> _ctlTable;		//コントロールとタブページのペア
        private DragState _dragState;								//ドラッグの状態
        /// <summary>
        /// Only stored here, with a repaint when it changes; nothing in this class reads it
        /// otherwise.
        /// </summary>
        private bool _nowInMagicForm;								//MagicFormに所属しているか
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// タブにコントロールを追加する
        /// </summary>
        /// <param name="ctl"></param>
        public void AddControl(Control ctl) {
            // Adding a control that is already hosted does not create a second page; it just
            // selects the existing one.
            if (!_ctlTable.ContainsKey(ctl)) {
                TabPage tp = new TabPage();
                String title = GetControlTitle(ctl);
                tp.Name = ctl.Name;
                tp.Text = title;
                // The control is placed in its page before the ParentChanged handler is attached
                // at the end, so this reparenting does not trigger removal.
                tp.Controls.Add(ctl);
                ctl.Parent = tp;
                _ctlTable.Add(ctl, tp);
                ctl.Dock = DockStyle.Fill;
                TabPages.Add(tp);
                SelectTab(tp);
                // These hooks make disposal of the control, or its move to another parent, drop
                // its page here.
                ctl.Disposed += new EventHandler(ctl_Disposed);
                ctl.ParentChanged += new EventHandler(ctl_ParentChanged);
            } else {
                SelectTab(_ctlTable[ctl]);
            }
        }

        /// <summary>
        /// コントロールをタブから除去する
        /// </summary>
        /// <param name="ctl"></param>
        public void RemoveControl(Control ctl) {
            // Acts only while the control still sits in its recorded page; a control that has
            // already moved elsewhere is handled by ctl_ParentChanged.
            if (_ctlTable.ContainsKey(ctl) &&
                 ctl.Parent != null && ctl.Parent.Equals(_ctlTable[ctl])) {
                // Handlers are detached before tp.Controls.Remove, so the parent change that
                // removal causes does not re-enter ctl_ParentChanged; -= with a new delegate works
                // because delegates compare equal by target and method.
                ctl.ParentChanged -= new EventHandler(ctl_ParentChanged);
                ctl.Disposed -= new EventHandler(ctl_Disposed);
                // Resetting Dock stops the control from still filling whatever parent it goes to
                // next.
                ctl.Dock = DockStyle.None;
                TabPage tp = _ctlTable[ctl];
                _ctlTable.Remove(ctl);
                tp.Controls.Remove(ctl);
                TabPages.Remove(tp);
            }
        }

        /// <summary>
        /// タブの中の全てのコントロールを除去する(Design時も含む)
        /// </summary>
        public void ClearControls() {
            // The keys are copied first because RemoveControl changes the dictionary, and
            // enumerating it directly while it changes would throw.
            Control[] keys = new Control[_ctlTable.Count];
            _ctlTable.Keys.CopyTo(keys, 0);
            if (keys.Length > 0) {
                foreach (Control ctl in keys) {
                    RemoveControl(ctl);
                }
            }
        }

        //コントロールの親が変わったとき（他のMagicTabに移動した時）
        private void ctl_ParentChanged(object sender, EventArgs e) {
            Control ctl = sender as Control;
            if (_ctlTable.ContainsKey(ctl)) {
                // Fires for any parent change but acts only when the control is no longer in its
                // page, for example after it was set as another container's child.
                if (ctl.Parent == null || !ctl.Parent.Equals(_ctlTable[ctl])) {
                    ctl.ParentChanged -= new EventHandler(ctl_ParentChanged);
                    ctl.Disposed -= new EventHandler(ctl_Disposed);
                    TabPage tp = _ctlTable[ctl];
                    _ctlTable.Remove(ctl);
                    // By the time this runs the control has usually already left the page, hence
                    // the Contains check.
                    if (tp.Controls.Contains(ctl)) {
                        tp.Controls.Remove(ctl);
                    }
                    TabPages.Remove(tp);
                }
            }
        }

        /// <summary>
        /// TabPageのControlsから中身のコントロールを取得して登録する
        /// </summary>
        /// <param name="tp"></param>
        public void AddControlFromTabPage(TabPage tp) {
            // A null or empty page is ignored; only the page's first child, Controls[0], gets
            // registered.
            if (tp == null || tp.Controls.Count == 0) {
                return;
            }
            if (!TabPages.Contains(tp)) {
                // The control stays inside the given page and the page itself is attached here, so
                // no ParentChanged fires for the control.
                Control ctl = tp.Controls[0];
                _ctlTable.Add(ctl, tp);
                ctl.Disposed += new EventHandler(ctl_Disposed);
                ctl.ParentChanged += new EventHandler(ctl_ParentChanged);
                TabPages.Add(tp);
                SelectTab(tp);
            } else {
                SelectTab(tp);
            }
        }

        //同じツールウインドウにある他のMagicTabControlのリストを取得する
        private List<MagicTabControl> GetAllFriends() {
            // Without a top-level control the list is empty, and OnMouseUp then falls back to a
            // new MagicForm.
            if (this.TopLevelControl == null) {
                return new List<MagicTabControl>();
            }
            List<MagicTabControl> list = new List<MagicTabControl>();
            AddFriendsToList(ref list, this.TopLevelControl);
            return list;
        }

        private void AddFriendsToList(ref List<MagicTabControl> list, Control root) {
            // A hidden or disabled control is skipped together with its whole subtree.
            if(root == null || !root.Visible || !root.Enabled) {
                return;
            }
            // This instance is excluded, and a control already in the list is not added twice.
            if (root is MagicTabControl && !root.Equals(this) && !list.Contains(root as MagicTabControl)) {
                list.Add(root as MagicTabControl);
            }
            if (root.Controls.Count == 0) {
                return;
            }
            foreach (Control ctl in root.Controls) {
                AddFriendsToList(ref list, ctl);
            }
        }

        //指定したリストのMagicTabControlのうち、ポイントの上にあるものを取得
        private MagicTabControl FindFirstFriends(List<MagicTabControl> list, Point pScreen) {
            // The first match in tree order wins. The bounds are inclusive, so with Width 200 a
            // point at X = 200 still counts.
            foreach (MagicTabControl mtc in list) {
                Point cpt = mtc.PointToClient(pScreen);
                if (cpt.X >= 0 && cpt.X <= mtc.Width && cpt.Y >= 0 && cpt.Y <= mtc.Height) {
                    return mtc;
                }
            }
            return null;
        }

        // コントロールが破棄されたら、タブも破棄する
        private void ctl_Disposed(object sender, EventArgs e) {
            if (sender is Control) {
                Control ctl = sender as Control;
                // Removes the page and the map entry for a hosted control that has been disposed;
                // for controls no longer in the map it does nothing.
                if (_ctlTable.ContainsKey(ctl)) {
                    TabPage tp = _ctlTable[ctl];
                    TabPages.Remove(tp);
                    _ctlTable.Remove(ctl);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);

            //右クリックならコンテキストメニューを表示
            if (e.Button == MouseButtons.Right) {
                // The menu is offered only when some handler listens for the close event.
                if (BeforeCloseTabPage != null) {
                    TabPage tp = null;
                    Point pt = e.Location;
                    // Hit-tests the click against each tab header rectangle; a click outside every
                    // header opens no menu.
                    for (int i = 0; i < TabPages.Count; i++) {
                        if (GetTabRect(i).Contains(pt)) {
                            tp = TabPages[i];
                            break;
                        }
                    }
                    if (tp != null) {
                        _menuRight.Tag = tp;
                        // The menu is shown at the screen position of the click.
                        _menuRight.Show(this.PointToScreen(e.Location));
                    }
                }
            } else {
                //右クリックから離れたところを左クリックしたら、コンテキストメニューを閉じる
                if (_menuRight.Visible) {
                    // Any non-right press away from the menu closes it.
                    _menuRight.Hide();
                }
                if (this.SelectedTab != null) {
                    // A drag is armed only when there is a selected tab to carry.
                    _dragState = DragState.MouseDown;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            if (_dragState != DragState.None) {
                // Each move re-evaluates against the client rectangle, so the last pointer
                // position decides: leaving and coming back ends as InnerMoving.
                if (this.ClientRectangle.Contains(e.Location)) {
                    _dragState = DragState.InnerMoving;
                } else {
                    _dragState = DragState.OuterMoving;
                }
                // The hand cursor marks a drag in progress; OnMouseUp restores the default.
                this.Cursor = Cursors.Hand;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 指定したポイントのタブページを取得する
        /// </summary>
        /// <param name="cpt">コントロールのクライアント座標</param>
        /// <returns></returns>
        public TabPage GetTabPageFromPoint(Point cpt) {
            TabPage tp = null;
            for (int i = 0; i < TabPages.Count; i++) {
                if (GetTabRect(i).Contains(cpt)) {
                    tp = TabPages[i];
                    break;
                }
            }
            return tp;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            // A drop does something only when the selected tab has content; otherwise the drag
            // state is just cleared.
            if (SelectedTab != null && SelectedTab.Controls.Count > 0) {
                Point pt = e.Location;
                if (_dragState == DragState.OuterMoving) {
                    bool moved = false;
                    // For an outer drop, another MagicTabControl under the pointer takes the page
                    // first; failing that the control moves into a new form.
                    List<MagicTabControl> list = GetAllFriends();
                    if (list.Count > 0) {
                        Point pScreen = this.PointToScreen(pt);
                        MagicTabControl friend = FindFirstFriends(list, pScreen);
                        if (friend != null) {
                            MoveToMagicTab(SelectedTab, friend);
                            moved = true;
                        }
                    }
                    if (!moved) {
                        MoveToMagicForm(pt, SelectedTab);
                    }
                } else if (_dragState == DragState.InnerMoving) {
                    // Reorder example with tabs A,B,C,D. Dragging A (0) onto C: after removal
                    // B,C,D, C is at 1, and 0 ≤ 1 inserts at 2, giving B,C,A,D. Dragging D (3)
                    // onto B: after removal A,B,C, B is at 1, and 3 > 1 inserts at 1, giving
                    // A,D,B,C. Dragging right lands after the target, dragging left lands before
                    // it.
                    if (TabPages.Count > 1) {
                        TabPage tab = null;
                        for (int i = 0; i < TabPages.Count; i++) {
                            if (GetTabRect(i).Contains(pt)) {
                                tab = TabPages[i];
                                break;
                            }
                        }
                        if (tab != null && tab != SelectedTab) {
                            // Layout is suspended so the remove and insert settle as one change.
                            this.SuspendLayout();
                            TabPage selTab = SelectedTab;
                            int selIndex = TabPages.IndexOf(selTab);
                            TabPages.Remove(selTab);
                            int mIndex = TabPages.IndexOf(tab);
                            if (selIndex <= mIndex) {
                                TabPages.Insert(mIndex + 1, selTab);
                            } else {
                                TabPages.Insert(mIndex, selTab);
                            }
                            this.SelectTab(selTab);
                            this.ResumeLayout();
                        }
                    }
                }
            }
            // Cursor and state are reset on every release, whether or not anything moved.
            if (this.Cursor.Equals(Cursors.Hand)) {
                this.Cursor = Cursors.Default;
            }
            _dragState = DragState.None;
        }

        /// <summary>
        /// 指定したタブからコントロールを除去し、TabPageも破棄する
        /// </summary>
        /// <param name="tp"></param>
        private void RemoveControl(TabPage tp, bool removeonly) {
            // Ignores a null or empty page, or one that does not belong to this control.
            if (tp == null || tp.Controls.Count == 0 || !TabPages.Contains(tp)) {
                return;
            }
            SuspendLayout();
            Control ctl = tp.Controls[0];
            if(removeonly) {
                // Taking the control out fires ctl_ParentChanged, which may already drop the map
                // entry and page, hence the ContainsKey check below; without removeonly the
                // control leaves together with its page.
                tp.Controls.Remove(ctl);
            }
            TabPages.Remove(tp);
            if (_ctlTable.ContainsKey(ctl)) {
                _ctlTable.Remove(ctl);
            }
            ResumeLayout();
        }

        /// <summary>
        /// TabPageの中身を他のTabControlに移動する
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="mtc"></param>
        private void MoveToMagicTab(TabPage tp, MagicTabControl mtc) {
            // The whole page is transferred with the control still inside it, so its parent does
            // not change.
            if (tp == null || tp.Controls.Count == 0 || !TabPages.Contains(tp)) {
                return;
            }
            SuspendLayout();
            Control ctl = tp.Controls[0];
            TabPages.Remove(tp);

            // With the entry gone, the handlers still attached from this instance find no key and
            // ignore later events for the control.
            if (_ctlTable.ContainsKey(ctl)) {
                _ctlTable.Remove(ctl);
            }
            // The target registers the page and selects it.
            mtc.AddControlFromTabPage(tp);
            ResumeLayout();
        }

        /// <summary>
        /// TabPageの中身を新規のMagicFormに移動する
        /// </summary>
        /// <param name="clientPt">コントロールのクライアント位置</param>
        /// <param name="tp"></param>
        private void MoveToMagicForm(Point clientPt, TabPage tp) {
            if (tp == null || tp.Controls.Count == 0 || !TabPages.Contains(tp)) {
                return;
            }
            SuspendLayout();
            Control ctl = tp.Controls[0];
            // The control is detached from its page first, which can fire ctl_ParentChanged; the
            // ContainsKey guard below covers that.
            tp.Controls.Remove(ctl);
            TabPages.Remove(tp);

            if (_ctlTable.ContainsKey(ctl)) {
                _ctlTable.Remove(ctl);
            }

            // The new form receives this control, the emptied page and the detached control.
            MagicForm frm = new MagicForm(this);
            frm.SetControlWithTabPage(tp, ctl);
            // The client drop point is converted to screen coordinates so the form appears where
            // the mouse was released.
            Point pt = this.PointToScreen(clientPt);
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = pt;
            // The form is shown owned by this control's top-level window.
            frm.Show(this.TopLevelControl as IWin32Window);
            ResumeLayout();
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);

            // Losing focus cancels any pending drag and closes the menu.
            _dragState = DragState.None;

            if (_menuRight.Visible) {
                _menuRight.Hide();
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent) {
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// フォームに所属しているか
        /// </summary>
        public bool NowInMagicForm {
            get {
                return _nowInMagicForm;
            }
            set {
                // Repaints only when the value actually changes.
                if (value != _nowInMagicForm) {
                    _nowInMagicForm = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// コントロールのタイトルを取得する
        /// </summary>
        /// <param name="ctl"></param>
        /// <returns></returns>
        public static string GetControlTitle(Control ctl) {
            // A null control yields an empty title.
            if (ctl == null) {
                return "";
            }
            string title = ctl.Text;
            // Falls back to Name when Text is empty or spans lines; for example, a control whose
            // Text is "a\nb" gets its Name as its tab title.
            if (title == null || title.Length == 0 || title.Contains("\n")) {
                title = ctl.Name;
            }
            return title;
        }

        /// <summary>
        /// ディスポーサル
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // The map is cleared and the menu disposed whatever the value of disposing; nulling
            // the menu makes a second Dispose skip it.
            if (_ctlTable != null) {
                _ctlTable.Clear();
            }
            if (_menuRight != null) {
                _menuRight.Dispose();
                _menuRight = null;
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        // 注意: 以下のプロシージャは、コンポーネント デザイナで必要とされます。
        // コンポーネント デザイナを使用して変更できます。
        // コード エディタを使って変更しないでください。
        private void InitializeComponent() {
            this.SuspendLayout();
            this.ShowToolTips = true;
            this.ResumeLayout(false);
        }

        #endregion
    }

    public delegate void BeforeCloseMTabPageEventHandler(object sender, BeforeCloseMTabPageEventArgs e);

    /// <summary>
    /// Cancel and RemoveOnly exclude each other: setting either to true clears the other, so
    /// setting RemoveOnly then Cancel ends with only Cancel true, and mi_Click removes nothing.
    /// </summary>
    public class BeforeCloseMTabPageEventArgs {
        private TabPage _tp;
        private bool _cancel;
        private bool _removeOnly;

        public BeforeCloseMTabPageEventArgs(TabPage tp) {
            _tp = tp;
            _cancel = false;
            _removeOnly = false;
        }

        public bool Cancel {
            get {
                return _cancel;
            }
            set {
                if (value == true) {
                    _removeOnly = false;
                }
                _cancel = value;
            }
        }

        public bool RemoveOnly {
            get {
                return _removeOnly;
            }
            set {
                if (value == true) {
                    _cancel = false;
                }
                _removeOnly = value;
            }
        }

        public TabPage TabPage {
            get {
                return _tp;
            }
        }
    }

    /// <summary>
    /// デザイン時のMagicTabControlの指定したカレントコンテナへのドッキング許可指定を行う
    /// </summary>
    class MagicTabDesigner : System.Windows.Forms.Design.ParentControlDesigner {
        public MagicTabDesigner() {
        }

        public override System.Collections.ICollection AssociatedComponents {
            get {
                if (this.Control is MagicTabControl) {
                    // For a MagicTabControl, its hosted-control collection is reported as the
                    // associated components.
                    return (this.Control as MagicTabControl).Controls;
                } else {
                    return base.AssociatedComponents;
                }
            }
        }

        public override bool CanParent(Control control) {
            // Any non-null control may be parented; null is left to the base designer.
            if (control != null) {
                return true;
            } else {
                return base.CanParent(control);
            }
        }

        public override SelectionRules SelectionRules {
            get {
                // The control can be resized from every edge and corner.
                return System.Windows.Forms.Design.SelectionRules.AllSizeable;
            }
        }

        public override void Initialize(System.ComponentModel.IComponent component) {
            base.Initialize(component);

            System.ComponentModel.Design.IComponentChangeService cs = this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
        }

        private void Sample() {
            bool mi = false;
            if (mi) {
                System.ComponentModel.Design.IComponentChangeService cps =
                    (System.ComponentModel.Design.IComponentChangeService)GetService(typeof(System.ComponentModel.Design.IComponentChangeService));

                if (cps != null) {
                    System.ComponentModel.PropertyDescriptor pd =
                        System.ComponentModel.TypeDescriptor.GetProperties(
                            typeof(System.Windows.Forms.RadioButton))["Checked"];

                    foreach (System.Windows.Forms.RadioButton rbtn in Control.Parent.Controls) {
                        if (rbtn != Control && rbtn != null) {
                            cps.OnComponentChanging(rbtn, pd);
                            cps.OnComponentChanged(rbtn, pd, null, null);
                        }
                    }
                }
            }
        }

        void OnComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs e) {
            if (e.Component is MagicTabControl) {
                this.Control.Refresh();
            }
        }
    }
}
