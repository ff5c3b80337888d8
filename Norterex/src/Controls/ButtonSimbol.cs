using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Norterex.Controls
{
	/// <summary>
	/// 記号が尻上がり風に増えてゆく勢いのあるイメージのボタンです
	/// </summary>
	public class ButtonSimbol : Button,ILinearGradientButton
	{
		private System.ComponentModel.IContainer components;
	
		#region override

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		public ButtonSimbol() {
			InitializeComponent();

			_rgnStop = new RectangleF();
			_colorFace1 = Color.WhiteSmoke;
			_colorFace2 = Color.Chartreuse;
			_colorShadow = Color.DimGray;
			_depthShadow = new SizeF(0.5f,0.5f);
			this._gradiendMode = LinearGradientMode.ForwardDiagonal;
			// Cloned so changes to alignment and flags never touch the shared GenericTypographic
			// instance.
			this._sf = StringFormat.GenericTypographic.Clone() as StringFormat;
			_sf.Alignment = StringAlignment.Center;
			_sf.LineAlignment = StringAlignment.Center;
			// NoClip lets the shadow copy, shifted by ShadowDepth, draw past the layout rectangle
			// instead of being cut off.
			_sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

			this.Text2 = "";
			this._suspend = false;
			// Off by default so the button does not take focus when clicked.
			this.Selectable = false;

			// Both brushes must exist before the first paint; DoPaintTo uses them without null
			// checks.
			this.CreateFaceBrush();
			this.CreateBackBrush();
		}
		private RectangleF _rgnStop;
	

		#region プロパティ

		public bool SuspendPaint {
			get {
				return _suspend;
			}
			// Turning suspension on repaints once, so the control shows its current state before
			// further changes stop repainting.
			set {
				if( value && !_suspend ) {
					_suspend = value;
					this.Invalidate();
				}
				_suspend = value;
			}
		}
		private bool _suspend;


		[DefaultValue( false)]
		[System.ComponentModel.Category("動作")]
		public bool Selectable {
			get {
				return this._selectable;
			}
			set {
				this.SetStyle( ControlStyles.Selectable,value);
				this._selectable = value;
			}
		}
		private bool _selectable;


		#region ブラシ

		[System.ComponentModel.Category("表示２")]
		public SizeF ShadowDepth {
			get {
				return _depthShadow;
			}
			set {
				_depthShadow = value;
				if( !_suspend ) {
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Must match the constructor default of 0.5 by 0.5, or the designer writes out an
		/// unchanged value.
		/// </summary>
		public bool ShouldSerializeShadowDepth() {
			return !_depthShadow.Equals( new SizeF( 0.5f, 0.5f ) );
		}



		[System.ComponentModel.Category("表示２")]
		public Color ColorFace1 {
			get {
				return _colorFace1;
			}
			set {
				_colorFace1 = value;
				// The gradient brush bakes in its colours, so it is rebuilt on every colour or
				// mode change.
				CreateFaceBrush();

				if( !_suspend ) {
					this.Invalidate();
				}
			}
		}
		public bool ShouldSerializeColorFace1() {
			return _colorFace1 != Color.WhiteSmoke;
		}
		/// <summary>
		/// 表面のEndColorです
		/// </summary>
		[System.ComponentModel.Category("表示２")]
		public Color ColorFace2 {
			get {
				return _colorFace2;
			}
			set {
				_colorFace2 = value;
				CreateFaceBrush();

				if( !_suspend ) {
					this.Invalidate();
				}
			}
		}
		public bool ShouldSerializeColorFace2() {
			return _colorFace2 != Color.Chartreuse;
		}

		/// <summary>
		/// 影色
		/// </summary>
		[System.ComponentModel.Category("表示２")]
		public Color ColorShadow {
			get {
				return _colorShadow;
			}
			set {
				_colorShadow = value;
				CreateBackBrush();
				if( !_suspend ) {
					this.Invalidate();
				}
			}
		}
		public bool ShouldSerializeColorShadow() {
			return _colorShadow != Color.DimGray;
		}


		[System.ComponentModel.Category("表示２")]
		public LinearGradientMode GradientMode {
			get {
				return this._gradiendMode;
			}
			set {
				this._gradiendMode = value;
				this.CreateFaceBrush();
				if( !_suspend ) {
					this.Invalidate();
				}
			}
		}
		public bool ShouldSerializeGradientMode() {
			return ( this._gradiendMode != LinearGradientMode.ForwardDiagonal);
		}
		#endregion

		#region テキスト描画
		/// <summary>
		/// 文字の配置を指定します
		/// </summary>
		public StringAlignment Align {
			get {
				return _sf.Alignment;
			}
			// Always repaints, even while SuspendPaint is set.
			set {
				_sf.Alignment = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 文字の垂直方向の配置を指定します
		/// </summary>
		public StringAlignment AlignVertical {
			get {
				return _sf.LineAlignment;
			}
			set {
				_sf.LineAlignment = value;
				this.Invalidate();
			}
		}
		public bool ShouldSerializeAlignVertical() {
			return ( _sf.LineAlignment != StringAlignment.Center );
		}
		public bool ShouldSerializeAlign() {
			return ( _sf.Alignment != StringAlignment.Center );
		}

		#endregion

		

		#endregion


		#region システムメソッドオーバーライド
		protected override Size DefaultSize {
			get {
				return new Size(32,24);
			}
		}


		public string Text2 {
			get {
				return this._text2;
			}
			// The caption lives here; Text is kept empty so the base Button never draws its own
			// text under the gradient face.
			set {
				this._text2 = value;
				this.Text = "";
				this.Invalidate();
			}
		}
		/// <summary>
		/// Always returns an empty string and swallows assignments, so any caption set through Text
		/// is lost.
		/// </summary>
		public override string Text {
			get {
				return "";
			}
			set {
				base.Text = "";
			}
		}
		#endregion

		/// <summary>
		/// 表面のブラシを作り直します
		/// </summary>
		private void CreateFaceBrush() {
			if( this._brushFace != null ) {
				this._brushFace.Dispose();
				this._brushFace = null;
				if( this._penFace != null ) {
					this._penFace.Dispose();
				}
				this._penFace = null;
			}
			// The gradient is sized to the current client area; width and height are kept at least
			// 1 because the brush constructor needs a non-empty rectangle.
			Rectangle orgRgn = new Rectangle(0,0,Math.Max(1,this.Width),Math.Max(1,this.Height));


			this._brushFace = new LinearGradientBrush( orgRgn,this._colorFace1,_colorFace2,this._gradiendMode);

			// Text is laid out in this same rectangle, so the gradient spans exactly the caption
			// area.
			_rgnStop = new RectangleF((float)orgRgn.X,(float)orgRgn.Y,(float)orgRgn.Width,(float)orgRgn.Height);


			Blend pointBlend= new Blend();
			// The colour reaches 70% of the way to ColorFace2 a quarter of the way across, then
			// eases to full at the far edge.
			pointBlend.Factors = new float[] { 0.0f, 0.7f, 1f };
			pointBlend.Positions = new float[] { 0.0f, .25f, 1f };

			this._brushFace.Blend = pointBlend;

			this._brushFace.GammaCorrection = true;

			//ペンはブラシ全体、グラデ分をブラシで持つ
			this._penFace = new Pen((Brush)this._brushFace);

		}



		/// <summary>
		/// 裏面のブラシを作り直します
		/// </summary>
		private void CreateBackBrush() {
			if( this._brushBack != null ) {
				this._brushBack.Dispose();
				this._brushBack = null;
				if( this._penBack != null ) {
					this._penBack.Dispose();
				}
				this._penBack = null;
			}
			this._brushBack = new SolidBrush(this._colorShadow);

			this._penBack = new Pen(this._brushBack);
			
		}


		/// <summary>
		/// 使ったIDisposableなアイテムを解放処分する
		/// </summary>
		private void DisposeItems() {

			if (this._brushBack!= null) {
				this._brushBack.Dispose();
				this._brushBack = null;
				if (this._penBack != null) {
					this._penBack.Dispose();
				}
				this._penBack = null;
			}
			if (this._brushFace != null) {
				this._brushFace.Dispose();
				this._brushFace = null;
				if (this._penFace != null) {
					this._penFace.Dispose();
				}
				this._penFace = null;
			}
		}


		
		#region overrideイベント

		private LinearGradientBrush _brushFace;
		private  LinearGradientMode _gradiendMode;
		private SolidBrush _brushBack;
	

		private Pen _penFace,_penBack;

		private SizeF _depthShadow;

		private StringFormat _sf;
		protected override void OnResize(EventArgs e) {
			// Rebuilds the brush because its gradient rectangle is fixed to the old size.
			this.CreateFaceBrush();
			this.Invalidate();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;

			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;

			this.DoPaintTo(g);
		}
		/// <summary>
		/// 指定したGraphicsに文字と影を描画します。
		/// </summary>
		/// <param name="g"></param>
		public void DoPaintTo(Graphics g) {

			//シャドウ有効のときはシャドウ
			if( this._depthShadow.Width!= 0 || this._depthShadow.Height!= 0 ) {
				RectangleF shadowRect = this._rgnStop;
				shadowRect.Offset(this._depthShadow.Width,this._depthShadow.Height);

				g.DrawString(this._text2,this.Font,this._brushBack, shadowRect,this._sf);
			}
			//文字
			if( this.Enabled ) {
				g.DrawString(this._text2,this.Font,this._brushFace, this._rgnStop,this._sf);
			}
		}

		private string _text2;

		private Color _colorFace1;
		private Color _colorFace2;

		private Color _colorShadow;



		#endregion


	}
}
