/*
 * Draws a small owner-painted arrow-shaped button, made of a tip, a rectangular body and a drop
 * shadow, all computed from the client size. The shadow uses a solid brush and the face uses a
 * gradient brush. Property setters and OnResize rebuild the cached geometry (_plPlay or _rgnPlay
 * for the tip, _rgnStop for the body) and the brushes before invalidating, so DoPaintTo only reads
 * those caches. Each click moves to the next entry in the Rotation list, applies that entry's
 * direction and body type, and raises ChangedPinDirection. SuspendPaint lets callers change
 * colours, gradient mode or shadow depth without an immediate repaint.
 */
namespace Norterex.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using System.Collections.Generic;

	/// <summary>
	/// Button subclass that throws away its text and paints itself: a tip (triangle, line or none)
	/// plus a rectangular body, laid out on a 10 by 10 grid of the client area.
	/// </summary>
	public class ButtonPin : Button, ILinearGradientButton
	{
		/// <summary>
		/// One step of the click cycle: a direction paired with the body style to show while that
		/// direction is active.
		/// </summary>
		public class PinRotation
		{
			internal PinDirection dire;
			internal PinBodyType btype;
			public PinRotation(PinDirection dir, PinBodyType body)
			{
				btype = body;
				dire = dir;
			}
		}

		/// <summary>
		/// None paints no body, Fill fills the body rectangle, and Draw strokes its outline. With
		/// the Rectangle top type, None falls into the fill branch in DoPaintTo.
		/// </summary>
		public enum PinBodyType
		{
			None = 0, Fill, Draw
		}


		public enum PinDirection
		{
			Top, Bottom, Left, Right
		}

		/// <summary>
		/// Linear moves the triangle's base corners inward by 3.5 grid units. TriangleDouble paints
		/// a second tip moved by _topHeight. Rectangle paints only a square body and no tip.
		/// </summary>
		public enum PinTopType
		{
			Linear, Triangle, TriangleDouble, Rectangle
		}
		/// <summary>
		/// Tip shape used only when the triangle's base is 4 pixels wide or less. It then holds a
		/// 1-pixel shaft plus a 1-pixel crossbar.
		/// </summary>
		private Region _rgnPlay;
		/// <summary>
		/// Body rectangle in client coordinates, set by CreatePlayRegion.
		/// </summary>
		private RectangleF _rgnStop;
		/// <summary>
		/// When true, the colour, gradient and shadow-depth setters skip Invalidate.
		/// </summary>
		private bool _suspend = false;

		/// <summary>
		/// The gradient spans the whole client rectangle, so it is rebuilt on every resize.
		/// _penFace is a pen made from it.
		/// </summary>
		private LinearGradientBrush _brushFace;
		private LinearGradientMode _gradiendMode;
		private SolidBrush _brushBack;
		private Pen _penFace;
		private Pen _penBack;
		/// <summary>
		/// Offset in pixels of the shadow copy of tip and body. When both parts are zero, the
		/// shadow pass is skipped entirely.
		/// </summary>
		private SizeF _depthShadow;

		private Color _colorFace1;
		private Color _colorFace2;
		private Color _colorShadow;
		
		/// <summary>
		/// Entries visited in order by OnClick. The list starts empty, and while it stays empty
		/// clicks change nothing.
		/// </summary>
		private List<PinRotation> _rotation = new List<PinRotation>(); // 回転させるデータ
		/// <summary>
		/// Starts at 0 even though no entry is applied before the first click. So with two or more
		/// entries, the first click applies entry 1.
		/// </summary>
		private int _currentRotationIndex = 0; // 現在のrotation配列

		/// <summary>
		/// These defaults must match the ShouldSerialize methods below, so the designer omits
		/// unchanged values. Geometry and brushes are rebuilt again on each resize.
		/// </summary>
		public ButtonPin ()
		{
			this.InitializeComponent ();

			this._rgnPlay = new Region ();
			this._rgnStop = new RectangleF ();

			this._colorFace1 = Color.WhiteSmoke;
			this._colorFace2 = Color.Chartreuse;
			this._colorShadow = Color.DimGray;

			this._depthShadow = new SizeF (0.5f, 0.5f);
			this._gradiendMode = LinearGradientMode.ForwardDiagonal;

			_suspend = false;

			// Clears ControlStyles.Selectable, so by default the control cannot receive focus.
			this.Selectable = false;

			this.CreatePlayRegion ();
			this.CreateStopRegion ();
			this.CreateFaceBrush ();
			this.CreateBackBrush ();
		}

		/// <summary>
		/// Lets other code in the assembly toggle ControlStyles.StandardClick for this control.
		/// </summary>
		internal void SetStandardClick (bool value)
		{
			this.SetStyle (ControlStyles.StandardClick, value);
		}

		/// <summary>
		/// 左クリック処理中はTrueになります。
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public bool SuspendPaint
		{
			get
			{
				return this._suspend;
			}
			// Only a false-to-true change triggers a repaint. Setting it back to false does not,
			// so changes made while suspended stay unpainted until something else invalidates.
			set
			{
				if (value && !_suspend)
				{
					_suspend = value;
					this.Invalidate ();
				}
				else
					_suspend = value;
			}
		}

		bool _selectable;
		/// <summary>
		/// selectable
		/// </summary>
		[Category ("動作"), DefaultValue (false)]
		public bool Selectable
		{
			get
			{
				return this._selectable;
			}
			// The style flag and the backing field are set together; the getter reads only the
			// field.
			set
			{
				this.SetStyle (ControlStyles.Selectable, value);
				this._selectable = value;
			}
		}



		/// <summary>
		/// 影の大きさを取得または設定します。
		/// </summary>
		[Category ("表示２")]
		public SizeF ShadowDepth
		{
			get
			{
				return this._depthShadow;
			}
			set
			{
				this._depthShadow = value;
				if (!_suspend)
					this.Invalidate ();
			}
		}
		/// <summary>
		/// Standard WinForms designer pattern: the value is written to designer code only when this
		/// returns true, i.e. when it differs from the constructor default of (0.5, 0.5).
		/// </summary>
		public bool ShouldSerializeShadowDepth ()
		{
			return (!this._depthShadow.Equals (new SizeF (0.5f, 0.5f)));
		}

		/// <summary>
		/// 表目のボタンの色１を取得、または設定します。
		/// </summary>
		[Category ("表示２")]
		public Color ColorFace1
		{
			get
			{
				return this._colorFace1;
			}
			// Changing a face colour recreates the gradient brush and its pen at once, even while
			// painting is suspended; only the repaint is deferred.
			set
			{
				this._colorFace1 = value;
				this.CreateFaceBrush ();
				if (!_suspend)
					this.Invalidate ();
			}
		}
		public bool ShouldSerializeColorFace1 ()
		{
			return (this._colorFace1 != Color.WhiteSmoke);
		}


		/// <summary>
		/// 表目のボタンの色２を取得、または設定します。
		/// </summary>
		[Category ("表示２")]
		public Color ColorFace2
		{
			get
			{
				return this._colorFace2;
			}
			set
			{
				this._colorFace2 = value;
				this.CreateFaceBrush ();
				if (!this._suspend)
					this.Invalidate ();
			}
		}
		public bool ShouldSerializeColorFace2 ()
		{
			return (this._colorFace2 != Color.Chartreuse);
		}


		/// <summary>
		/// 裏のボタンの色を取得、または設定します。
		/// </summary>
		[Category ("表示２")]
		public Color ColorShadow
		{
			get
			{
				return this._colorShadow;
			}
			// Same pattern for the solid shadow brush and its pen.
			set
			{
				this._colorShadow = value;
				this.CreateBackBrush ();
				if (!this._suspend)
					this.Invalidate ();
			}
		}
		public bool ShouldSerializeColorShadow ()
		{
			return (this._colorShadow != Color.DimGray);
		}

		/// <summary>
		/// 傾斜モードを取得、または設定します。
		/// </summary>
		[Category ("表示２")]
		public LinearGradientMode GradientMode
		{
			get
			{
				return this._gradiendMode;
			}
			// The gradient direction is fixed inside the brush, so the brush has to be recreated.
			set
			{
				this._gradiendMode = value;
				this.CreateFaceBrush ();
				if (!_suspend)
					this.Invalidate ();
			}
		}
		public bool ShouldSerializeGradientMode ()
		{
			return !(this._gradiendMode == LinearGradientMode.ForwardDiagonal);
		}

		private PinDirection _dire;
		/// <summary>
		/// ポインターの向きを取得、または設定します。
		/// if is set, display will be renewed at once.
		/// </summary>
		[Category ("表示２")]
		public PinDirection Direction
		{
			get
			{
				return this._dire;
			}
			// Rebuilds tip and body geometry and invalidates even while SuspendPaint is true.
			// BodyType is left unchanged.
			set
			{
				this._dire = value;
				this.CreatePlayRegion ();

				this.Invalidate ();
			}
		}

		/// <summary>
		/// Sets direction and body type together, so the geometry is rebuilt once and a single
		/// invalidate is queued.
		/// </summary>
		internal void SetDirection (
			PinDirection dire, PinBodyType type)
		{
			this._dire = dire;
			this._bodyType = type;
			this.CreatePlayRegion ();
			this.Invalidate ();
		}



		/// <summary>
		///	クリック時、回転リストに従い、
		/// 見た目のポインターの方向及びStop部の書式も回転します。
		/// </summary>
		[Category ("表示２")]
		[Browsable (false), TypeConverter (typeof (CollectionConverter))]
		public List<PinRotation> Rotation
		{
			// The field is initialised where it is declared and never reassigned in this class, so
			// callers get the stored list and can add entries to it.
			get
			{
				if (this._rotation != null)
					return this._rotation;
				else
					return new List<PinRotation> ();
			}
		}
		/// <summary>
		/// Pin Direction
		/// </summary>
		[Category ("表示２")]
		public int CurrentRotationIndex
		{
			get
			{
				return this._currentRotationIndex;
			}
		}
		/// <summary>
		/// Goes through the public setters, so the geometry is rebuilt and two invalidates are
		/// queued. The list indexer throws ArgumentOutOfRangeException if i is outside the list.
		/// </summary>
		private void SetDirectionFromIndex (int i)
		{
			PinRotation pr = _rotation [i];
			this.Direction = pr.dire;
			this.BodyType = pr.btype;
			this._currentRotationIndex = i;
		}
		private PinTopType _toptype;
		/// <summary>
		/// ポインターの先端の形どり、色を取得、または設定します。
		/// </summary>
		[Category ("表示２")]
		public PinTopType TopType
		{
			get
			{
				return this._toptype;
			}
			// Choosing TriangleDouble forces the body type to None. Choosing another top type
			// later does not bring back the previous body type.
			set
			{
				this._toptype = value;
				if (this._toptype == PinTopType.TriangleDouble)
					this._bodyType = PinBodyType.None;

				this.CreatePlayRegion ();
				this.Invalidate ();
			}
		}

		PinBodyType _bodyType;
		/// <summary>
		/// ポインターの後尾の形どり、色を取得、または設定します。
		/// </summary>
		[Category ("表示２")]
		public PinBodyType BodyType
		{
			get
			{
				return _bodyType;
			}
			// Only invalidates: CreatePlayRegion does not read the body type, so no geometry
			// rebuild is needed.
			set
			{
				this._bodyType = value;

				this.Invalidate ();
			}
		}

		bool _reverseTop;
		/// <summary>
		/// ポインターの先端位置をボタン部と反対側に出す
		/// </summary>
		[Category ("表示２"), DefaultValue (false)]
		public bool ReverseTop
		{
			get
			{
				return _reverseTop;
			}
			// Rebuilds only on an actual change, unlike the other geometry setters.
			set
			{
				if (_reverseTop != value)
				{
					_reverseTop = value;
					this.CreatePlayRegion ();
					this.Invalidate ();
				}
			}
		}


		/// <summary>
		/// Distance from the first tip to the second one for TriangleDouble: 5 grid units, positive
		/// for Top and Left and negative for Bottom and Right.
		/// </summary>
		float _topHeight = 0f;
		/// <summary>
		/// Triangle points of the tip, or null when the tip comes from _rgnPlay instead.
		/// </summary>
		PointF[] _plPlay = null;

		/// <summary>デフォルト・サイズを取得します。
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				// The default 32 by 24 size gives grid units of 3.2 by 2.4 pixels in
				// CreatePlayRegion.
				return new Size (32, 24);
			}
		}

		/// <summary>テキストは設定しても常に空になります。
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			// Any assigned text is discarded and an empty string is stored instead.
			set
			{
				base.Text = "";
			}
		}



		/// <summary>バッファー・サイズが変更された時の処理
		/// </summary>
		protected override void OnResize (EventArgs e)
		{
			// Geometry and the face gradient both scale with the client area, so they are rebuilt
			// before the repaint. The shadow brush is solid and needs no rebuild.
			this.CreatePlayRegion ();
			this.CreateStopRegion ();
			this.CreateFaceBrush ();
			this.Invalidate ();
			base.OnResize (e);
		}


		/// <summary>オーナードロー。
		/// </summary>
		protected override void OnPaint (PaintEventArgs e)
		{
			// The base button paints first, and the pin is drawn on top of it.
			base.OnPaint (e);

			Graphics g = e.Graphics;

			// Anti-aliasing with a half-pixel offset is applied to the fractional grid
			// coordinates.
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.PixelOffsetMode = PixelOffsetMode.Half;

			this.DoPaintTo (g);
		}


		/// <summary>任意の描画先に描く
		/// </summary>
		/// <param name="g">描画先</param>
		public void DoPaintTo (Graphics g)
		{
			#region "先頭部"
			// For non-Rectangle types the order is tip shadow, body shadow, tip face, body face.
			// Shadows go first so the faces cover all of them except the offset edge.
			if (this._toptype != PinTopType.Rectangle)
			{
				// 先頭部影"
				if ((this._depthShadow.Width != 0) || (this._depthShadow.Height != 0))
				{
					// Paints whichever form of the tip CreatePlayRegion produced: region or
					// polygon.
					if (this._plPlay == null)
					{
						Region rgn = this._rgnPlay.Clone ();
						rgn.Translate (_depthShadow.Width, _depthShadow.Height);
						g.FillRegion (this._brushBack, rgn);

						// The second tip is moved from the already shadow-offset copy, so it
						// carries both offsets.
						if (this._toptype == PinTopType.TriangleDouble)
						{
							if (this._dire == PinDirection.Top
								|| this._dire == PinDirection.Bottom)
								rgn.Translate (0f, this._topHeight);
							else
								rgn.Translate (this._topHeight, 0f);
							g.FillRegion (this._brushBack, rgn);
						}
					}
					else
					{
						PointF[] pl = this.OffsetPolygon (_plPlay, _depthShadow.Width, _depthShadow.Height);

						g.FillPolygon (this._brushBack, pl);

						if (this._toptype == PinTopType.TriangleDouble)
						{
							if (this._dire == PinDirection.Top
								|| this._dire == PinDirection.Bottom)
								pl = this.OffsetPolygon (pl, 0f, this._topHeight);
							else
								pl = this.OffsetPolygon (pl, this._topHeight, 0f);
							g.FillPolygon (this._brushBack, pl);
						}

					}
				}

				// 後尾部影"
				if ((this._depthShadow.Width != 0) || (this._depthShadow.Height != 0))
				{
					// RectangleF is a value type, so offsetting this copy leaves _rgnStop
					// untouched.
					RectangleF rct = this._rgnStop;
					rct.Offset (this._depthShadow.Width, this._depthShadow.Height);

					switch (this._bodyType)
					{
						case PinBodyType.Fill:
							g.FillRectangle (this._brushBack, rct);
							break;
						case PinBodyType.Draw:
							// For vertical pins the outline is 1 pixel narrower, and for
							// horizontal pins 1 pixel shorter, the same as the face outline below.
							if (this._dire == PinDirection.Top
							|| this._dire == PinDirection.Bottom)
								g.DrawRectangle (this._penBack, rct.X, rct.Y,
									rct.Width - 1f, rct.Height);
							else
								g.DrawRectangle (this._penBack, rct.X, rct.Y,
									rct.Width, rct.Height - 1f);

							break;
					}
				}

				// When the control is disabled, only the shadow is painted.
				if (this.Enabled)
				{


					// 先頭部表印"
					if (this._plPlay == null)
					{
						g.FillRegion (this._brushFace, this._rgnPlay);

						if (this._toptype == PinTopType.TriangleDouble)
						{
							Region rgn = this._rgnPlay.Clone ();
							if (this._dire == PinDirection.Top
								|| this._dire == PinDirection.Bottom)
								rgn.Translate (0f, this._topHeight);
							else
								rgn.Translate (this._topHeight, 0f);
							g.FillRegion (this._brushFace, rgn);
						}
					}
					else
					{
						g.FillPolygon (this._brushFace, _plPlay);

						if (this._toptype == PinTopType.TriangleDouble)
						{
							PointF[] pl = null;
							if (this._dire == PinDirection.Top
								|| this._dire == PinDirection.Bottom)
								pl = this.OffsetPolygon (_plPlay, 0f, this._topHeight);
							else
								pl = this.OffsetPolygon (_plPlay, this._topHeight, 0f);
							g.FillPolygon (this._brushFace, pl);
						}
					}


					// 後尾部表印"
					switch (_bodyType)
					{
						// The face pass uses the unshifted rectangle and the gradient brush; None
						// draws nothing here.
						case PinBodyType.Fill:
							g.FillRectangle (this._brushFace, this._rgnStop);
							break;
						case PinBodyType.Draw:
							if (this._dire == PinDirection.Top
								|| this._dire == PinDirection.Bottom)
							{
								g.DrawLine (this._penFace, this._rgnStop.Right - 2f, this._rgnStop.Top,
									this._rgnStop.Right - 2f, this._rgnStop.Bottom);
								g.DrawRectangle (this._penFace, this._rgnStop.X, this._rgnStop.Y,
									this._rgnStop.Width - 1f, this._rgnStop.Height);
							}
							else
							{
								g.DrawLine (this._penFace, this._rgnStop.Left, this._rgnStop.Bottom - 2f,
									this._rgnStop.Right, this._rgnStop.Bottom - 2f);
								g.DrawRectangle (this._penFace, this._rgnStop.X, this._rgnStop.Y,
									this._rgnStop.Width, this._rgnStop.Height - 1f);
							}
							break;
					}
				}
			}
			#endregion
			#region "反対側"
			else
			{
				// 後尾部影"
				if ((this._depthShadow.Width != 0) || (this._depthShadow.Height != 0))
				{
					// Rectangle type: only the square body is painted, shadow first and then face.
					RectangleF rct = this._rgnStop;
					rct.Offset (this._depthShadow.Width, this._depthShadow.Height);

					switch (this._bodyType)
					{
						case PinBodyType.Draw:
							if (this._dire == PinDirection.Top
							|| this._dire == PinDirection.Bottom)
								g.DrawRectangle (this._penBack, rct.X, rct.Y,
									rct.Width - 1f, rct.Height);
							else
								g.DrawRectangle (this._penBack, rct.X, rct.Y,
									rct.Width, rct.Height - 1f);

							break;
						// Fill and None both fill the square, so a Rectangle pin shows a solid
						// body unless Draw is chosen.
						default:
							g.FillRectangle (this._brushBack, rct);
							break;
					}
				}
				// Same disabled rule: only the shadow square remains.
				if (this.Enabled)
				{
					// 後尾部表印"
					switch (_bodyType)
					{
						case PinBodyType.Draw:
							if (this._dire == PinDirection.Top
								|| this._dire == PinDirection.Bottom)
							{
								g.DrawLine (this._penFace, this._rgnStop.Right - 2f, this._rgnStop.Top,
									this._rgnStop.Right - 2f, this._rgnStop.Bottom);
								g.DrawRectangle (this._penFace, this._rgnStop.X, this._rgnStop.Y,
									this._rgnStop.Width - 1f, this._rgnStop.Height);
							}
							else
							{
								g.DrawLine (this._penFace, this._rgnStop.Left, this._rgnStop.Bottom - 2f,
									this._rgnStop.Right, this._rgnStop.Bottom - 2f);
								g.DrawRectangle (this._penFace, this._rgnStop.X, this._rgnStop.Y,
									this._rgnStop.Width, this._rgnStop.Height - 1f);
							}
							break;
						default:
							g.FillRectangle (this._brushFace, this._rgnStop);
							break;
					}
				}
			#endregion
			}
		}




		/// <summary>
		/// Lays the pin out in grid units of one tenth of the client size. Example at 32x24, Top,
		/// Triangle, not reversed: a unit is 3.2 by 2.4 pixels. The body is (9.6, 9.6, 12.8, 10.8)
		/// and the tip points are (3.2, 9.6), (16, 1.2) and (28.8, 9.6), so the tip base is two
		/// units wider than the body on each side.
		/// </summary>
		private void CreatePlayRegion ()
		{
			// プレイボタンのパーツ比
			float prcX = Math.Max (1f, this.ClientSize.Width / 10f);
			// Each grid unit is at least 1 pixel, so on controls under 10 pixels the layout
			// extends past the client area.
			float prcY = Math.Max (1f, this.ClientSize.Height / 10f);

			// ローカル変数、使いやすくするため //
			Rectangle box = this.ClientRectangle;
			float left = box.Left, top = this.ClientRectangle.Top;

			// Cleared so an older polygon is not painted after a switch to the region form.
			_plPlay = null;
			if (this._toptype != PinTopType.Rectangle)
			{
				// Linear moves both base corners 3.5 units inward. Not reversed, the base ends up
				// 1 unit wide. Reversed, the corners cross and the width becomes negative, so the
				// region form is always used.
				float topPermit = _toptype == PinTopType.Linear ? 3.5f : 0f;
				PointF[] pl = new PointF[3];
				RectangleF rct = RectangleF.Empty;
				float noregion = 0f;
				float PRC_RGN = 0f, PRS_RGN = 0f, INC_RGN = 0f;

				// Reversed pins widen the body by 2 units on each side; normal pins widen the tip
				// base by 2 units on each side instead.
				if (this._reverseTop)
				{
					PRC_RGN = 2f;
				}
				else
				{
					INC_RGN = 2f;
				}

				switch (this._dire)
				{
					case PinDirection.Top:
						rct = new RectangleF (
							left + (3f - PRC_RGN) * prcX,
							top + 4f * prcY,
							(4f + 2 * PRC_RGN) * prcX,
							4.5f * prcY
							);
						pl [0] = new PointF (
							left + (3f - INC_RGN + topPermit) * prcX,
							top + 4f * prcY);
						pl [1] = new PointF (
							left + 5f * prcX,
							top + 0.5f * prcY);
						pl [2] = new PointF (
							left + (7 + INC_RGN - topPermit) * prcX,
							top + 4f * prcY);

						// The tip is 3.5 units tall. noregion keeps that height so the body can be
						// moved by it when reversed.
						this._topHeight = 5f * prcY;
						noregion = 3.5f * prcY;
						break;
					case PinDirection.Bottom:
						rct = new RectangleF (
							left + (3f - PRC_RGN) * prcX,
							top + 1.5f * prcY,
							(4f + 2 * PRC_RGN) * prcX,
							4.5f * prcY
							);
						pl [0] = new PointF (
							left + (3f - INC_RGN + topPermit) * prcX,
							top + 6f * prcY);
						pl [1] = new PointF (
							left + 5f * prcX,
							top + 9.5f * prcY);
						pl [2] = new PointF (
							left + (7 + INC_RGN - topPermit) * prcX,
							top + 6f * prcY);

						this._topHeight = -5f * prcY;
						noregion = -3.5f * prcY;
						break;
					case PinDirection.Left:
						rct = new RectangleF (
							left + 4f * prcX,
							top + (3f - PRC_RGN) * prcY,
							4.5f * prcX,
							(4f + 2 * PRC_RGN) * prcY
							);
						pl [0] = new PointF (
							left + 4f * prcX,
							top + (3f - INC_RGN + topPermit) * prcY);
						pl [1] = new PointF (
							left + 0.5f * prcX,
							top + 5f * prcY);
						pl [2] = new PointF (
							left + 4f * prcX,
							top + (7f + INC_RGN - topPermit) * prcY);

						this._topHeight = 5f * prcX;
						noregion = 3.5f * prcX;
						break;
					case PinDirection.Right:
						rct = new RectangleF (
							left + 1.5f * prcX,
							top + (3f - PRC_RGN) * prcY,
							4.5f * prcX,
							(4f + 2 * PRC_RGN) * prcY
							);
						pl [0] = new PointF (
							left + 6f * prcX,
							top + (3f - INC_RGN + topPermit) * prcY);
						pl [1] = new PointF (
							left + 9.5f * prcX,
							top + 5f * prcY);
						pl [2] = new PointF (
							left + 6f * prcX,
							top + (7f + INC_RGN - topPermit) * prcY);

						this._topHeight = -5f * prcX;
						noregion = -3.5f * prcX;
						break;
				}

				if (this._dire == PinDirection.Bottom || this._dire == PinDirection.Top)
				{
					// A base of 4 pixels or less is replaced by a 1-pixel shaft from apex to base
					// plus a 6-unit bar on the base line. Example: at 32x24, Linear Top has its
					// base from 14.4 to 17.6, only 3.2 pixels wide, so this branch is taken.
					if ((pl [2].X - pl [0].X) <= 4)
					{
						// A new Region is infinite and may still hold an earlier shape, so it is
						// emptied before the unions.
						this._rgnPlay.MakeEmpty ();
						this._rgnPlay.Union (new RectangleF (pl [1].X - 0.5f, Math.Min (pl [1].Y, pl [0].Y),
							1f, Math.Abs (pl [1].Y - pl [0].Y)));
						if (this._dire == PinDirection.Bottom)
							this._rgnPlay.Union (new RectangleF (left + 2f * prcX, top + 6f * prcY,
								6f * prcX, 1f));
						else
							this._rgnPlay.Union (new RectangleF (left + 2f * prcX, top + 4f * prcY,
								6f * prcX, 1f));
					}
					else
					{
						this._plPlay = pl;
					}
				}
				else
				{
					if ((pl [2].Y - pl [0].Y) <= 4)
					{
						this._rgnPlay.MakeEmpty ();
						this._rgnPlay.Union (new RectangleF (Math.Min (pl [1].X, pl [0].X), pl [1].Y - 0.5f,
							Math.Abs (pl [1].X - pl [0].X), 1f));
						if (this._dire == PinDirection.Right)
							this._rgnPlay.Union (new RectangleF (left + 6f * prcX, top + 2f * prcY,
								1f, 6f * prcY));
						else
							this._rgnPlay.Union (new RectangleF (left + 4f * prcX, top + 2f * prcY,
								1f, 6f * prcY));
					}
					else
					{
						this._plPlay = pl;
					}
				}

				// The body rectangle is stored before the reverse shift below, which adjusts it in
				// place.
				this._rgnStop = rct;

				// Reversing moves the tip across the body by the body's length, and moves the body
				// back by the tip height. Example, Top at 32x24: the tip moves to span 12.0 to
				// 20.4, the body moves to span 1.2 to 12.0, and the tip sits below the body, still
				// pointing up.
				if (this._reverseTop)
				{
					switch (_dire)
					{
						case PinDirection.Top:
							if (_plPlay != null)
								_plPlay = OffsetPolygon (_plPlay, 0f, _rgnStop.Height);
							else
								_rgnPlay.Translate (0, _rgnStop.Height);
							// noregion is signed, so this moves the body up for Top and down for
							// Bottom.
							_rgnStop.Y -= noregion;
							break;
						case PinDirection.Bottom:
							if (_plPlay != null)
								_plPlay = OffsetPolygon (_plPlay, 0f, -_rgnStop.Height);
							else
								_rgnPlay.Translate (0, -_rgnStop.Height);
							_rgnStop.Y -= noregion;
							break;
						case PinDirection.Left:
							if (_plPlay != null)
								_plPlay = OffsetPolygon (_plPlay, _rgnStop.Width, 0f);
							else
								_rgnPlay.Translate (_rgnStop.Width, 0f);
							_rgnStop.X -= noregion;
							break;
						case PinDirection.Right:
							if (_plPlay != null)
								_plPlay = OffsetPolygon (_plPlay, -_rgnStop.Width, 0f);
							else
								_rgnPlay.Translate (-_rgnStop.Width, 0f);
							_rgnStop.X -= noregion;
							break;
					}
				}
			}
			else
			{
				// Rectangle type: the body is an 8 by 8 unit square inset by 1 unit. Tip geometry
				// is not rebuilt and is not painted.
				this._rgnStop = new RectangleF (
				left + 1f * prcX,
				top + 1f * prcY,
				8f * prcX,
				8f * prcY
				);
			}
		}

		private void CreateStopRegion ()
		{
		}
		/// <summary>
		/// Returns a new array with each point moved by (dx, dy). The input is not modified, so the
		/// cached _plPlay is left as is when shadows are offset.
		/// </summary>
		private PointF[] OffsetPolygon (PointF[] pl, float dx, float dy)
		{
			PointF[] pp = new PointF[pl.Length];

			for (int i = 0; i < pl.Length; i++)
			{
				pp [i] = new PointF (pl [i].X + dx, pl [i].Y + dy);
			}
			return pp;
		}
		/// <summary>
		/// Copy of the points with no shift.
		/// </summary>
		private PointF[] ClonePolygon (PointF[] pl)
		{
			return OffsetPolygon (pl, 0f, 0f);
		}

		/// <summary>
		/// 回転体のブラシと細い線を作ります.
		/// 線は幅１ですのでFillPolygonで塗りつぶしても線が出ます.
		/// </summary>
		private void CreateFaceBrush ()
		{
			// The old brush and pen are disposed before being replaced.
			if (null != this._brushFace)
			{
				this._brushFace.Dispose ();
				this._brushFace = null;
				if (null != this._penFace)
					this._penFace.Dispose ();
				this._penFace = null;
			}

			this._brushFace = new LinearGradientBrush (this.ClientRectangle, _colorFace1, _colorFace2, this._gradiendMode);
			// The blend reaches 70% of the way from ColorFace1 to ColorFace2 a quarter of the way
			// along the gradient, then reaches the full second colour at the end.
			Blend blend = new Blend ();
			blend.Factors = new float [3] { 0, 0.7f, 1 };
			blend.Positions = new float [3] { 0, 0.25f, 1 };
			this._brushFace.Blend = blend;
			this._brushFace.GammaCorrection = true;
			this._penFace = new Pen (this._brushFace);
		}
		/// <summary>
		/// 面部のブラシ
		/// </summary>
		internal LinearGradientBrush BrushFace
		{
			get
			{
				return this._brushFace;
			}
		}

		/// <summary>
		/// 影のブラシを作ります。
		/// a pen with width of 1 is also made together.
		/// </summary>
		private void CreateBackBrush ()
		{
			if (null != this._brushBack)
			{
				this._brushBack.Dispose ();
				this._brushBack = null;
				if (null != this._penBack)
					this._penBack.Dispose ();
				this._penBack = null;
			}


			this._brushBack = new SolidBrush (this._colorShadow);
			this._penBack = new Pen (this._brushBack);

		}

		// for contorol centerLine
		internal Brush ShadowBrush
		{
			// Builds the shadow brush and pen if the brush field is null, so the getter does not
			// return null.
			get
			{
				if (this._brushBack == null) CreateBackBrush ();
				return this._brushBack;
			}
		}
		internal Pen ShadowPen
		{
			get
			{
				if (this._penBack == null) CreateBackBrush ();
				return this._penBack;
			}
		}

		/// <summary>
		/// Releases both brush and pen pairs and nulls the fields. Afterwards ShadowBrush and
		/// ShadowPen rebuild the shadow pair on demand, while the face pair is rebuilt only by
		/// CreateFaceBrush.
		/// </summary>
		private void DisposeItems ()
		{
			if (null != this._brushBack)
			{
				this._brushBack.Dispose ();
				this._brushBack = null;
				if (null != this._penBack)
					this._penBack.Dispose ();
				this._penBack = null;
			}

			if (null != this._brushFace)
			{
				this._brushFace.Dispose ();
				this._brushFace = null;
				if (null != this._penFace)
					this._penFace.Dispose ();
				this._penFace = null;
			}
		}

		#region Clickev
		event EventHandler changedPinDirection;
		public event EventHandler ChangedPinDirection
		{
			// Adding and removing handlers is serialised by a lock on the control itself.
			add { lock (this) { this.changedPinDirection += value; } }
			remove { lock (this) { this.changedPinDirection -= value; } }
		}

		/// <summary>
		/// Base handling runs first, so Click subscribers still see the old direction; only then is
		/// the next rotation entry applied.
		/// </summary>
		protected override void OnClick (EventArgs e)
		{
			base.OnClick (e);

			// The index wraps to 0 after the last entry. Example with three entries: successive
			// clicks give 1, 2, 0, 1.
			if (this._rotation != null && this._rotation.Count > 0)
			{
				int currentIndex = this._currentRotationIndex + 1;
				if (currentIndex > _rotation.Count - 1)
					currentIndex = 0;

				this.SetDirectionFromIndex (currentIndex);
				// Raised after the new direction, body type and index are in place, so handlers
				// can read CurrentRotationIndex.
				if (changedPinDirection != null) changedPinDirection (this, new EventArgs ());
				this.Invalidate ();
			}
		}

		#endregion





		#region " Component Designer generated code "

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Only the designer container is disposed here.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent ()
		{
			// Holds designer-added components; it is disposed in Dispose.
			this.components = new System.ComponentModel.Container ();
		}

		#endregion

	}
}
