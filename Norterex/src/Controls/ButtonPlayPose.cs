/*
 * Draws a button whose face is either a play triangle or two pause bars, chosen by IsPlaying, as a
 * gradient-filled face over a solid offset shadow. The shapes are cached as regions and the
 * brushes as fields: the constructor and OnResize rebuild them from the client area, property
 * setters rebuild the brush they affect, and OnPaint only fills what is cached. A mouse release
 * flips IsPlaying, raises ChangedIsPlaying and repaints, while SuspendPaint stops the property
 * setters from invalidating.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Norterex.Controls
{
	/// <summary>
	/// 再生・一時停止を切り替えるボタンです。
	/// </summary>
	public class ButtonPlayPose : System.Windows.Forms.Button
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised after each mouse-up toggle, once the new value is stored; assigning IsPlaying
		/// directly does not raise it.
		/// </summary>
		public event System.EventHandler ChangedIsPlaying;
		bool _isPlaying = false;
		/// <summary>
		/// Both regions are created once in the constructor and refilled in place by
		/// CreatePlayRegion and CreateStopRegion, so OnPaint can clone them without null checks.
		/// </summary>
		Region	_rgnPlay = null;
		Region	_rgnStop = null;
		bool	_suspend = false;
		LinearGradientBrush		_brushFace = null;
		LinearGradientMode		_gradiendMode = LinearGradientMode.ForwardDiagonal;	
		SolidBrush						_brushBack = null;
		/// <summary>
		/// Pixel offset of the shadow copy of the shape; 1,1 puts the shadow one pixel right of and
		/// one pixel below the face.
		/// </summary>
		System.Drawing.Size				_depthShadow = new System.Drawing.Size(1,1);
		Color	_colorFace1 = Color.WhiteSmoke;
		Color	_colorFace2 = Color.Chartreuse;
		Color	_colorShadow = Color.DimGray;


		#region ボタンを通常状態にする処理
		/// <summary>
		/// 使用されているリソースに対するクリーンアップを実行します。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion

		public ButtonPlayPose()
		{
			//このコードはWindows.Forms フォーム デザイン に必要です。
			InitializeComponent();
			_rgnPlay = new Region();
			_rgnStop = new Region();
			//値を設定
			this._colorFace1 = Color.WhiteSmoke;
			this._colorFace2 = Color.Chartreuse;
			this._colorShadow = Color.DimGray;
			this._depthShadow = new Size(1,1);
			this._gradiendMode = LinearGradientMode.ForwardDiagonal;
			this._suspend = false;
			this._isPlaying = false;
			//Region等の設定
			this.CreatePlayRegion();
			this.CreateStopRegion();
			this.CreateFaceBrush();
			this.CreateBackBrush();

		}

		#region プロパティ(Designer:Browsable)
		public bool SuspendPaint
		{
			get{return this._suspend;}
			set
			{
				// Only the change from off to on invalidates; setting false, or setting true
				// again, just stores the flag.
				if(value && !this._suspend)
				{
					this._suspend = value;
					this.Invalidate();
				}
				else
					this._suspend = value;
			}
		}

		public bool IsPlaying
		{
			get{return this._isPlaying;}
			set
			{
				this._isPlaying = value;
				if(!this._suspend)
					this.Invalidate();
			}
		}
		/// <summary>
		/// The designer writes IsPlaying only when it is true, since false is the constructor's
		/// value; each ShouldSerialize method below likewise compares against what the constructor
		/// assigns.
		/// </summary>
		public bool ShouldSerializeIsPlaying(){return this._isPlaying;}

		public System.Drawing.Size ShadowDepth
		{
			get{return this._depthShadow;}
			set
			{
				this._depthShadow = value;
				if(!this._suspend)
					this.Invalidate();
			}
		}
		public bool ShouldSerializeShadowDepth(){return !this._depthShadow.Equals(new System.Drawing.Size(1,1));}
	

		public System.Drawing.Color ColorFace1
		{
			get{return this._colorFace1;}
			set
			{
				this._colorFace1 = value;
				// The face brush holds both colours and the gradient mode, so it must be rebuilt
				// before the repaint or the old gradient would still be drawn.
				this.CreateFaceBrush();
				if(!this._suspend)
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorFace1(){return this._colorFace1 != Color.WhiteSmoke;}

		public System.Drawing.Color ColorFace2
		{
			get{return this._colorFace2;}
			set
			{
				this._colorFace2 = value;
				this.CreateFaceBrush();
				if(!this._suspend)
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorFace2(){return this._colorFace2 != Color.Chartreuse;}

		public System.Drawing.Color ColorShadow
		{
			get{return this._colorShadow;}
			set
			{
				this._colorShadow = value;
				// Only the shadow brush uses this colour, so the face brush is left as it is.
				this.CreateBackBrush();
				if(!this._suspend)
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorShadow(){return this._colorShadow != Color.DimGray;}

		public System.Drawing.Drawing2D.LinearGradientMode GradientMode
		{
			get{return this._gradiendMode;}
			set
			{
				this._gradiendMode = value;
				this.CreateFaceBrush();
				if(!this._suspend)
					this.Invalidate();
			}
		}
		public bool ShouldSerializeGradientMode(){return this._gradiendMode != LinearGradientMode.ForwardDiagonal;}
		#endregion

		protected override Size DefaultSize{get{return new System.Drawing.Size(32,24);}}
		/// <summary>
		/// Any assigned text is discarded and an empty string is stored, so no caption is drawn
		/// over the shape.
		/// </summary>
		public override string Text {get {return base.Text;}set {base.Text = "";}}


		#region 各イベント

		#region 通常作業メソッド
	
		#region 各形状の作成
		#region プレイ状態の時の形状作成
		private void CreatePlayRegion()
		{
			#region ローカル変数定義
			// The client area is split into an 8 by 8 grid. At the default 32 by 24 a unit is 4 by
			// 3, giving triangle points (4,3), (28,12) and (4,21). Max keeps a unit at least one
			// pixel wide, so a 4-pixel-wide control uses 1 rather than 0.5.
			float	unit_x = System.Math.Max(1f,this.ClientSize.Width/8f);
			float	unit_y = System.Math.Max(1f,this.ClientSize.Height/8f);
			float	x = this.ClientRectangle.Left;
			float	y = this.ClientRectangle.Top;

			
			PointF[] points = new PointF[3];
			points[0] = new PointF(x+1f*unit_x,y+1f*unit_y);
			points[1] = new PointF(x+7f*unit_x,y+4f*unit_y);
			points[2] = new PointF(x+1f*unit_x,y+7f*unit_y);
			#endregion

			// Clearing first matters because Union adds to whatever the region already holds;
			// without it a resize would keep the old triangle as well.
			this._rgnPlay.MakeEmpty();
			//GraphicsPath
			GraphicsPath gp = new GraphicsPath();
			gp.AddPolygon(points);
			this._rgnPlay.Union(gp);
			//描画終了
		}


		#endregion
		#region ストップ状態の時の形状作成
		private void CreateStopRegion()
		{
			#region ローカル変数定義
			float	unit_x = System.Math.Max(1f,this.ClientSize.Width/8f);
			float	unit_y = System.Math.Max(1f,this.ClientSize.Height/8f);
			float	x = this.ClientRectangle.Left;
			float	y = this.ClientRectangle.Top;

			
			// Two bars, each two units wide and six tall, one unit in from the left and right
			// edges; at 32 by 24 they are 8 by 18 pixels at x 4 and x 20.
			RectangleF rec1 = new RectangleF(x+1f*unit_x,y+1f*unit_y,2f*unit_x,6f*unit_y);
			RectangleF rec2 = new RectangleF(x+5f*unit_x,y+1f*unit_y,2f*unit_x,6f*unit_y);
			#endregion

			this._rgnStop.MakeEmpty();
			this._rgnStop.Union(rec1);
			this._rgnStop.Union(rec2);
			//描画終了			
		}
		
		#endregion
		#region フェイスブラシの作成
		private void CreateFaceBrush()
		{
			if(this._brushFace != null)
			{
				this._brushFace.Dispose();
				this._brushFace = null;
			}
			// The gradient spans the whole client rectangle rather than the shape, so each shape
			// shows only the part of the gradient that lies under it.
			this._brushFace = new LinearGradientBrush(this.ClientRectangle,this._colorFace1,this._colorFace2,this._gradiendMode);
			//BlendもしてhandCodeしちゃおぉーぉー
			Blend b = new Blend(); Blend blend = b;
			// A quarter of the way along the gradient the colour is already 70 percent toward
			// ColorFace2, and it reaches ColorFace2 fully only at the far end.
			blend.Factors = new float[]{0.0f,0.70f,1.0f};
			blend.Positions = new float[]{0.0f,0.25f,1.0f};
			this._brushFace.Blend = b;
		}
		#endregion
		#region バックブラシの作成
		private void CreateBackBrush()
		{
			if(this._brushBack != null)
			{
				this._brushBack.Dispose();
				this._brushBack = null;
			}
			this._brushBack = new SolidBrush(this._colorShadow);
		}
		#endregion

		/// <summary>
		/// Releases both brushes and nulls the fields; CreateFaceBrush and CreateBackBrush also
		/// release the previous brush before replacing it.
		/// </summary>
		private void DisposeItems()
		{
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
		#endregion
		#endregion
			
		#region OnMouseUp
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp (mevent);
			// Toggles on the release of any mouse button, and this repaint happens even while
			// SuspendPaint is set.
			this._isPlaying = !this._isPlaying;
			//イベント発生
			if(ChangedIsPlaying != null)
				ChangedIsPlaying(this,new EventArgs());

			//描画更新
			this.Invalidate();
		}
		#endregion
		#region OnResize
		protected override void OnResize(EventArgs e)
		{
			// The regions and the face brush depend on the client rectangle, so they are rebuilt
			// before the invalidate; the shadow brush does not depend on size and is kept.
			this.CreatePlayRegion();
			this.CreateStopRegion();
			this.CreateFaceBrush();
			this.Invalidate();
			base.OnResize (e);
		}
		#endregion

		#region OnPaint
protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// True draws the two bars from the stop region, false draws the triangle.
			if(this._isPlaying)
			{
				//影
				Region rgn = this._rgnStop.Clone();
				rgn.Translate(this._depthShadow.Width,this._depthShadow.Height);
				g.FillRegion(this._brushBack,rgn);
				//表面
				if(this.Enabled)
					g.FillRegion(this._brushFace,this._rgnStop);
			}
			else
			{
				//影
				Region rgn = this._rgnPlay.Clone();
				rgn.Translate(this._depthShadow.Width,this._depthShadow.Height);
				g.FillRegion(this._brushBack,rgn);
				//表面
				if(this.Enabled)
					g.FillRegion(this._brushFace,this._rgnPlay);
			}
		}

		#endregion
		#endregion
	}
}
