/*
 * Hosts one control in a sizable tool window apart from a MagicTabControl and docks it back when
 * the window is dragged onto a tab control. Each move after Load, unless floating is switched on
 * from the caption's right-click menu, checks the cursor against the form's own MagicTabControl
 * first. It then checks each visible, enabled MagicTabControl reached under the Owner, and a hit
 * closes the form. OnClosing hands the child to that tab control through AddControl, or only
 * detaches it when OnlyClose is set. Disposing the hosted control closes the form as well.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls {
	/// <summary>
	/// MagicForm の概要の説明です。
	/// </summary>
	public class MagicForm : System.Windows.Forms.Form {
		/// <summary>
		/// Win32 nonclient right-button-down message, and the caption hit-test value that arrives
		/// in its WParam.
		/// </summary>
		private const int WM_NCRBUTTONDOWN = 0xa4;
		private const int HTCAPTION = 2;
		private Control _child;
		private MagicTabControl _mtParent;
		private EventHandler _childDisposed;
		/// <summary>
		/// Getter for Control's non-public DefaultSize, found by reflection; it stays null when not
		/// found or not a readable Size, and SetChild then skips its sizing step.
		/// </summary>
		System.Reflection.PropertyInfo _dSizeInfo;
		/// <summary>
		/// When true, closing only detaches the child instead of returning it to a tab control.
		/// </summary>
		bool _onlyClose;
		bool _loaded;
		/// <summary>
		/// True while the menu's floating item is checked; docking on move is then skipped.
		/// </summary>
		bool _flowting;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem フローティングToolStripMenuItem;

		public MagicForm() {
			_loaded = false;
			_childDisposed = new EventHandler(_child_Disposed);

			//
			// デザイナ サポートに必要なメソッドです。
			// この呼び出しの内容をコード エディタで変更しないでください。
			//
			InitializeComponent();
			InitializeStatement(null);
		}

		public MagicForm(MagicTabControl mtParent) {
			_loaded = false;
			//
			// デザイナ サポートに必要なメソッドです。
			// この呼び出しの内容をコード エディタで変更しないでください。
			//
			InitializeComponent();
			InitializeStatement(mtParent);
		}		

		public void InitializeStatement(MagicTabControl mtParent) {			
			this._flowting = false;			
			_mtParent = mtParent;			
			_child = null;
			System.Reflection.PropertyInfo pi = typeof(Control).GetProperty("DefaultSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			if (pi != null && pi.CanRead && pi.PropertyType ==typeof( Size) ) {
				_dSizeInfo = pi;
			}
			
			// Without a parent tab control the window stays out of the taskbar; with one whose
			// top-level control is a Form it appears there with that form's icon.
			if (mtParent == null) {
				this.ShowInTaskbar = false;
				this.ShowIcon = false;
			} else {
				if (mtParent.TopLevelControl is Form) {
					this.ShowInTaskbar = true;
					this.ShowIcon = true;
					this.Icon = (mtParent.TopLevelControl as Form).Icon;
				}
			}

			this.AutoScroll = true;
			this.Text = "";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;

		}

		#region プロパティ

		[System.ComponentModel.DefaultValue(false)]
		public bool OnlyClose {
			get {
				return this._onlyClose;
			}
			set {
				this._onlyClose = value;
			}
		}

		public Control Control {
			get {
				return this._child;
			}
			set {
				// A null value first detaches the current child from this form; SetChild then
				// clears the field.
				if (value == null) {
					this.RemoveChild();
				}
				string text = MagicTabControl.GetControlTitle(value);
				SetChild(value, text);
			}
		}

		public void SetControlWithTabPage(TabPage tp, Control ctl) {
			string text = tp.Text;
			SetChild(ctl, text);
		}

		private void SetChild(Control ctl, string text) {
			// Unhooks the old child's Disposed so its later disposal no longer closes this form; a
			// new delegate for the same method and target removes the one added earlier.
			if (this._child != null) {
				this._child.Disposed -= new EventHandler(_child_Disposed);
			}
			this._child = ctl;
			if (this._child != null) {
				if (_dSizeInfo != null) {  //子供のおおよその大きさを親に伝える
					Size dSize = Size.Empty;
					try {
						// Any exception leaves dSize empty, and an empty size keeps the current
						// ClientSize.
						dSize = (Size)_dSizeInfo.GetValue(this._child,null);
					} catch (Exception) { //このリフレクションは、いかがわしい方法で取得しているので、どういうエラーが帰ってくるかわかんない・・・

					}
					if (!dSize.IsEmpty) {
						this.ClientSize = dSize;
					}
				}
				this._child.Dock = DockStyle.Fill;
				this._child.Disposed += new EventHandler(_child_Disposed);
				this.Text = text;
				this._child.Parent = this;
			}
		}

		/// <summary>
		/// Clears the field before Close, so OnClosing has no child to move or detach.
		/// </summary>
		private void _child_Disposed(object sender, EventArgs e) {
			if (this._child != null) {
				this._child.Disposed -= new EventHandler(_child_Disposed);
			}
			this._child = null;
			Close();
		}

		/// <summary>
		/// Hides Controls from designers and editors; outside this class it can't be read, and
		/// assigning to it does nothing.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
		public new ControlCollection Controls {
			private get {
				return (ControlCollection)base.Controls;
			}
			set {

			}
		}
		#endregion
		


		private System.Collections.Generic.List<MagicTabControl> GetAllFriends() {
			if (this.Owner == null) {
				return new System.Collections.Generic.List<MagicTabControl>();
			}
			System.Collections.Generic.List<MagicTabControl> list = new System.Collections.Generic.List<MagicTabControl>();
			this.AddFriendsToList(ref list, this.Owner);
			return list;
		}

		/// <summary>
		/// Walks depth first from root, skipping a hidden or disabled control together with
		/// everything below it; tab controls are listed parent before child, each only once.
		/// </summary>
		private void AddFriendsToList(ref System.Collections.Generic.List<MagicTabControl> list, Control root) {
			if (root == null || !root.Visible || !root.Enabled) {
				return;
			}
			if (root is MagicTabControl && !list.Contains(root as MagicTabControl)) {
				list.Add(root as MagicTabControl);
			}
			if (root.Controls.Count == 0) {
				return;
			}
			foreach (Control c in root.Controls) {
				this.AddFriendsToList(ref list, c);
			}
		}


		private MagicTabControl FindFirstFriends(System.Collections.Generic.List<MagicTabControl> list, Point pScreen) {
			Point pClient;
			foreach (MagicTabControl ctl in list) {
				pClient = ctl.PointToClient(pScreen);
				// Bounds are inclusive at Width and Height, so for a 100-wide control a client X
				// of 100 still counts. The first match in list order wins.
				if (pClient.X >= 0 && pClient.X <= ctl.Width && pClient.Y >= 0 && pClient.Y <= ctl.Height) {
					return ctl;
				}
			}
			return null;
		}

		private void RemoveChild() {
			if (this._child != null &&this._child.Parent == this) { //子供が移動した等で、違う親子関係になっていたら、それを解除しない。
				this._child.Parent = null;
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// Unhooks first so the child's later disposal can no longer close or touch this form.
			if (this._child != null) {
				this._child.Disposed -= new EventHandler(_child_Disposed);
			}
			if (this._onlyClose) {
				this.RemoveChild();
				this._child = null;
			} else {
				if (this._mtParent != null) {
					this.RemoveChild();
					// The field is cleared before AddControl, so the form keeps no reference to
					// the control it hands over.
					Control ctl = this._child;
					this._child = null;
					this._mtParent.AddControl(ctl);
				}
			}
			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			this._loaded = true;
		}

		protected override void OnLocationChanged(EventArgs e) {
			if (!this._flowting && this._loaded) { //フローティングじゃない且つ、ロード済み

				Point p = Cursor.Position;  //すでに移動済みだから、マウスポインターを使う
				//自分の親を優先する。
				if (this._mtParent != null && this._mtParent.Visible && this._mtParent.Enabled) { //親がセットされていて有効な時

					MagicTabControl mtc = this._mtParent;
					Point pc = mtc.PointToClient(p);
					if (pc.X >= 0 && pc.X <= mtc.Width && pc.Y >= 0 && pc.Y <= mtc.Height) {
						//親にドッキングできるなら、ドッキングして閉じる(フォーム破棄)
						if (this._onlyClose) {
							// Clearing OnlyClose makes OnClosing dock the child instead of only
							// detaching it.
							this._onlyClose = false;
						}
						this.Close();
						return;
					}
				}
				//自分の親じゃないなら、親から検索してMagicTabControlを使ってドッキングする
				if (this.Owner != null) {
					System.Collections.Generic.List<MagicTabControl> list = this.GetAllFriends();
					MagicTabControl ctl = this.FindFirstFriends(list, p);
					if (ctl != null) {
						// Storing the found control makes OnClosing hand the child to it rather
						// than to the previous parent.
						this._mtParent = ctl;
						//親にドッキングできるなら、ドッキングして閉じる(フォーム破棄)
						if (this._onlyClose) {
							this._onlyClose = false;
						}
						this.Close();
						return;
					}
				}
			}
			base.OnLocationChanged(e);
		}

		//タイトルバーに右クリックメニューを出す
		protected override void WndProc(ref Message m) {
			if (m.Msg == WM_NCRBUTTONDOWN) {
				// A right press on the caption shows the menu at the cursor and is not passed on;
				// other hit areas and messages go to the base.
				if (m.WParam.ToInt32() == HTCAPTION) {
					this.contextMenuStrip1.Show(Cursor.Position);
					return;
				}
			}

			base.WndProc(ref m);
		}

		private void フローティングToolStripMenuItem_Click(object sender, System.EventArgs e) {
			this.フローティングToolStripMenuItem.Checked = !this._flowting;
			this._flowting = !this._flowting;

		}

		/// <summary>
		/// 使用されているリソースに後始末をします。
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Detaching first keeps a still-hosted control from being disposed along with the
			// form's own controls in base.Dispose.
			this.RemoveChild();
			this._child = null;
			if (this._mtParent != null) {
				this._mtParent = null;
			}
			contextMenuStrip1.Items.Clear();

			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。この
		/// メソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.フローティングToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.フローティングToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(132, 26);
			// 
			// フローティングToolStripMenuItem
			// 
			this.フローティングToolStripMenuItem.Name = "フローティングToolStripMenuItem";
			this.フローティングToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			this.フローティングToolStripMenuItem.Text = "フローティング";
			this.フローティングToolStripMenuItem.Click += new System.EventHandler(this.フローティングToolStripMenuItem_Click);
			// 
			// MagicForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "MagicForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
