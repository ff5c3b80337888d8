/*
 * Implements the pane's tab-bar side: the tool and page-select buttons and menus, appearance
 * properties that push colours, fonts, padding and alignment down to every tab page, the tab bar
 * and the tool, close and scroll buttons, and the hide-to-corner and auto-show cycle. Most setters
 * follow the same pattern: store the value, propagate it, then recalculate layout with
 * CalcMainRect and repaint through DoUpdate or Invalidate unless _suspendAll is set. Hiding is a
 * state machine driven by SetHideStatus, where AutoShowing is reachable only from Hiding. While a
 * pane is auto-shown, a WinForms timer polls the cursor and collapses the pane back to its hiding
 * bounds once the mouse leaves it.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing;
using System.Runtime;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Remoting;
using Microsoft.Win32;
using Norterex.Serialization;

namespace Norterex.Controls
{
	public sealed partial class SDockPane : SDockBase
	{


		private void ButtonTool_Click(object sender, System.EventArgs e)
		{
			// The tool menu is built on first use, so every later access to _menuDock or
			// _menuNoFloating depends on this call.
			if(_cmTool == null)
				InitializeMenuTool();

			// Docking and no-floating choices only make sense for a pane that is not hidden to a
			// corner, so they are greyed out otherwise.
			if(HideStatus == SDockHideStatus.None)
			{
				_menuDock.Enabled = true;
				_menuNoFloating.Enabled = true;
			}
			else
			{
				_menuDock.Enabled = false;
				_menuNoFloating.Enabled = false;
			}

			ShowMenuOnControl(
				_cmTool, this._tabbar.ButtonTool, this, SDockDirection.Top);

		}

		/// <summary>
		/// Right click opens the tool menu only for fixed panes whose menu already exists. Left
		/// click prefers the page selector and falls back to the same tool menu.
		/// </summary>
		private void _buttonTool_MouseClick(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right &&
				this.IsFixedPane == true && this._cmTool != null)
			{
				// The menu opens toward the tab side for a normal pane and toward the hiding edge
				// for a hidden one.
				if(this.HideStatus == SDockHideStatus.None)
					ShowMenuOnControl(
						_cmTool, _buttonTool, (SDockPane)this, TabAlignment);
				else
					ShowMenuOnControl(
						_cmTool, _buttonTool, (SDockPane)this, HideDirection);
			}
			else if(e.Button == MouseButtons.Left)
			{
				if(HasPageSelMenu)
				{
					ShowTabPageSelectMenu();
				}
				else if(this.IsFixedPane == true && this._cmTool != null)
				{
					if(this.HideStatus == SDockHideStatus.None)
						ShowMenuOnControl(
							_cmTool, _buttonTool, (SDockPane)this, TabAlignment);
					else
						ShowMenuOnControl(
							_cmTool, _buttonTool, (SDockPane)this, HideDirection);
				}
			}
		}


		/// <summary>
		/// True when the shared page-selector buffer holds at least one item tagged with a tab page
		/// whose Parent is this pane. Items belonging to other panes are ignored.
		/// </summary>
		internal bool HasPageSelMenu
		{
			get
			{
				foreach(ToolStripItem tsi in _cmPageSelBuffer)
				{
					if(tsi.Tag is SDockTabPage &&
					this.Equals(((SDockTabPage)tsi.Tag).Parent))
						return true;
				}
				
				return false;
			}
		}

		// Pane独自


		[Category("SDBehaviorOther")]
		[Description(
"固定ドキュメント形式であるか取得します。\r\n初期値がtrueの場合、ユーザ操作ではドッキング可能のペインには変化しなくなります。")]
		public bool IsFixedPane
		{
			get
			{
				return _isFixedPane;
			}
			set
			{
				// A main pane is always fixed. The value is forced to true and the method returns
				// before any relayout or menu update.
				if(this._isMainPane == true)
				{
					_isFixedPane = true;
					return;
				}

				if(_isFixedPane != value)
				{
					_isFixedPane = value;
					if(this.Visible)
					{
						CalcMainRect();
						if(this._suspendAll == false) DoUpdate();
					}

					// Menu check marks are kept in step only when the tool menu has been built.
					// Floating is disabled for fixed panes.
					if(_cmTool != null)
					{
						_menuDock.Checked = value == false;
						_menuNoFloating.Checked = value == true;
						_menuFloat.Enabled = value == false;
					}

				}
			}
		}

		/// <summary>
		/// Written by the designer only for a non-main pane that is fixed. A main pane is fixed
		/// implicitly.
		/// </summary>
		public bool ShouldSerializeIsFixedPane()
		{
			return _isMainPane==false && _isFixedPane == true;
		}


		[Browsable(false)]
		public bool IsMainPane
		{
			get
			{
				return this._isMainPane;
			}
			// IsFixedPane is assigned while _isMainPane still holds the old value. Setting true
			// goes through the normal fixed path, but setting false hits the main-pane branch and
			// leaves _isFixedPane true.
			internal set
			{
				this.IsFixedPane = value;
				this._isMainPane = value;
			}
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				// Page fonts are updated inside SuspendLayout, and CalcMainRect runs before
				// ResumeLayout, so the layout is rebuilt only once.
				this.SuspendLayout();

				foreach(SDockTabPage tp in _tps)
				{
					tp.Font = value;
				}

				this.CalcMainRect();
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Serialized only when the font differs from SystemFonts.DefaultFont.
		/// </summary>
		public bool ShouldSerializeFont()
		{
			return (base.Font.Equals(SystemFonts.DefaultFont)==false);
		}

		[Category("SDFaceOther")]
		[DefaultValue(typeof(Color),"ControlText")]
		[TypeConverter(typeof(ConverterForColorEx))]
		[Editor(typeof(UIEditorColor),typeof(UITypeEditor))]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				// ForeColor2 follows ForeColor only while the two are equal. For example, if both
				// are Black and ForeColor becomes Red, ForeColor2 also becomes Red; if ForeColor2
				// was already Blue, it stays Blue.
				if(this.b_ForeColor2.Equals(this.ForeColor))
				{
					b_ForeColor2 = value;
				}
				base.ForeColor = value;
				this.SuspendLayout();

				foreach(SDockTabPage tp in _tps)
				{
					tp.ForeColor = value;
				}

				this._tabbar.ForeColor = value;
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// True when the bar colour has been set apart from the tab text colour. ForeColor2
		/// repaints only in that case.
		/// </summary>
		internal bool ForeColor2Need
		{
			get
			{
				return this.b_ForeColor2.Equals(this.ForeColor)==false;
			}
		}

		/// <summary>
		/// Created on first use and cached. The ForeColor2 setter disposes it so that the next read
		/// picks up the new colour.
		/// </summary>
		internal SolidBrush ForeColor2Brush
		{
			get
			{

				if(this._brushForeColor2 == null)
				{
					this._brushForeColor2 = new SolidBrush(b_ForeColor2);
				}
				return this._brushForeColor2;
			}
		}

		/// <summary>
		/// The inactive text brush is b_ForeColor2 blended with BackColor through
		/// SDockDummyForm.MargeColor at 0.375. It therefore depends on both colours and is
		/// discarded by both setters.
		/// </summary>
		internal SolidBrush ForeColor2BrushInActive
		{
			get
			{

				if(this._brushForeColor2InActive == null)
				{
					this._brushForeColor2InActive =
						new SolidBrush(SDockDummyForm.MargeColor(b_ForeColor2, this.BackColor, 0.375));
				}
				return this._brushForeColor2InActive;
			}
		}


		[Description(
"バー及び自動表示字の文字色を取得・設定します。\nこの場合、ForeColorは通常タブタイトル文字色のみに使用されます。")]
		[Category("SDFaceOther")]
		public override Color ForeColor2
		{
			get
			{
				return b_ForeColor2;
			}
			set
			{
				b_ForeColor2 = value;
				if(this._brushForeColor2!=null)
				{
					this._brushForeColor2.Dispose();
					this._brushForeColor2 = null;
				}
				if(this._brushForeColor2InActive!=null)
				{
					this._brushForeColor2InActive.Dispose();
					this._brushForeColor2InActive = null;
				}

				// Hidden tab buttons draw the bar text colour themselves, so each visible one is
				// invalidated along with the bar.
				if(this._suspendAll == false && this.ForeColor2Need == true)
				{
					if(this.HideStatus != SDockHideStatus.None)
					{
						foreach(SDockTabPage tp in _tps)
						{
							if(tp.Button.Visible==true)
								tp.Button.Invalidate();
						}
					}
					if(_tabbar.Visible) _tabbar.Invalidate();
				}
			}
		}


		[Category("SDFaceOther")]
		[TypeConverter(typeof(ConverterForColorEx))]
		[Editor(typeof(UIEditorColor),typeof(UITypeEditor))]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// Only the inactive brush depends on BackColor, so the plain ForeColor2 brush is
				// kept.
				if(this._brushForeColor2InActive!=null)
				{
					this._brushForeColor2InActive.Dispose();
					this._brushForeColor2InActive = null;
				}

				// While hiding, only the tab bar's background changes. Otherwise the change goes
				// through BarColor, which updates the bar's temporary background.
				if(this._dockHiding == SDockHideStatus.Hiding)
				{
					_tabbar.BackColor = value;
				}
				else
				{
					BarColor = value;
				}
			}
		}

		[DefaultValue(typeof(Padding),"5,2,5,2")]
		[Category("SDFaceTab")]
		[Description("タブタイトルの内部余白を取得・設定します。")]
		public override Padding TabPadding
		{
			get
			{
				return _tabPadding;
			}
			set
			{
				this._tabPadding = value;
				this.SuspendLayout();

				foreach(SDockTabPage tp in _tps)
				{
					tp.TabPadding = value;
				}

				this.CalcMainRect();
				this.ResumeLayout();
			}
		}


		protected override Size DefaultSize
		{
			get
			{
				return new Size(200,200);
			}
		}


		[Category("SDBehaviorDock")]
		[DefaultValue(true)]
		public override bool AllowDrop
		{
			get
			{
				return base.AllowDrop;
			}
			set
			{
				// The tab bar, both scroll buttons and every page button are drop targets too, so
				// they follow the pane's setting.
				_tabbar.AllowDrop = value;
				_buttonR.AllowDrop = value;
				_buttonL.AllowDrop = value;
				foreach(SDockTabPage tp in this._tps)
				{
					tp.Button.AllowDrop = value;
				}
				base.AllowDrop = value;
			}
		}

		[Category("SDBehaviorDock")]
		[Description("ドラッグアンドドロップ操作時に、対象オブジェクトをフォームのようなスタイルで表示するか取得・設定します")]
		[DefaultValue(true)]
		public override bool UseDockHelpWindow
		{
			get
			{
				return _useVisualDragStyle;
			}
			set
			{
				_useVisualDragStyle = value;
			}
		}

		[Category("SDBehaviorButton")]
		[Description("コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。")]
		[DefaultValue(true)]
		public override bool UseCloseButton
		{
			get
			{
				return _useCloseButton;
			}
			set
			{
				if(_useCloseButton != value)
				{
					// A hosting SDockForm gets the same setting so that its own close button stays
					// consistent with the pane.
					if(this.Parent is SDockForm)
						((SDockForm)Parent).UseCloseButton = value;
	
					_useCloseButton = value;
					_tabbar.ButtonUseClose = value;
					if(this._suspendAll == false) DoUpdate();
				}
			}
		}

		[Category("SDFaceButton")]
		[Description("ボタンの色その１を取得・設定します。")]
		[DefaultValue(typeof(Color), "WhiteSmoke")]
		public override Color ButtonColor1
		{
			get
			{
				return this._buttonTool.ColorFace1;
			}
			set
			{

				// All four pane buttons share one face colour, and the getter reads it back from
				// _buttonTool.
				this._buttonTool.ColorFace1 =
					this._buttonClose.ColorFace1 =
					this._buttonL.ColorFace1 =
					this._buttonR.ColorFace1 = value;

				this._tabbar.ButtonColor1 = value;

				// The gradient bar and hidden buttons cache brushes built from these colours.
				// Those caches are cleared so the repaint rebuilds them, and this is skipped when
				// the bar is not gradient.
				if(this._suspendAll == false && this.UseGradientBar == true)
				{
					if(this.HideStatus != SDockHideStatus.None)
					{
						foreach(SDockTabPage tp in _tps)
						{
							if(tp.Button.Visible==true)
							{
								tp.Button.ClearBrushHiding();
								tp.Button.Invalidate();
							}
						}
					}
					if(_tabbar.Visible)
					{
						_tabbar.ClearGradientBrush();
						_tabbar.Invalidate();
					}
				}


			}
		}

		[Category("SDFaceButton")]
		[Description("ボタンの色その２を取得・設定します。")]
		[DefaultValue(typeof(Color), "DarkSlateBlue")]
		public override Color ButtonColor2
		{
			get
			{
				return _buttonTool.ColorFace2;
			}
			set
			{
				// Same propagation and brush reset as ButtonColor1, for the second gradient
				// colour.
				this._buttonTool.ColorFace2 =
					this._buttonClose.ColorFace2 =
					this._buttonL.ColorFace2 =
					this._buttonR.ColorFace2 = value;

				this._tabbar.ButtonColor2 = value;

				if(this._suspendAll == false && this.UseGradientBar == true)
				{
					if(this.HideStatus != SDockHideStatus.None)
					{
						foreach(SDockTabPage tp in _tps)
						{
							if(tp.Button.Visible==true)
							{
								tp.Button.ClearBrushHiding();
								tp.Button.Invalidate();
							}
						}
					}
					if(_tabbar.Visible)
					{
						_tabbar.ClearGradientBrush();
						_tabbar.Invalidate();
					}
				}


			}
		}

		[Category("SDFaceButton")]
		[Description("ボタンの影色を取得・設定します。")]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		public override Color ButtonColorShadow
		{
			get
			{
				return this._buttonTool.ColorShadow;
			}
			set
			{

				// The shadow colour also feeds the cached gradient brushes, so the same reset is
				// applied.
				this._buttonTool.ColorShadow =
					this._buttonClose.ColorShadow =
					this._buttonL.ColorShadow =
					this._buttonR.ColorShadow = value;

				this._tabbar.ButtonShadow = value;

				if(this._suspendAll == false && this.UseGradientBar == true)
				{
					if(this.HideStatus != SDockHideStatus.None)
					{
						foreach(SDockTabPage tp in _tps)
						{
							if(tp.Button.Visible==true)
							{
								tp.Button.ClearBrushHiding();
								tp.Button.Invalidate();
							}
						}
					}
					if(_tabbar.Visible)
					{
						_tabbar.ClearGradientBrush();
						_tabbar.Invalidate();
					}
				}
			}
		}

		[Category("SDFaceButton")]
		[DefaultValue(true)]
		[Description("ボタンに影を使用するかどうかを取得・設定します。")]
		public override bool ButtonShowShadow
		{
			get
			{
				// Reports true when either shadow dimension is nonzero. The setter only ever
				// writes 0.5 by 0.5 or 0 by 0.
				if(_buttonTool.ShadowDepth.Height == 0)
				{
					return _buttonTool.ShadowDepth.Width != 0;
				}
				else
				{
					return true;
				}
			}
			set
			{
				SizeF siz = new SizeF(0,0);
				if(value)
				{
					siz.Width = 0.5F;
					siz.Height = 0.5F;
				}
				_buttonTool.ShadowDepth = siz;
				_buttonClose.ShadowDepth = siz;
				_buttonL.ShadowDepth = siz;
				_buttonR.ShadowDepth = siz;
				_tabbar.UseShadow = value;
			}
		}



		[Category("SDFaceButton")]
		[DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
		[Description("ボタンのグラデーションのモードを取得・設定します。")]
		public override LinearGradientMode ButtonGradientMode
		{
			get
			{
				return _buttonTool.GradientMode;
			}
			set
			{
				_buttonTool.GradientMode = value;
				_buttonClose.GradientMode = value;
				_buttonL.GradientMode = value;
				_buttonR.GradientMode = value;
				_tabbar.GradientMode = value;
			}
		}

		/// <summary>
		/// Built once from _buttonL's shadow colour on first access.
		/// </summary>
		internal Pen ButtonShadowPen
		{
			get
			{
				if(this._buttonShadowPen == null)
				{
					this._buttonShadowPen = new Pen(_buttonL.ColorShadow, 1);
				}
				return this._buttonShadowPen;
			}
		}

		

		[Category("SDFaceTab")]
		[Description("タブタイトルに使用する最大幅をピクセル単位で取得・設定します。")]
		[DefaultValue(0)]
		public override int TabTitleMaxWidth
		{
			get
			{
				return this._tabTiltleMaxWidth;
			}
			set
			{
				// Values below 1 mean no limit (0), values 1 to 9 are raised to 10, and larger
				// values are kept. For example, -3 gives 0, 5 gives 10 and 25 gives 25.
				int t;
				// min10
				if(value < 1)
					t = 0;
				else if(value < 10)
					t = 10;
				else
					t = value;

				// A full DoUpdate runs only when the clamped width actually changes.
				if(this._tabTiltleMaxWidth != t)
				{
					this._tabTiltleMaxWidth = t;
					DoUpdate();
				}
				else
				{
					this._tabTiltleMaxWidth = t;
				}
			}
		}

		[DefaultValue(true)]
		public override bool UseToolTip
		{
			get
			{
				return _useToolTip;
			}
			set
			{
				_useToolTip = value;
			}
		}


		[Category("SDFaceTab")]
		[DefaultValue(typeof(SDockDirection),"Top")]
		[Description("タブタイトルの配置を取得・設定します。")]
		public override SDockDirection TabAlignment
		{
			get
			{
				// While the pane is hidden, _tabAlignment holds the hiding edge (see
				// HideDirection). The tab alignment to restore is kept in _lastTabDirection, and
				// both accessors switch to it.
				if(this.HideStatus == SDockHideStatus.None)
					return _tabAlignment;
				else
					return this._lastTabDirection;
			}
			set
			{
				if(this.HideStatus == SDockHideStatus.None)
				{
					this._tabAlignment = value;
					this.SuspendLayout();
					foreach(SDockTabPage tp in _tps)
					{
						tp.Alignment = value;
					}
					
					this.CalcMainRect();
					this.ResumeLayout();

					if(this._suspendAll == false) this.Invalidate();
				}
				else
				{
					this._lastTabDirection = value;
				}
			}
		}


		[DefaultValue(typeof(Color), "ControlDark")]
		[Category("SDFaceTab")]
		[Description("境界線の基本色を取得・設定します。")]
		public override Color TabLineColor
		{
			get
			{
				// The pen is created lazily with ControlDark, so the getter always has a colour to
				// return.
				if(_penBorder == null)
				{
					_penBorder = new Pen(Color.FromKnownColor(KnownColor.ControlDark));
				}
				return this._penBorder.Color;
			}
			set
			{
				if(this._penBorder != null)
				{
					this._penBorder.Color = value;
				}
				else
				{
					_penBorder = new Pen(value);
				}
				
				foreach(SDockTabPage tp in _tps)
				{
					tp.LineColor = value;
				}

				// The border colour doubles as the pressed background of the pane buttons and the
				// tab bar.
				this._buttonClose.FlatAppearance.MouseDownBackColor =
					this._buttonR.FlatAppearance.MouseDownBackColor =
					this._buttonL.FlatAppearance.MouseDownBackColor =
					this._buttonTool.FlatAppearance.MouseDownBackColor =
					this._tabbar.MouseDownButtonColor = value;
				this._tabbar.Invalidate();
				this.Invalidate();
			}
		}
		



		internal Pen BorderPen
		{
			get
			{
				return this._penBorder;
			}
		}

		[Category("SDFaceTab")]
		[DefaultValue(typeof(Color), "HotTrack")]
		[Description("選択されているタブの境界色を取得・設定します。")]
		public override Color TabActiveColor
		{
			get
			{
				return this._activeColor;
			}
			set
			{
				this._activeColor = value;
				foreach(SDockTabPage tp in _tps)
				{
					tp.ActiveColor = value;
				}

				// Mouse-over backgrounds use the active colour at alpha 64 out of 255, a
				// translucent tint of the same hue.
				Color cl = Color.FromArgb(64,value);
				this._buttonTool.FlatAppearance.MouseOverBackColor =
					this._buttonClose.FlatAppearance.MouseOverBackColor =
					this._buttonL.FlatAppearance.MouseOverBackColor =
					this._buttonR.FlatAppearance.MouseOverBackColor =
					this._tabbar.ActiveColor = cl;

				if(_suspendAll==false && this.Visible) this.Invalidate();
			}
		}

		

		[Category("SDBehaviorTab")]
		[DefaultValue(true)]
		[Description("タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。")]
		public override bool UseSinglePanelStyle
		{
			get
			{
				return this._useSinglePanelStyle;
			}
			set
			{
				if(_useSinglePanelStyle != value)
				{
					// The panel look applies only to a pane with exactly one tab, so relayout is
					// needed only then.
					if(this._tps.Count == 1)
					{
						_useSinglePanelStyle = value;
						if(_suspendAll == false)
						{
							CalcMainRect();
		
							DoUpdate();
						}
					}
					else _useSinglePanelStyle = value;
				}
			}
		}

		[Browsable(false)]
		public bool EnabledSinglePanelStyle
		{
			get
			{
				// The single-panel look is effective only for a non-fixed pane that is docked in a
				// bay or hosted by an SDockForm.
				return 
					this._isFixedPane ==false &&
					_useSinglePanelStyle == true && 
					(this.DockParentBay != null || this.Parent is SDockForm);
			}
		}

		[Category("SDBehaviorBar")]
		[Description("タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定します。")]
		public override bool UseBar
		{
			get
			{
				return _useBar;
			}
			set
			{
				if(_useBar != value)
				{
					_useBar = value;
					// The bar changes the main area, so the rectangle is recalculated when the
					// pane is shown.
					if(this.Visible)
					{
						CalcMainRect();
						if(_suspendAll == false) DoUpdate();
					}
				}
				else _useBar = value;
			}
		}

		public bool ShouldSerializeUseBar()
		{
			// Serialized only for a non-main pane with the bar turned off.
			return _isMainPane == false && _useBar == false;
		}

		[Browsable(false)]
		public bool EnabledBar
		{
			get
			{
				// The bar is effective only for a non-fixed pane inside a dock bay.
				return 
					this._isFixedPane ==false &&_useBar == true &&
					this.DockParentBay != null;
			}
		}

		[Category("SDFaceBar")]
		[Description("コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。")]
		public override Color BarColor
		{
			get
			{
				return this.b_BarColor;
			}
			set
			{
				if(this.b_BarColor.Equals(value) == false)
				{
					this.b_BarColor = value;
					this._tabbar.BackColorTemp = value;
				}
			}
		}
		
		internal SDockTabBar Bar
		{
			get
			{
				return this._tabbar;
			}
		}

		/// <summary>
		/// Returns false when the tab bar does not exist yet or the bar is gradient, because the
		/// gradient ignores this colour. Otherwise it is true only when the bar background differs
		/// from BackColor.
		/// </summary>
		public bool SouldSerializeBarColor()
		{
			if(_tabbar == null)
				return false;

			if(b_useGradientBar)
			{
				return false;
			}
			else
			{
				return !this._tabbar.BackColor.Equals(this.BackColor);
			}
		}

		[Description(
"コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。\nこのグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。")]
		[Category("SDFaceBar")]
		public override bool UseGradientBar
		{
			get
			{
				return this.b_useGradientBar;
			}
			set
			{
				b_useGradientBar = value;
				foreach(SDockTabPage tp in _tps)
				{
					if(tp.Button.Visible)
					{
						tp.Button.Invalidate();
					}
				}

				if(_tabbar.Visible)
				{
					_tabbar.Invalidate();
				}
			}
		}

		/// <summary>
		/// HideStatus is read-only here. Changes go through SetHideStatus so that the tab bar,
		/// layout and pin button stay in step.
		/// </summary>
		[Browsable(false)]
		public SDockHideStatus HideStatus
		{
			get
			{
				return _dockHiding;
			}
		}

		[Browsable(false)]
		public SDockDirection HideDirection
		{
			get
			{
				return _tabAlignment;
			}
		}

		[Browsable(false)]
		public Size HideLastSize
		{
			get
			{
				return this._lastBeforHideSize;
			}
			internal set
			{
				this._lastBeforHideSize = value;
			}
		}

		[Browsable(false)]
		public int HidingWidth
		{
			get
			{
				// Width of the strip of a hidden pane: the tab title height plus 3. If the height
				// is not yet known (0), it is measured from Font and TabPadding; a title height of
				// 18 gives 21.
				int baseW = this._tabTitleH;

				if(baseW == 0)
					baseW = SDockTabButton.GetBaseTitleHeight(
						Font,
						this.TabPadding,
						this.CreateGraphics());

				return baseW + 3;
			}
		}

		[Browsable(false)]
		public int HidingHeight
		{
			get
			{
				int baseW = this._tabTitleH;

				if(baseW == 0)
					baseW = SDockTabButton.GetBaseTitleHeight(
						Font,
						this.TabPadding,
						this.CreateGraphics());
				return baseW + 3;
			}
		}

		[Browsable(false)]
		public bool CanHide
		{
			get
			{
				return _canHide;
			}
			internal set
			{
				// A main pane can never be hidden. The flag is forced false, and the tab bar is
				// left untouched.
				if(this._isMainPane)
				{
					this._canHide = false;
					return;
				}
					

				this._canHide = value;
				this._tabbar.CanHide = value;
			}
		}

		internal void SetHideDirection(SDockDirection dire)
		{
			// This is called before the status changes. While the status is still None, the
			// TabAlignment setter writes the hiding edge into _tabAlignment, and the previous
			// alignment is kept in _lastTabDirection for restoring.
			this._lastTabDirection = this.TabAlignment;
			this.TabAlignment = dire;

			switch(dire)
			{
				case SDockDirection.Top:
				this._tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Top;
				this._tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Top;
				break;
				case SDockDirection.Left:
				this._tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Left;
				this._tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Left;
				break;
				case SDockDirection.Bottom:
				this._tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Bottom;
				this._tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Bottom;
				break;
				case SDockDirection.Right:
				this._tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Right;
				this._tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Right;
				break;
			}
		}

		/// <summary>
		/// The direction must be applied before the status, because TabAlignment routes its value
		/// by the current HideStatus.
		/// </summary>
		internal void SetHideStatus(SDockHideStatus value, SDockDirection dire)
		{
			this.SetHideDirection(dire);
			this.SetHideStatus(value);
		}

		internal void SetHideStatus(SDockHideStatus value)
		{
			if(this._dockHiding != value)
			{
				// The status is reset to None before TabAlignment is assigned, so that the setter
				// writes _tabAlignment and relays out the pages instead of storing into
				// _lastTabDirection.
				if(value == SDockHideStatus.None)
				{
					// Updates are bracketed only when the caller has not already suspended
					// everything. EndUpdate(false) matches the BeginUpdate.
					if(this._suspendAll == false) 
						this.BeginUpdate();

					this._dockHiding = SDockHideStatus.None;
					if(this._lastTabDirection != this.TabAlignment)
						this.TabAlignment = this._lastTabDirection;
					this._tabbar.HideStatus = value;

					CalcMainRect();

					this._tabbar.ButtonPin.SetDirection(
						ButtonPin.PinDirection.Bottom,
						ButtonPin.PinBodyType.Draw);

					if(this._suspendAll == false) 
						EndUpdate(false);
				}
				else if(value == SDockHideStatus.Hiding)
				{
					if(this._suspendAll == false) 
						this.BeginUpdate();


					// An open page-selector dropdown would be left pointing at a pane that is
					// collapsing, so it is closed first.
					if(this._cmPageSelector != null && this._cmPageSelector.Visible == true)
					{
						this._cmPageSelector.Visible = false;
					}

					_dockHiding = value;
					_tabbar.HideStatus = value;

					CalcMainRect();


					// A fully hidden pane shows a filled pin pointing at its edge. The shown
					// states use a drawn pin pointing down.
					this._tabbar.ButtonPin.SetDirection(
						this.GetPinDire(HideDirection), ButtonPin.PinBodyType.Fill);

					if(this._suspendAll == false) 
						this.EndUpdate(false);
				}
				else if(value == SDockHideStatus.AutoShowing)
				{
					// Auto-showing is accepted only from Hiding. A request from None is ignored.
					if(_dockHiding == SDockHideStatus.Hiding)
					{
						if(this._suspendAll == false)
							this.BeginUpdate();

						_dockHiding = value;
						_tabbar.HideStatus = value;

						CalcMainRect();

						this._tabbar.ButtonPin.SetDirection(
							ButtonPin.PinDirection.Bottom, 
							ButtonPin.PinBodyType.Draw);

						if(this._suspendAll == false)
							this.EndUpdate(false);
					}
				}
			}
		}


		/// <summary>
		/// Maps a dock edge to the pin direction. Any value other than Top, Left or Bottom yields
		/// Right.
		/// </summary>
		private ButtonPin.PinDirection GetPinDire(SDockDirection dire)
		{
			switch(dire)
			{
				case SDockDirection.Top:
					return ButtonPin.PinDirection.Top;

				case SDockDirection.Left:
					return ButtonPin.PinDirection.Left;

				case SDockDirection.Bottom:
					return ButtonPin.PinDirection.Bottom;
			}
			return ButtonPin.PinDirection.Right;
		}

		internal void SetPinStatus(bool canHide)
		{
			this._tabbar.DoLayout(canHide);
		}

		
		
		private void ButtonPin_MouseClick(object sender, MouseEventArgs e)
		{
			// Does nothing unless the pane sits in a dock bay. A visible pane is sent to its
			// corner.
			if(this.DockParentBay != null)
			{
				if(this._dockHiding == SDockHideStatus.None)
				{
					this.DockParentBay.HidePaneToCorner(this);
				}
				else
				{
					SDockDirection dire = this.HideDirection;

					// For a pane hidden on the left or right edge, the pane hidden at the top gets
					// the current tick as its auto-show stop time.
					if(dire == SDockDirection.Left || dire == SDockDirection.Right)
					{
						if(this.DockParentBay.HidingPaneTop != null)
						{
							this.DockParentBay.HidingPaneTop.AutoShowStopTick = Environment.TickCount;
						}
					}


					// The whole pane is restored when it is fully hidden, has no selection or has
					// a single tab. Otherwise only the selected tab is split into a new pane and
					// docked at the same edge. Either way the stop tick is cleared to
					// int.MinValue.
					if(this._dockHiding == SDockHideStatus.Hiding || 
						this._tps.SelectedTab == null ||
						this._tps.Count == 1)
					{
						DockParentBay.UnHidePaneFromCorner(this);
						AutoShowStopTick = int.MinValue;
					}
					else
					{
						SDockTabPage tp = _tps.SelectedTab;
						SDockPane np = this.GetNewTabPane(tp, false);
						this.DockParentBay.DockPaneToCorner(np, dire);
						AutoShowStopTick = int.MinValue;
					}
				}
			}

		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e);

			// Hovering over a fully hidden pane clears the auto-show stop tick to int.MinValue.
			if(this.HideStatus == SDockHideStatus.Hiding)
			{
				AutoShowStopTick = int.MinValue;
			}

		}
		
		
		internal int AutoShowStopTick
		{
			get
			{
				return this._autoShowStopTick;
			}
			set
			{
				_autoShowStopTick = value;
			}
		}

		internal int AutoShowStopCnt
		{
			get
			{
				return this._autoShowStopCnt;
			}
			set
			{
				_autoShowStopCnt = value;
			}
		}

		[Description("四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。")]
		[Category("SDBehaviorAutoShow")]
		[DefaultValue(false)]
		public override bool AlwaysHoverAutoShow
		{
			get
			{
				return this._useAutoShowOnMouseHover;
			}
			set
			{
				this._useAutoShowOnMouseHover = value;
			}
		}

		[Description("自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。")]
		[Category("SDBehaviorAutoShow")]
		[DefaultValue(500)]
		public override int AutoShowInterval
		{
			get
			{
				return this._timerAutoShowInterval;
			}
			set
			{
 
				// The interval never goes below 50 ms; for example, 20 becomes 50.
				if(value < 50)
					this._timerAutoShowInterval = 50;
				else		
					this._timerAutoShowInterval = value;
				
			}
		}

		/// <summary>
		/// Also clears the splitter-drag flag. The timer is stopped, given the maximum interval,
		/// disposed and nulled, so the next start creates a fresh one.
		/// </summary>
		private void DisposeAutoShowTimer()
		{
			this.NowDragingSpliter = false;

			if(this._timerAutoShow != null)
			{
				if(this._timerAutoShow.Enabled == true) this._timerAutoShow.Stop();
				_timerAutoShow.Interval = int.MaxValue;
				_timerAutoShow.Dispose();
			}
			_timerAutoShow = null;
		}

		private void InitializeAutoShowTimer()
		{
			this._timerAutoShow = new System.Windows.Forms.Timer();
			this._timerAutoShow.Tick += new EventHandler(_timerAutoShow_Tick);
			_timerAutoShow.Interval = _timerAutoShowInterval;
			// The handler delegate is cached across timer re-creations and reused for every
			// Invoke.
			if(this._deleTimerAutoShow == null)
				this._deleTimerAutoShow = new EventHandler(EventAutoShowTimer);
		}

		private void _timerAutoShow_Tick(object sender, EventArgs e)
		{
			// Each tick is run through Invoke on the pane's own thread.
			this.Invoke(this._deleTimerAutoShow, new object[]{this, EventArgs.Empty});
		}
		
		/// <summary>
		/// Collapses an auto-shown pane immediately, without checking the cursor. It has no effect
		/// in any other state.
		/// </summary>
		internal void HideThis()
		{
			if(HideStatus == SDockHideStatus.AutoShowing)
			{
				DisposeAutoShowTimer();

				DockParentBay.BeginUpdate();
				// The auto-shown bounds are captured before shrinking, so the bay can repaint the
				// whole area the pane used to cover.
				Rectangle r = this.Bounds;

				this.BeginUpdate();

				SetHideStatus(SDockHideStatus.Hiding);
				this.Bounds = _lastHidingBound;
				// An open tool menu is closed, and its screen bounds, converted to bay client
				// coordinates, are added to the repaint rectangle.
				if(_cmTool != null && _cmTool.Visible)
				{
					this._cmTool.Hide();
					Rectangle r2 = _cmTool.Bounds;
					r2 = DockParentBay.RectangleToClient(r2);
					r = UnionRect(r, r2);
				}

				this.EndUpdate();

				// The bay repaints only the union rectangle r instead of its full client area.
				DockParentBay.EndUpdate(false, r);
			}
		}

		private void EventAutoShowTimer(object sender, EventArgs e)
		{
			// While a splitter is being dragged the pane is left open, and the timer keeps
			// running.
			if(NowDragingSpliter == true) return;

			if(HideStatus == SDockHideStatus.AutoShowing)
			{
				Point pt = Control.MousePosition;
				// The pane collapses only when the cursor is outside its client area and no mouse
				// button is held. The steps after this match HideThis.
				if(this.ClientRectangle.Contains(this.PointToClient(pt)) == false &&
					Control.MouseButtons == MouseButtons.None)
				{
					DisposeAutoShowTimer();
					DockParentBay.BeginUpdate();
					Rectangle r = this.Bounds;

					BeginUpdate();

					SetHideStatus(SDockHideStatus.Hiding);
					this.Bounds = _lastHidingBound;
					if(_cmTool != null && _cmTool.Visible)
					{
						this._cmTool.Hide();
						Rectangle r2 = _cmTool.Bounds;
						r2 = DockParentBay.RectangleToClient(r2);
						r = UnionRect(r, r2);
					}
					EndUpdate();

					DockParentBay.EndUpdate(false, r);
				}
			}
			else
			{
				// If the pane is no longer auto-shown, the timer has nothing to watch and is
				// discarded.
				DisposeAutoShowTimer();
			}
		}

		/// <summary>
		/// Smallest rectangle covering both inputs. For example, (0,0,10,10) and (5,5,10,10) give
		/// left 0, top 0, right 15, bottom 15.
		/// </summary>
		private static Rectangle UnionRect(Rectangle r1, Rectangle r2)
		{
			int left = Math.Min(r1.Left, r2.Left);
			int top = Math.Min(r1.Top, r2.Top);
			int right = Math.Max(r1.Right, r2.Right);
			int bottom = Math.Max(r1.Bottom, r2.Bottom);

			return Rectangle.FromLTRB(left, top, right, bottom);
		}
		
		private void StartAutoShowTimer()
		{
			// The interval is reapplied on every start so that changes to AutoShowInterval take
			// effect.
			if(this._timerAutoShow == null) InitializeAutoShowTimer();
			this._timerAutoShow.Interval = this._timerAutoShowInterval;
			this._timerAutoShow.Start();
		}

		/// <summary>
		/// Stopping disposes the timer, so the next StartAutoShowTimer recreates it.
		/// </summary>
		private void StopAutoShowTimer()
		{
			this.DisposeAutoShowTimer();
		}



	}
}
