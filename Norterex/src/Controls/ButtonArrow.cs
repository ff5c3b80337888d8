/*
 * Draws a filled arrow on a standard button: a triangle for the head and a rectangle for the
 * shaft, pointing up, down, left or right. CalcSize recomputes both shapes from the current size
 * and direction whenever either changes. OnPaint fills them over the painted button face, with a
 * separate brush when the button is disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace Norterex.Controls {

	public class ButtonArrow: System.Windows.Forms.Button {

		System.ComponentModel.IContainer components;

		/// <summary>
		/// _brush paints the enabled arrow and follows ForeColor once that is set; _brush2 paints
		/// the disabled arrow.
		/// </summary>
		private Brush _brush, _brush2;
		private Pen _pen;
		private Point[] _pl;
		private Point[] _pl2;
		private Rectangle _rect;
		private Allowtype _type;
		
		/// <summary>
		/// 使用されているリソースに後始末をします。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード・エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public enum Allowtype {
			Up,Down,Left,Right,
		}





		public ButtonArrow() {
			this.InitializeComponent();
			this._type = Allowtype.Up;
			this._pl = new Point[3];
			this._pl2 = new Point[7];
			this._pen = new Pen(this.ForeColor);
			this._brush = new SolidBrush(Color.FromKnownColor(KnownColor.ControlText));
			this._brush2 = new SolidBrush(Color.FromKnownColor(KnownColor.InactiveCaptionText));
			// Sizes the shapes for the base Button's starting size; OnSizeChanged redoes this
			// whenever the size changes.
			CalcSize();
		}

		[System.ComponentModel.Browsable(true)]
		public Allowtype AllowType {
			get {
				return this._type;
			}
			set {
				this._type = value;
				CalcSize();
				this.Invalidate(true);
			}
		}

		#region override

		public override string Text {
			get {
				return base.Text;
			}
			// Assignments are dropped, so no caption can be set through this type.
			set {
			}
		}

		public override Color ForeColor {
			get {
				return base.ForeColor;
			}
			set {
				// Replaces the brush and pen so the next paint uses the new color.
				this._brush = new SolidBrush(value);
				this._pen = new Pen(value);
				base.ForeColor = value;
			}
		}
		#endregion

		/// <summary>
		/// tip, headBase and shaftEnd hold the tip, the head base line and the shaft end along the
		/// arrow's axis. Up with 30x24 gives tip (15,4), base (6,15)-(23,15), and shaft
		/// LTRB(11,14,18,19). The shaft is Width-23 wide, so it starts one pixel inside the head.
		/// </summary>
		private void CalcSize() {
			int tip, headBase, shaftEnd;
			if (this._type == Allowtype.Up) {
				tip = 4;
				headBase = this.Height - (this.Height / 3) - 1;
				shaftEnd = this.Height - 5;
				this._pl[0] = new Point(this.Width / 2, tip);
				this._pl[1] = new Point(6, headBase);
				this._pl[2] = new Point(this.Width - 7, headBase);
				this._rect = Rectangle.FromLTRB(11, headBase - 1, this.Width - 12, shaftEnd);

			} else if (this._type == Allowtype.Down) {
				// Down with 30x24: tip y 19, head base y 9, triangle (15,19),(6,9),(23,9), shaft
				// LTRB(11,4,18,10), reaching one pixel into the head.
				tip = this.Height - 5;
				headBase = 1 + (this.Height / 3);
				shaftEnd = 4;
				this._pl[0] = new Point(this.Width / 2, tip);
				this._pl[1] = new Point(6, headBase);
				this._pl[2] = new Point(this.Width - 7, headBase);
				this._rect = Rectangle.FromLTRB(11, shaftEnd, this.Width - 12, headBase + 1);
			} else if (this._type == Allowtype.Right) {
				// Right with 30x24: tip x 25, head base x 11, triangle (25,12),(11,6),(11,17),
				// shaft LTRB(4,9,12,14). Horizontal shafts use fixed insets of 9 and 10 from top
				// and bottom instead of the 11 and 12 of vertical ones.
				tip = this.Width - 5;
				headBase = 1 + (this.Width / 3);
				shaftEnd = 4;
				this._pl[0] = new Point(tip, this.Height / 2);
				this._pl[1] = new Point(headBase, 6);
				this._pl[2] = new Point(headBase, this.Height - 7);
				this._rect = Rectangle.FromLTRB(shaftEnd, 9, headBase + 1, this.Height - 10);

			} else {
				// Any value other than Up, Down or Right lands here as Left; with 30x24 the
				// triangle is (4,12),(19,6),(19,17) and the shaft LTRB(18,9,25,14).
				tip = 4;
				headBase = this.Width - (this.Width / 3) - 1;
				shaftEnd = this.Width - 5;
				this._pl[0] = new Point(tip, this.Height / 2);
				this._pl[1] = new Point(headBase, 6);
				this._pl[2] = new Point(headBase, this.Height - 7);
				this._rect = Rectangle.FromLTRB(headBase - 1, 9, shaftEnd, this.Height - 10);
			}
		}

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			this.CalcSize();
		}
		protected override void OnPaint(PaintEventArgs e) {
			// The base paints the button face first, so the arrow is drawn on top of it.
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (this.Enabled) {
				e.Graphics.FillPolygon(this._brush, this._pl);
				e.Graphics.FillRectangle(this._brush, this._rect);
			} else {
				e.Graphics.FillPolygon(this._brush2, this._pl);
				e.Graphics.FillRectangle(this._brush2, this._rect);
			}
		}
	}
}
