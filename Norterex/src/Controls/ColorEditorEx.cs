/*
 * Lets a user pick a color from a custom grid, a sorted list of predefined colors, a recent-colors
 * list or the standard color dialog, and sends each pick through the Color property. The Color
 * setter swaps an unnamed ARGB value for a matching predefined color, updates the swatch and name
 * box, and may push the value back through the editor context's property descriptor. A
 * double-click or Enter commits the color: it moves to the top of the recent list, is recorded,
 * raises ColorCommit and then closes or hands back the dropdown. SetEditorService and SetUIParent
 * must be called beforehand for that last step to reach a dropdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Norterex.Controls {
	public class ColorEditorEx : UserControl, IUITypeEditorItem {
		/// <summary>
		/// 設計に使う変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TextBox textBoxColorValue;
		private System.Windows.Forms.Panel panelBackColor;
		private System.Windows.Forms.Label labelColorValue;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelKnownColor;
		private ListBoxForColor listKnownColor;
		private System.Windows.Forms.Button buttonBaseDialog;
		private ColorSelectGrid colorSelectGrid1;
		private System.Windows.Forms.Label label3;
		private ListBoxForColor listRecentColor;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.textBoxColorValue = new System.Windows.Forms.TextBox();
			this.panelBackColor = new System.Windows.Forms.Panel();
			this.labelColorValue = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labelKnownColor = new System.Windows.Forms.Label();
			this.buttonBaseDialog = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.colorSelectGrid1 = new Norterex.Controls.ColorSelectGrid();
			this.listRecentColor = new Norterex.Controls.ListBoxForColor();
			this.listKnownColor = new Norterex.Controls.ListBoxForColor();
			this.panelBackColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxColorValue
			// 
			this.textBoxColorValue.Location = new System.Drawing.Point(74, 173);
			this.textBoxColorValue.Name = "textBoxColorValue";
			this.textBoxColorValue.ReadOnly = true;
			this.textBoxColorValue.Size = new System.Drawing.Size(88, 19);
			this.textBoxColorValue.TabIndex = 16;
			this.textBoxColorValue.TabStop = false;
			// 
			// panelBackColor
			// 
			this.panelBackColor.Controls.Add(this.labelColorValue);
			this.panelBackColor.Location = new System.Drawing.Point(48, 173);
			this.panelBackColor.Name = "panelBackColor";
			this.panelBackColor.Size = new System.Drawing.Size(24, 20);
			this.panelBackColor.TabIndex = 15;
			// 
			// labelColorValue
			// 
			this.labelColorValue.Location = new System.Drawing.Point(7, 5);
			this.labelColorValue.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
			this.labelColorValue.Name = "labelColorValue";
			this.labelColorValue.Size = new System.Drawing.Size(10, 10);
			this.labelColorValue.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(2, 178);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 12);
			this.label2.TabIndex = 14;
			this.label2.Text = "現在値";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 13;
			this.label1.Text = "カスタム";
			// 
			// labelKnownColor
			// 
			this.labelKnownColor.AutoSize = true;
			this.labelKnownColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelKnownColor.Location = new System.Drawing.Point(167, 3);
			this.labelKnownColor.Name = "labelKnownColor";
			this.labelKnownColor.Size = new System.Drawing.Size(125, 12);
			this.labelKnownColor.TabIndex = 12;
			this.labelKnownColor.Text = "定義済み(Web+システム)";
			// 
			// buttonBaseDialog
			// 
			this.buttonBaseDialog.Location = new System.Drawing.Point(167, 170);
			this.buttonBaseDialog.Name = "buttonBaseDialog";
			this.buttonBaseDialog.Size = new System.Drawing.Size(125, 22);
			this.buttonBaseDialog.TabIndex = 3;
			this.buttonBaseDialog.Text = "標準ダイアログを表示";
			this.buttonBaseDialog.UseVisualStyleBackColor = true;
			this.buttonBaseDialog.Click += new System.EventHandler(this.button1_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(167, 107);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(83, 12);
			this.label3.TabIndex = 12;
			this.label3.Text = "最近使用した色";
			// 
			// colorSelectGrid1
			// 
			this.colorSelectGrid1.Location = new System.Drawing.Point(4, 16);
			this.colorSelectGrid1.Name = "colorSelectGrid1";
			this.colorSelectGrid1.Size = new System.Drawing.Size(160, 150);
			this.colorSelectGrid1.TabIndex = 0;
			this.colorSelectGrid1.ColorChanged += new Norterex.Controls.ColorChangedEventHandler(this.colorSelectPanel1_ColorChanged);
			// 
			// listRecentColor
			// 
			this.listRecentColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listRecentColor.FormattingEnabled = true;
			this.listRecentColor.ItemHeight = 12;
			this.listRecentColor.Location = new System.Drawing.Point(167, 122);
			this.listRecentColor.Name = "listRecentColor";
			this.listRecentColor.Size = new System.Drawing.Size(125, 40);
			this.listRecentColor.TabIndex = 2;
			this.listRecentColor.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// listKnownColor
			// 
			this.listKnownColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listKnownColor.FormattingEnabled = true;
			this.listKnownColor.ItemHeight = 12;
			this.listKnownColor.Location = new System.Drawing.Point(167, 16);
			this.listKnownColor.Name = "listKnownColor";
			this.listKnownColor.Size = new System.Drawing.Size(125, 88);
			this.listKnownColor.TabIndex = 1;
			this.listKnownColor.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// ColorEditorEx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.colorSelectGrid1);
			this.Controls.Add(this.textBoxColorValue);
			this.Controls.Add(this.panelBackColor);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.labelKnownColor);
			this.Controls.Add(this.listRecentColor);
			this.Controls.Add(this.listKnownColor);
			this.Controls.Add(this.buttonBaseDialog);
			this.Name = "ColorEditorEx";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Size = new System.Drawing.Size(297, 198);
			this.panelBackColor.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #region Parameters

        /// <summary>
        /// Last non-empty color accepted by the Color setter; an empty value updates the display
        /// but leaves this unchanged.
        /// </summary>
        private Color _col;

        /// <summary>
        /// Maps ARGB to the first non-system KnownColor with that value, shared by every instance
        /// and built on first need.
        /// </summary>
        private static Dictionary<int, KnownColor> _namedColors;

        /// <summary>
        /// One dialog instance, reused for each click of the standard-dialog button.
        /// </summary>
        ColorDialog _cdl;
        IWindowsFormsEditorService _uiSvc;
        ITypeDescriptorContext _uiContext;
        Control _uiPControl;
        IUITypeEditorItem _uiParent;

        event ColorCommitEventHandler _colorCommit;

        public event ColorCommitEventHandler ColorCommit {
            add { _colorCommit += value; }
            remove { _colorCommit -= value; }
        }
        #endregion

        /// <summary>
        /// Orders KnownColor values by hue/40 + brightness + saturation, placing every system color
        /// after every non-system color. Example: pure red gives 0 + 0.5 + 1 = 1.5 and pure blue
        /// 240/40 + 0.5 + 1 = 7.5, so red sorts first.
        /// </summary>
        internal class ColComp : IComparer {

            public int Compare(object x, object y) {
                var a = (KnownColor)x;
                var b = (KnownColor)y;
                var ca = Color.FromKnownColor(a);
                var cb = Color.FromKnownColor(b);

                var va = (ca.GetHue() / 40) + ca.GetBrightness() + ca.GetSaturation();
                var vb = (cb.GetHue() / 40) + cb.GetBrightness() + cb.GetSaturation();

                // Each group is ranked by the same key; a mixed pair is decided by group alone.
                if (ca.IsSystemColor || cb.IsSystemColor) {
                    if (ca.IsSystemColor && cb.IsSystemColor) {
                        if (va == vb) return 0;
                        else if (va > vb) return 1;
                        else return -1;
                    }
                    else if (ca.IsSystemColor) return 1;
                    else return -1;
                }
                else {
                    if (va == vb) return 0;
                    else if (va > vb) return 1;
                    else return -1;
                }
            }
        }

        public ColorEditorEx() {
            InitializeComponent();

            this.SuspendLayout();

            _cdl = new ColorDialog();

            //色定義を取得してソートする
            var c = (KnownColor[])Enum.GetValues(typeof(KnownColor));
            // The sorted array only sets the display order of the list; the dictionary below is
            // filled in enum order.
            Array.Sort(c, new ColComp());

            //定義済み色の辞書が無い場合は作る
            if (_namedColors == null || _namedColors.Count == 0)
                CreateNamedColors();

            //リストボックスにリスト追加
            foreach (KnownColor kc in c) {
                var c2 = Color.FromKnownColor(kc);
                listKnownColor.Items.Add(c2);
            }

            //最近点取ったもの表示
            foreach (var c1 in RecentDataForColor.GetAll()) {
                listRecentColor.Items.Add(c1);
            }

            //イベント追加
            listKnownColor.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            listRecentColor.SelectedIndexChanged += new EventHandler(listRecentColor_SelectedIndexChanged);

            panelBackColor.BackColor = Color.Black;
            panelBackColor.Click += new EventHandler(panelBackColor_Click);
            labelColorValue.Click += new EventHandler(panelBackColor_Click);
            listKnownColor.DoubleClick += new EventHandler(EventDoubleClick);
            listRecentColor.DoubleClick += new EventHandler(EventDoubleClick);
            colorSelectGrid1.DoubleClick += new EventHandler(EventDoubleClick);
            listKnownColor.KeyDown += new KeyEventHandler(EventKeyDown);
            listRecentColor.KeyDown += new KeyEventHandler(EventKeyDown);
            colorSelectGrid1.KeyDown += new KeyEventHandler(EventKeyDown);
            this.ResumeLayout();
        }

        /// <summary>
        /// 定義済み色の辞書を作る
        /// </summary>
        static void CreateNamedColors() {
            // Enum order decides ties, so when two known colors share an ARGB value the earlier
            // one keeps the entry.
            _namedColors = new Dictionary<int, KnownColor>();

            foreach (KnownColor kc in Enum.GetValues(typeof(KnownColor))) {
                var c = Color.FromKnownColor(kc);
                // System colors are skipped because their value depends on the current theme and
                // they cannot stand for a fixed ARGB.
                if (!c.IsSystemColor) {
                    //名前付け可能な色
                    var i = c.ToArgb();
                    if (!_namedColors.ContainsKey(i)) {
                        _namedColors.Add(i, kc);
                    }
                }
            }
        }

        /// <summary>
        /// Matches the size set in InitializeComponent so the designer does not persist it.
        /// </summary>
        protected override Size DefaultSize {
            get {
                return new Size(297, 198);
            }
        }

        /// <summary>
        /// Builds the dictionary if needed, then reports whether the ARGB value has a non-system
        /// predefined name.
        /// </summary>
        public static bool IsNamedColor(int argb) {

            if (_namedColors == null || _namedColors.Count == 0)
                CreateNamedColors();

            if (_namedColors.ContainsKey(argb))
                return true;

            return false;
        }

        /// <summary>
        /// Returns KnownColor.Transparent when nothing matches, so that result alone cannot tell a
        /// missing match from a real Transparent; check IsNamedColor first.
        /// </summary>
        public static KnownColor GetNamedColor(int argb) {

            if (_namedColors == null || _namedColors.Count == 0)
                CreateNamedColors();

            if (_namedColors.ContainsKey(argb))
                return _namedColors[argb];

            return KnownColor.Transparent;
        }


        /// <summary>
        /// Only Enter commits; other keys keep their normal effect on the list or grid.
        /// </summary>
        private void EventKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                OnCommit(sender);
        }

        private void EventDoubleClick(object sender, EventArgs e) {
            OnCommit(sender);
        }


        private void OnCommit(object sender) {

            // The color is captured before it is moved to the top and assigned again afterwards,
            // because editing the list can change the selection and its handler would otherwise
            // overwrite Color.
            if (listRecentColor.Items != null && listRecentColor.Items.Contains(Color)) {
                var i = listRecentColor.Items.IndexOf(Color);
                if (i != 0) {
                    var col = this.Color;
                    listRecentColor.Items.RemoveAt(i);
                    listRecentColor.Items.Insert(0, col);
                    this.Color = col;
                }
            }
            else
                listRecentColor.Items.Insert(0, Color);

            if (!Color.IsEmpty)
                RecentDataForColor.Add(Color);

            // Selecting the top entry keeps the highlight on the color just committed.
            listRecentColor.SetSelected(0, true);


            if (_colorCommit != null)
                _colorCommit(this, new ColorChangedEventArgs(Color));

            // With a parent editor control, that control is shown in the dropdown again instead of
            // the dropdown being closed.
            if (_uiPControl != null && _uiSvc != null)
                _uiSvc.DropDownControl(_uiPControl);
            else if (_uiSvc != null)
                _uiSvc.CloseDropDown();
        }

        /// <summary>
        /// Toggles the swatch background between black and white so the color square inside can be
        /// judged against either.
        /// </summary>
        void panelBackColor_Click(object sender, EventArgs e) {

            if (panelBackColor.BackColor == Color.Black) {
                panelBackColor.BackColor = Color.White;
            }
            else
                panelBackColor.BackColor = Color.Black;

        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e) {

            // Reads only the predefined list, even when wired to the recent list as well.
            if (listKnownColor.SelectedItem != null) {
                var c = (Color)listKnownColor.SelectedItem;

                Color = c;
            }
        }

        private void listRecentColor_SelectedIndexChanged(object sender, EventArgs e) {
            if (listRecentColor.SelectedItem != null) {
                var c = (Color)listRecentColor.SelectedItem;

                Color c2;

                // Rebuilds the color from its known color or bare ARGB. The comparison below then
                // skips a redundant assignment when the selection only echoes the current color.
                if (c.IsKnownColor)
                    c2 = Color.FromKnownColor(c.ToKnownColor());
                else
                    //名前なし色
                    c2 = Color.FromArgb(c.ToArgb());


                if (!object.Equals(this.Color, c2))
                    this.Color = c2;

            }
        }

        [DefaultValue(typeof(Color), "Black")]
        public Color Color {
            get {
                return _col;
            }
            set {
                //定義済み色なら定義済み色
                Color c;
                // An unnamed color whose ARGB matches a predefined color becomes that predefined
                // color. For example, FromArgb of red's value displays as "Red" rather than a hex
                // name.
                if (!value.IsKnownColor) {
                    if (_namedColors.ContainsKey(value.ToArgb()))
                        c = Color.FromKnownColor(_namedColors[value.ToArgb()]);
                    else
                        c = value;//それ以外
                }
                else
                    c = value;

                if (!c.IsEmpty)
                    _col = c;

                labelColorValue.BackColor = c;
                textBoxColorValue.Text = c.Name;

                // Write-back needs an editor context with a property descriptor; without one the
                // setter only updates the control.
                if (_uiContext != null && _uiContext.PropertyDescriptor != null) {
                    //値を再設定
                    var obj = _uiContext.Instance;
                    Color cv;
                    try {
                        cv = (Color)_uiContext.PropertyDescriptor.GetValue(obj);
                    }
                    catch (Exception) {
                        // If the current value cannot be read as a Color, the setter stops without
                        // writing anything.
                        return;
                    }

                    // SetValue runs only for a non-null instance whose read value equals the
                    // stored color, and any exception it throws is ignored.
                    if (obj != null && object.Equals(cv, this.Color)) {
                        try {
                            _uiContext.PropertyDescriptor.SetValue(obj, Color);
                        }
                        catch (Exception) {

                        }
                    }
                }
            }
        }

        private void colorSelectPanel1_ColorChanged(object sender, ColorChangedEventArgs e) {
            this.Color = e.Color;
        }

        /// <summary>
        /// Only an OK result changes the color; cancelling leaves it as it was.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            if (_cdl.ShowDialog(this) == DialogResult.OK)
                this.Color = _cdl.Color;
        }

        public void SetUIParent(Control uipc) {

            // A control that does not implement IUITypeEditorItem clears any earlier parent, so
            // commit then closes the dropdown instead of re-showing a parent.
            if (uipc is IUITypeEditorItem) {
                _uiPControl = uipc;
                _uiParent = uipc as IUITypeEditorItem;
            }
            else {
                _uiPControl = null;
                _uiParent = null;
            }
        }

        /// <summary>
        /// Stores the service and context used by the Color setter's write-back and by the dropdown
        /// handling on commit; either may be null.
        /// </summary>
        public void SetEditorService(System.Windows.Forms.Design.IWindowsFormsEditorService svc, ITypeDescriptorContext context) {

            _uiContext = context;
            _uiSvc = svc;
        }
    }
}
