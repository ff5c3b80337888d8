/*
 * Draws a one-minute seconds dial that moves one step per timer tick, in one of four styles: a
 * hand from the centre, a hand reaching past the face, a pie outline, or a filled pie sector.
 * Setting NowMoving to true creates a WinForms timer on first use. Its Tick handler paints the
 * current second on a fresh Graphics and then advances CurrentSecond, which wraps within 0..59
 * under a lock it shares with the disposing flag. OnPaint calls whichever drawing routine the
 * OnPaintMethod setter stored as a delegate, so that setter must run before the first paint, as
 * the constructor ensures. Every FlashSpan-th second, counting from zero, is drawn in the flash
 * color instead of ForeColor.
 */
namespace Norterex.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// 時計を表示する。
	/// </summary>
	/// 
	public class ClockBoxSecond : UserControl
	{
		#region 定数、列挙型
		/// <summary>
		/// A full turn in radians as a float, so second s maps to angle pai2*s/60; s = 15 gives
		/// π/2, the 3 o'clock position.
		/// </summary>
		private const float pai2 = 2f*(float)Math.PI;
		#endregion
		#region メンバ変数
		#region フィールド
		/// <summary>
		/// Created only when NowMoving first switches to true, and released in DisposeItems.
		/// </summary>
		private System.Windows.Forms.Timer _timer;

		/// <summary>
		/// _brushFace and _penFace use ForeColor, while _brushFace2 and _penFace2 use ColorFlash;
		/// the ForeColor and ColorFlash setters rebuild the matching pair, with 2-pixel pens and
		/// bevel joins.
		/// </summary>
		private System.Drawing.SolidBrush _brushFace;
		private System.Drawing.SolidBrush _brushFace2;
		private System.Drawing.SolidBrush _brushBack;
		private System.Drawing.Pen _penFace;
		private System.Drawing.Pen _penFace2;
		private System.Drawing.Color _colorFace2;
		/// <summary>
		/// The face rectangle is the client area inset by one pixel on each side and is recomputed
		/// on resize; at the default 24x24 size it is (1,1,22,22).
		/// </summary>
		private System.Drawing.Rectangle _rectBack;

		/// <summary>
		/// Drawing routine chosen by the OnPaintMethod setter and invoked from OnPaint.
		/// </summary>
		private OnPaintDelegete _onPaintdele;

		/// <summary>
		/// Guards _currentSecond and _nowDisposing.
		/// </summary>
		private readonly object sync = new object();
		/// <summary>
		/// Milliseconds for a full turn; the timer interval is one sixtieth of this when moving
		/// starts.
		/// </summary>
		private int _aroundTime;
		private bool _nowMoving;
		/// <summary>
		/// Second drawn by the next paint, kept within 0..59 by the CurrentSecond setter.
		/// </summary>
		private int _currentSecond;
		private OnPaintMethod _onPaintMethod;
		/// <summary>
		/// Flash period in seconds, clamped to 1..59 by FlashSpan.
		/// </summary>
		private int _flashSpan;

		private bool _nowDisposing;

		#endregion
		#region コンポーネント
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region デリゲート
		/// <summary>
		/// Signature shared by the four drawing routines.
		/// </summary>
		private delegate void OnPaintDelegete(Graphics g);
		#endregion	
		#endregion

		#region IDisposable パターン
		protected override void Dispose( bool disposing )
		{
			// The flag is raised first so a Tick arriving while resources are being released does
			// not paint with them; raising it also pushes the timer interval to Int32.MaxValue.
			this.NowDisposing = true;
			// Releases the timer and brushes whatever the value of disposing, before the
			// components and the base control are disposed.
			this.DisposeItems();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		public ClockBoxSecond()
		{
			// Double-buffered user painting; AllPaintingInWmPaint skips the separate background
			// erase.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.InitializeComponent();
			this._nowMoving = false;
			// Defaults to one minute per turn, which gives a 1000 ms tick once moving.
			this._aroundTime = 60 * 1000;
			this._currentSecond = 0;
			this.BackColor = Color.FromKnownColor(KnownColor.WhiteSmoke);
			this.ForeColor = Color.DimGray;
			// The ForeColor and ColorFlash setters create the face and flash brushes and pens, so
			// the drawing routines can use them from here on.
			this.ColorFlash = Color.Chartreuse;
			// Because _onPaintdele is still null, this setter always builds the delegate here, and
			// OnPaint depends on it.
			this.OnPaintMethod = OnPaintMethod.FillPie;
			this.FlashSpan = 5;
			this.NowDisposing = false;

			this.CreateRectBack();
		}

		private void CreateTimer()
		{
			this._timer = new Timer();
			this._timer.Tick += new EventHandler(_timer_Tick);
		}
		private void _timer_Tick(object sender, EventArgs e)
		{
			#region
			if(!this.NowDisposing)
			{
				// Paints straight onto a new Graphics instead of invalidating. The second is
				// advanced only after drawing, so the first tick after starting shows the value
				// CurrentSecond already held.
				using(Graphics g = this.CreateGraphics())
				{
					this.InvokePaint(this,new PaintEventArgs(g,this.ClientRectangle));
				}
				// The setter wraps, so 59 + 1 becomes 0 and the next paint starts the dial over.
				this.CurrentSecond++;
			}
			#endregion
		}
		/// <summary>
		/// 一周するのにかかる時間をミリ秒で格納する。
		/// </summary>
		public int AroundTime{get{return this._aroundTime;}set{this._aroundTime = value;}}
		/// <summary>
		/// Designer hook: this and the other ShouldSerialize methods return true only when the
		/// property differs from the value set in the constructor.
		/// </summary>
		public bool ShouldSerializeAroundTime()
		{
			return this._aroundTime != 60000;
		}
		public bool NowMoving
		{
			set
			{
				// Starts only on a false-to-true change; setting true while already moving leaves
				// the running timer and its interval alone.
				if(!this._nowMoving && value != false)
				{
					if(this._timer == null)
					{
						this.CreateTimer();
					}
					// The interval is fixed here from AroundTime: 60000 gives 1000 ms per step,
					// and 30 would give 0, which is raised to 1 ms.
					this._timer.Interval = Math.Max(1,this._aroundTime/60);
					this._timer.Start();
				}
				else
				{
					// Stops only on a true-to-false change; the timer object is kept for a later
					// restart.
					if(this._nowMoving && value == false)
					{
						this._timer.Stop();
					}
				}
				this._nowMoving = value;
			}
			get
			{
				return this._nowMoving;
			}
		}
		public bool ShouldSerializeNowMoving()
		{
			return this._nowMoving;
		}
		public int CurrentSecond 
		{	
			get
			{
				int value;
				lock(this.sync)
				{
					value = this._currentSecond;
				}
				return value;
			}
			set
			{
				lock(this.sync)
				{
					// Negative input becomes 0, and anything else is taken modulo 60, so 125
					// becomes 5.
					if(value < 0)
					{
						this._currentSecond = 0;
					}
					else
					{
						this._currentSecond = value%60;
					}
				}
			}
		}
		public bool ShouldSerializeCurrentSecond()
		{
			return (this._currentSecond != 0)?true:false;
		}
		public OnPaintMethod OnPaintMethod
		{
			set
			{
				// Rebuilds the delegate when the style changes or none exists yet; a value outside
				// the four cases is stored but keeps the previous delegate.
				if(this._onPaintMethod != value || this._onPaintdele == null)
				{
					switch(value)
					{
						case OnPaintMethod.DrawLine:
							this._onPaintdele = new OnPaintDelegete(this.OnPaintWithDrawLine);
							break;
						case OnPaintMethod.DrawPie:
							this._onPaintdele = new OnPaintDelegete(this.OnPaintWithDrawPie);
							break;
						case OnPaintMethod.FillPie:
							this._onPaintdele = new OnPaintDelegete(this.OnPaintWithFillPie);
							break;
						case OnPaintMethod.DrawLine2:
							this._onPaintdele = new OnPaintDelegete(this.OnPaintWithDrawLine2);
							break;
					}
				}
				this._onPaintMethod = value;
			}
			get
			{
				return this._onPaintMethod;
			}

		}
		public bool ShouldSerializeOnPaintMethod()
		{
			return (this._onPaintMethod != OnPaintMethod.FillPie)?true:false;
		}

		public override Color ForeColor
		{
			set
			{
				base.ForeColor = value;
				// Rebuilds the ForeColor brush and pen so the next paint uses the new color.
				this.CreateFaceBrush();
			}
			get
			{
				return base.ForeColor;
			}
		}
		public bool ShouldSerializeForeColor()
		{
			return (this.ForeColor != Color.DimGray)?true:false;
		}
		public Color ColorFlash
		{
			set
			{
				this._colorFace2 = value;
				this.CreateFaceBrush2();
			}
			get
			{
				return this._colorFace2;
			}
		}
		public bool ShouldSerializeColorFlash()
		{
			return (this._colorFace2 != Color.Chartreuse)?true:false;
		}
		public int FlashSpan
		{
			set
			{
				// Clamped to 1..59 so the modulo test in the drawing routines never divides by
				// zero: 0 or a negative value becomes 1, and 75 becomes 59.
				if(value < 1)
				{
					value = 1;
				}
				else if(value > 59)
				{
					value = 59;
				}
				this._flashSpan = value;
			}
			get
			{
				return this._flashSpan;
			}
		}
		public bool ShouldSerializeFlashSpan()
		{
			return (this._flashSpan != 5)?true:false;
		}
		
		private bool NowDisposing
		{
			get
			{
				bool value;
				lock(this.sync)
				{
					value = this._nowDisposing;
				}
				return value;
			}
			set
			{
				lock(this.sync)
				{
					// Only the first switch to true, with a timer present, moves the interval to
					// Int32.MaxValue, so no further tick falls due before the timer is released.
					if(value && !this._nowDisposing && this._timer != null)
					{
						this._timer.Interval = Int32.MaxValue;
					}
					this._nowDisposing = value;
				}
			}
		}
		protected override Size DefaultSize{get{return new Size(24,24);}}
		#region create GDI objects
		private void CreateFaceBrush()
		{
			if(this._brushFace != null)
			{
				this._brushFace.Dispose();
				this._brushFace = null;
			}
			this._brushFace = new SolidBrush(this.ForeColor);
			this._penFace = new Pen(this.ForeColor);
			this._penFace.Width = 2;
			this._penFace.LineJoin = LineJoin.Bevel;
		}
		private void CreateFaceBrush2()
		{
			if(this._brushFace2 != null)
			{
				this._brushFace2.Dispose();
				this._brushFace2 = null;
			}
			this._brushFace2 = new SolidBrush(this.ColorFlash);
			this._penFace2 = new Pen(this.ColorFlash);
			this._penFace2.Width = 2;
			this._penFace2.LineJoin = LineJoin.Bevel;
		}
		private void CreateBackBrush()
		{
			if(this._brushBack != null)
			{
				this._brushBack.Dispose();
				this._brushBack = null;
			}
			this._brushBack = new SolidBrush(this.BackColor);
		}
		private void CreateRectBack()
		{
			this._rectBack = this.ClientRectangle;
			this._rectBack.X += 1;
			this._rectBack.Y += 1;
			this._rectBack.Width-=2;
			this._rectBack.Height-=2;
		}
		#endregion
		/// <summary>
		/// Frees the timer and the background and face brushes, nulling each field so that a
		/// repeated call skips it.
		/// </summary>
		private void DisposeItems()
		{
			if(this._timer != null)
			{
				this._timer.Dispose();
				this._timer = null;
			}
			if(this._brushBack != null)
			{
				this._brushBack.Dispose();
				this._brushBack = null;
			}
			if(this._brushFace != null)
			{
				this._brushFace.Dispose();
				this._brushFace = null;
			}
		}
		/// <summary>
		/// Keeps the face rectangle matched to the new client size before the base handler raises
		/// Resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			this.CreateRectBack();
			base.OnResize (e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// All drawing goes through the routine chosen by OnPaintMethod; nothing paints a
			// background here, so each routine clears where it needs to.
			this._onPaintdele(g);
		}
		private void OnPaintWithDrawLine(Graphics g)
		{
			int currentSecond = this.CurrentSecond;
			// Clockwise angle from 12 o'clock: second 15 gives π/2 and second 30 gives π.
			float angle = ClockBoxSecond.pai2 * currentSecond/60;
			// Both radii come from the face width, so the centre sits half the width in from the
			// face's left and top edges.
			float radius1 = this._rectBack.Width/2f;
			float radius2 = this._rectBack.Width/2f;
			PointF centerPoint = new PointF(radius1+this._rectBack.Left,radius2+this._rectBack.Top);
			// X uses sine and Y uses negated cosine because screen Y grows downward: at second 0
			// the end point is straight above the centre, and at second 15 it is straight to the
			// right.
			PointF endPoint = new PointF((float)(radius1 * Math.Sin(angle))+centerPoint.X,(float)( - radius2 * Math.Cos(angle))+centerPoint.Y);
			g.PixelOffsetMode = PixelOffsetMode.Half;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.Clear(this.BackColor);
			// Flash seconds are those divisible by FlashSpan, including 0; with the default of 5
			// they are 0, 5, 10 and so on.
			if(currentSecond % this._flashSpan == 0)
			{
				g.DrawLine(this._penFace2,centerPoint,endPoint);
			}
			else
			{
				g.DrawLine(this._penFace,centerPoint,endPoint);
			}
		}
		private void OnPaintWithDrawLine2(Graphics g)
		{
			int currentSecond = this.CurrentSecond;
			float angle = ClockBoxSecond.pai2 * currentSecond/60;
			float radius1 = this._rectBack.Width/2f;
			float radius2 = this._rectBack.Width/2f;
			PointF centerPoint = new PointF(radius1+this._rectBack.Left,radius2+this._rectBack.Top);
			// Twice the radius, so this hand runs past the face circle toward the control's edges.
			PointF endPoint = new PointF((float)(2*radius1 * Math.Sin(angle))+centerPoint.X,(float)(-2*radius2 * Math.Cos(angle))+centerPoint.Y);
			g.PixelOffsetMode = PixelOffsetMode.Half;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.Clear(this.BackColor);
			if(currentSecond % this._flashSpan == 0)
			{
				g.DrawLine(this._penFace2,centerPoint,endPoint);
			}
			else
			{
				g.DrawLine(this._penFace,centerPoint,endPoint);
			}
		}
		private void OnPaintWithFillPie(Graphics g)
		{
			int currentSecond = this.CurrentSecond;
			// At second 0 the face is only cleared, so each minute starts empty.
			if(currentSecond == 0)
			{
				g.Clear(this.BackColor);
			}
			else
			{
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				// Integer arithmetic gives 6 degrees per second before the float conversion;
				// second 15 gives 90 degrees, swept clockwise from -90, which is 12 o'clock.
				float angle = currentSecond*360/60;
				// Only flash seconds clear first; other seconds fill over what is already drawn.
				if(currentSecond % this._flashSpan == 0)
				{
					g.Clear(this.BackColor);
					g.FillPie(this._brushFace2,this._rectBack,-90,angle);
				}
				else
				{
					g.FillPie(this._brushFace,this._rectBack,-90,angle);
				}
			}
		}
		private void OnPaintWithDrawPie(Graphics g)
		{
			int currentSecond = this.CurrentSecond;
			if(currentSecond == 0)
			{
				g.Clear(this.BackColor);
			}
			else
			{
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				float angle = currentSecond*360/60;
				// Unlike the filled style, both branches clear first, because an outline does not
				// cover the previous one.
				if(currentSecond % this._flashSpan == 0)
				{
					g.Clear(this.BackColor);
					g.DrawPie(this._penFace2,this._rectBack,-90,angle);
				}
				else
				{
					g.Clear(this.BackColor);
					g.DrawPie(this._penFace,this._rectBack,-90,angle);
				}
			}
		}
		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. 
		/// </summary> 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion 	
	}
}
