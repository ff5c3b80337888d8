/*
 * Hosts child controls on an inner panel and scrolls them by moving each child itself, not through
 * WinForms autoscroll. Children registered through AddControl keep their start location and anchor
 * in a dictionary. CheckScroll derives the content extent from those (Real mode) or from a fixed
 * rectangle (Virtual mode) and configures both scroll bars; CalcThisSize then shows, hides and
 * sizes the bars and the inner panel. When a bar value changes, its handler repositions each child
 * anchored on that axis and raises ChangedScrollValue. Mouse wheel, page keys, arrow keys and the
 * arrow dialog all funnel into OnScroll. In dialog mode the bars stay hidden and a floating
 * ArrowInputDialog, toggled by clicks on registered controls, is given the scroll range and
 * position instead.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Norterex.Controls
{
    /// <summary>
    /// Implements ISupportBeginUpdate by suppressing its own painting and forwarding the calls to
    /// SuspendParent.
    /// </summary>
    public class AutoScrollPanel : UserControl, ISupportBeginUpdate
    {
        /// <summary>
        /// Raised by both bar ValueChanged handlers with the new value; the args are a
        /// ScrollEventArgsWithKey when an arrow key caused the change, otherwise a plain
        /// ScrollEventArgs with EndScroll.
        /// </summary>
        public event ScrollEventHandler ChangedScrollValue;
        /// <summary>
        /// True when the last CheckScroll found the content taller than the visible height; gates
        /// vertical stepping in OnScroll and bar visibility in CalcThisSize.
        /// </summary>
        private bool _neededV;
        /// <summary>
        /// Horizontal counterpart of _neededV.
        /// </summary>
        private bool _neededH;
        /// <summary>
        /// Maps each registered child to its start location in content coordinates and its anchor;
        /// the stored location is the position at scroll value zero and scrolling never changes it.
        /// </summary>
        private Dictionary<Control, LocationAnchorPair> _items;
        /// <summary>
        /// Controls whose Click (and optionally MouseWheel) is wired to the arrow dialog; when
        /// RemoveArrowInputDialog empties it, dialog mode is switched off.
        /// </summary>
        private List<Control> _arrowItems;
        /// <summary>
        /// The anchor decides which axes move the child: a Top bit makes it follow the vertical
        /// bar, a Left bit the horizontal bar.
        /// </summary>
        private struct LocationAnchorPair
        {
            public Point Location;
            public AnchorStyles Anchor;

            public LocationAnchorPair(Point location, AnchorStyles anchor)
            {
                Location = location;
                Anchor = anchor;
            }
        }

        /// <summary>
        /// Extent from the last CheckScroll; in Real mode _l and _t are at most 0 and _r and _b are
        /// the last covered pixel, inclusive.
        /// </summary>
        private int _l;
        private int _t;
        private int _r;
        private int _b;
        /// <summary>
        /// Set by SetFixedScaleH/V; CheckScroll then keeps the caller's step sizes and rounds the
        /// maximum up to a multiple of the small step instead of deriving steps from the range.
        /// </summary>
        private bool _fixedScaleH;
        private bool _fixedScaleV;
        private ScrollMode _mode;
        /// <summary>
        /// Content bounds used instead of child extents when _mode is Virtual.
        /// </summary>
        private Rectangle _rectVirtual;
        /// <summary>
        /// Created lazily by InitAIG the first time dialog mode needs it.
        /// </summary>
        private ArrowInputDialog _aig;
        /// <summary>
        /// Delegates are held in fields so RemoveArrowInputDialog detaches exactly the instances
        /// SetArrowInputDialog attached.
        /// </summary>
        private EventHandler _eventItemClicked;
        private MouseEventHandler _eventItemMouse;
        /// <summary>
        /// Step sizes that CheckScroll last chose or the caller fixed; the large step also sets the
        /// padding added to each bar's Maximum in bar mode.
        /// </summary>
        private int _hsmall, _hlarge;
        private int _vsmall, _vlarge;
        /// <summary>
        /// Set by arrow keys in ProcessCmdKey so the next ValueChanged can report which key caused
        /// it; cleared only inside the ValueChanged handlers, and there only when
        /// ChangedScrollValue has a subscriber.
        /// </summary>
        private Keys _lastKeys;
        private bool _lastKeysExist;
        /// <summary>
        /// While true, WndProc drops paint and erase messages.
        /// </summary>
        private bool _suspendPaint;
        private ISupportBeginUpdate _supendParent;
        private VScrollBar _scrollV;
        private UserControl _ctlMainPanel;
        private HScrollBar _scrollH;
        /// <summary>
        /// Kept apart from base.BackColor; the overridden property reads this field and forwards
        /// writes to the inner panel.
        /// </summary>
        private Color _backColor;
        private bool _usePageKeyScroll;
        private bool _useArrowKeyScroll;
        private bool _useArrowInputDialog;
        private EventHandler _ctlSizeChanged;
        private IContainer components = null;

        /// <summary>
        /// Defaults to Real mode, where the scroll range comes from the registered children.
        /// </summary>
        public AutoScrollPanel() : this(ScrollMode.Real, Rectangle.Empty)
        {
        }

        /// <summary>
        /// Each bar's Tag holds the unpadded maximum, which is the highest value a user can reach
        /// in bar mode, and SetFixedScaleH/V read it back; here it starts as the designer's
        /// Maximum.
        /// </summary>
        public AutoScrollPanel(ScrollMode mode, Rectangle virtualrect)
        {
            _backColor = base.BackColor;
            _mode = mode;
            _rectVirtual = virtualrect;
            _items = new Dictionary<Control, LocationAnchorPair>();
            _arrowItems = new List<Control>();
            _fixedScaleH = false;
            _fixedScaleV = false;
            // Must run before the bars and inner panel are touched below, since it creates them.
            InitializeComponent();
            // The ValueChanged handlers are attached only in the Load handler, so value changes
            // before Load neither move children nor raise ChangedScrollValue.
            this.Load += VCBrowser_Load;
            _scrollH.Tag = _scrollH.Maximum;
            _scrollV.Tag = _scrollV.Maximum;
            // Initial steps come from the designer: 20 and 20 on the vertical bar, and the
            // ScrollBar defaults on the horizontal one.
            _hlarge = _scrollH.LargeChange;
            _vlarge = _scrollV.LargeChange;
            _hsmall = _scrollH.SmallChange;
            _vsmall = _scrollV.SmallChange;
            _neededH = false;
            _neededV = false;
            _useArrowKeyScroll = true;
            _usePageKeyScroll = true;
            _useArrowInputDialog = false;
            _eventItemClicked = EventItemClicked;
            _eventItemMouse = _ctlMainPanel_MouseWheel;
            // A wheel turn over the inner panel goes through _ctlMainPanel_MouseWheel to this
            // control's OnMouseWheel.
            _ctlMainPanel.MouseWheel += _ctlMainPanel_MouseWheel;
            // Keeps _items in step when code removes a child straight from the inner panel's
            // Controls collection.
            _ctlMainPanel.ControlRemoved += _ctlMainPanel_ControlRemoved;
            // Focus landing on the inner panel or on either bar is reported as focus on this
            // control.
            _ctlMainPanel.GotFocus += Child_GotFocus;
            _scrollH.GotFocus += Child_GotFocus;
            _scrollV.GotFocus += Child_GotFocus;
            _ctlMainPanel.Click += _ctlMainPanel_Click;
        }

        private void _ctlMainPanel_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Calling OnGotFocus raises this control's GotFocus event even though the focused window
        /// is a child.
        /// </summary>
        private void Child_GotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }


        /// <summary>
        /// RemoveControl drops the entry from _items before it calls Controls.Remove, so the
        /// ControlRemoved event raised by that call finds no entry here and does not re-enter.
        /// </summary>
        private void _ctlMainPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (_items.ContainsKey(e.Control))
            {
                RemoveControl(e.Control);
            }
        }

        /// <summary>
        /// Serves both the inner panel's own wheel and, via _eventItemMouse, registered controls
        /// passed with usewheel; only the inner panel and its direct children are forwarded, and
        /// any other sender has its Click handler detached and is ignored.
        /// </summary>
        private void _ctlMainPanel_MouseWheel(object sender, MouseEventArgs e)
        {
          Control con=  sender as Control;
          if (con != _ctlMainPanel && !_ctlMainPanel.Equals(con.Parent))
          {
              con.Click -= EventItemClicked;
              return;
          }
          OnMouseWheel(e);
        }


        /// <summary>
        /// Another ISupportBeginUpdate that BeginUpdate and EndUpdate forward to; may be null.
        /// </summary>
        public ISupportBeginUpdate SuspendParent
        {
            get { return _supendParent; }
            set { _supendParent = value; }
        }
 
        /// <summary>
        /// The offsets are relative to the current scroll position. The result is clamped to
        /// Minimum and the reachable maximum, which in bar mode excludes the LargeChange padding.
        /// </summary>
        public void ScrollPointIntoView(int dx, int dy)
        {
            // The offsets are added to the current values, so (0, 0) leaves both bars where they
            // are.
            int x = dx + _scrollH.Value;
            int y = dy + _scrollV.Value;
            // In bar mode Maximum carries LargeChange-1 of padding, so the reachable top is
            // Maximum minus that margin. Example: Maximum 170 with _hlarge 28 gives margin 27 and
            // a top of 143, so Value 100 plus dx 80 = 180 is clamped to 143.
            int marginH = _useArrowInputDialog ? 0 : _hlarge - 1;
            int marginV = _useArrowInputDialog ? 0 : _vlarge - 1;
            if (x < _scrollH.Minimum)
            {
                x = _scrollH.Minimum;
            }
            else if (x > _scrollH.Maximum - marginH)
            {
                x = _scrollH.Maximum - marginH;
            }
            if (y < _scrollV.Minimum)
            {
                y = _scrollV.Minimum;
            }
            else if (y > _scrollV.Maximum - marginV)
            {
                y = _scrollV.Maximum - marginV;
            }
            // Values are assigned only when they differ; a real change raises ValueChanged, which
            // repositions the anchored children.
            if (_scrollH.Value != x)
            {
                _scrollH.Value = x;
            }
            if (_scrollV.Value != y)
            {
                _scrollV.Value = y;
            }
        }

        public void ScrollPointIntoView(Point dp)
        {
            ScrollPointIntoView(dp.X, dp.Y);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if ctr is already registered. The child is
        /// placed at startlocation as given, not offset by the current scroll values, and is moved
        /// into scrolled position on the next ValueChanged. A later size change of the child
        /// re-runs CheckScroll and CalcThisSize through CtlSizeChange.
        /// </summary>
        public void AddControl(Control ctr, Point startlocation, AnchorStyles anchor)
        {
            _items.Add(ctr, new LocationAnchorPair(startlocation, anchor));
            // Children implementing IHasAutoScroll receive a reference back to this panel.
            if (ctr is IHasAutoScroll)
            {
                (ctr as IHasAutoScroll).AutoScrollPanel = this;
            }
            _ctlMainPanel.Controls.Add(ctr);
            ctr.Top = startlocation.Y;
            ctr.Left = startlocation.X;
            ctr.SizeChanged += CtlSizeChange;
            // CheckScroll must come before CalcThisSize, which reads the _neededH/_neededV flags
            // that CheckScroll sets.
            CheckScroll();
            CalcThisSize();
        }

        /// <summary>
        /// Returns false for null or unregistered controls. The entry leaves _items first, so the
        /// ControlRemoved event raised by Controls.Remove does not call back into this method.
        /// </summary>
        public bool RemoveControl(Control ctr)
        {
            if (ctr == null)
            {
                return false;
            }
            if (_items.ContainsKey(ctr))
            {
                _items.Remove(ctr);
                if (_ctlMainPanel.Controls.Contains(ctr))
                {
                    _ctlMainPanel.Controls.Remove(ctr);
                }
                CheckScroll();
                CalcThisSize();
                ctr.SizeChanged -= CtlSizeChange;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lays out the bars and inner panel from _neededH/_neededV without computing them, so
        /// CheckScroll has to have run first.
        /// </summary>
        private void CalcThisSize()
        {
            // In dialog mode both bars are hidden and the inner panel takes the full size; the
            // flags only choose which arrows the dialog shows.
            if (_useArrowInputDialog)
            {
                if (_aig == null)
                {
                    InitAIG();
                }
                // Layout is suspended on all three controls so the size changes below are applied
                // together on resume.
                _scrollH.SuspendLayout();
                _scrollV.SuspendLayout();
                _ctlMainPanel.SuspendLayout();
                _aig.ArrowVisibleHorizontal = _neededH;
                _scrollH.Visible = false;
                _ctlMainPanel.Height = _scrollV.Height = this.Height;
                _aig.ArrowVisibleVertical = _neededV;
                _scrollV.Visible = false;
                _ctlMainPanel.Width = _scrollH.Width = this.Width;
                _scrollV.ResumeLayout();
                _scrollH.ResumeLayout();
                _ctlMainPanel.ResumeLayout();
            }
            else
            {
                _scrollH.SuspendLayout();
                _scrollV.SuspendLayout();
                _ctlMainPanel.SuspendLayout();
                // A visible horizontal bar takes its height from the bottom: with a 121-high
                // control and the designer's 17-pixel bar, the panel and vertical bar get 104 and
                // the horizontal bar sits at Top 104.
                if (_neededH)
                {
                    _scrollH.Visible = true;
                    _ctlMainPanel.Height = _scrollV.Height = this.Height - _scrollH.Height;
                    _scrollH.Top = _ctlMainPanel.Height;
                }
                else
                {
                    _scrollH.Visible = false;
                    _ctlMainPanel.Height = _scrollV.Height = this.Height;
                }
                // The same holds on the right for the vertical bar: a 224-wide control leaves 207
                // for the panel, with the bar at Left 207.
                if (_neededV)
                {
                    _scrollV.Visible = true;
                    _ctlMainPanel.Width = _scrollH.Width = this.Width - _scrollV.Width;
                    _scrollV.Left = _ctlMainPanel.Width;
                }
                else
                {
                    _scrollV.Visible = false;
                    _ctlMainPanel.Width = _scrollH.Width = this.Width;
                }
                _scrollV.ResumeLayout();
                _scrollH.ResumeLayout();
                _ctlMainPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Recomputes the content extent, decides for each axis whether scrolling is needed, and
        /// sets Minimum, Maximum and the steps on the bars; in dialog mode it also pushes the new
        /// range to the dialog. Callers follow it with CalcThisSize.
        /// </summary>
        private void CheckScroll()
        {
            int l;
            int t;
            int r;
            int b;
            // l and t start at 0, so content that begins right of or below the origin never lifts
            // the minimum above 0; r and b start at int.MinValue and stay there when no visible
            // child counts on that axis.
            l = 0;
            t = 0;
            r = int.MinValue;
            b = int.MinValue;
            if (_mode == ScrollMode.Real)
            {
                // Only visible children count, each at its stored start location rather than its
                // current on-screen position, so scrolling does not change the extent.
                foreach (Control con in _items.Keys)
                {
                    if (con.Visible)
                    {
                        // A child docked Fill, Top or Bottom adds no horizontal extent, and one
                        // docked Fill, Left or Right adds no vertical extent, since docking sizes
                        // it to the panel on that axis.
                        bool hidekara = con.Dock == DockStyle.Fill || con.Dock == DockStyle.Top
                                        || con.Dock == DockStyle.Bottom;
                        bool hisayoko = con.Dock == DockStyle.Fill || con.Dock == DockStyle.Left
                                        || con.Dock == DockStyle.Right;
                        if (!hidekara)
                        {
                            int kara = _items[con].Location.X;
                            // Right and bottom edges are inclusive: a child at X 50 and 300 wide
                            // covers up to 349.
                            int sayoko = kara + con.Width - 1;
                            if (kara < l)
                            {
                                l = kara;
                            }
                            if (sayoko > r)
                            {
                                r = sayoko;
                            }
                        }
                        if (!hisayoko)
                        {
                            int kara = _items[con].Location.Y;
                            int sayoko = kara + con.Height - 1;
                            if (kara < t)
                            {
                                t = kara;
                            }
                            if (sayoko > b)
                            {
                                b = sayoko;
                            }
                        }
                    }
                }
            }
            else
            {
                // Virtual mode takes the rectangle as is; a Rectangle's Right and Bottom are
                // exclusive, unlike the inclusive edges computed in Real mode.
                l = _rectVirtual.Left;
                t = _rectVirtual.Top;
                r = _rectVirtual.Right;
                b = _rectVirtual.Bottom;
            }
            _l = l;
            _r = r;
            _t = t;
            _b = b;
            // The space a vertical bar would take, plus one; zero in dialog mode because no bar is
            // shown.
            int sw = _scrollV.Width+1;
            if (_useArrowInputDialog)
            {
                sw = 0;
            }
            switch (_mode)
            {
                case ScrollMode.Real:
                case ScrollMode.Virtual:
                default:
                {
                    // Horizontal scrolling is needed when the content span exceeds the width left
                    // beside the vertical bar. Worked case: l 0, r 349, Width 224 and sw 18 give
                    // 349 > 206, so Maximum becomes 143.
                    if ((r - l) > (this.Width - sw))
                    {
                        _neededH = true;
                        _scrollH.Minimum = l;
                        if (_fixedScaleH)
                        {
                            _scrollH.Maximum = _hsmall * (int) Math.Ceiling((double) (r - l - (this.Width - sw))/_hsmall);
                        }
                        else
                        {
                            _scrollH.Maximum = r - l - (this.Width - sw);
                        }

                        int max = _scrollH.Maximum;
                        int min = _scrollH.Minimum;

                        // Automatic steps are a fifth and a twentieth of the range, each at least
                        // 10: a range of 143 gives LargeChange 28 and SmallChange 10.
                        if (!_fixedScaleH)
                        {
                            _scrollH.LargeChange = Math.Max(10, ((max - min)/5));
                            _scrollH.SmallChange = Math.Max(10, ((max - min)/20));
                            _hsmall = _scrollH.SmallChange;
                            _hlarge = _scrollH.LargeChange;
                        }
                        // Tag stores the unpadded maximum before the padding is added.
                        _scrollH.Tag = max;
                        // In bar mode Maximum grows by LargeChange-1, because a WinForms scroll
                        // bar lets the user reach only Maximum - LargeChange + 1; with max 143 and
                        // step 28 the new Maximum is 170 and the reachable top stays 143.
                        if (!_useArrowInputDialog)
                        {
                            _scrollH.Maximum = max + _hlarge - 1;
                            if (_scrollH.LargeChange != _hlarge && _hlarge <= _scrollH.Maximum)
                            {
                                _scrollH.LargeChange = _hlarge;
                            }
                            if (_scrollH.SmallChange != _hsmall && _hsmall <= _scrollH.Maximum)
                            {
                                _scrollH.SmallChange = _hsmall;
                            }
                        }
                    }
                    else
                    {
                        _neededH = false;
                        if (_scrollH.Value != _scrollH.Minimum)
                        {
                            _scrollH.Value = _scrollH.Minimum;
                        }
                    }
                    int sh = _scrollH.Height+1;
                    if (_useArrowInputDialog)
                    {
                        sh = 0;
                    }
                    // Applies the same rule vertically, against the height left above the
                    // horizontal bar.
                    if ((b - t) > (this.Height - sh))
                    {
                        _neededV = true;
                        _scrollV.Minimum = t;
                        if (_fixedScaleV)
                        {
                            _scrollV.Maximum = _vsmall * (int) Math.Ceiling((double) (b - t - (this.Height - sh))/_vsmall);
                        }
                        else
                        {
                            _scrollV.Maximum = b - t - (this.Height - sh);
                        }
                        int max = _scrollV.Maximum;
                        int min = _scrollV.Minimum;
                        
                        if (!_fixedScaleV)
                        {
                            _scrollV.LargeChange = Math.Max(10, ((max - min)/5));
                            _scrollV.SmallChange = Math.Max(10, ((max - min)/20));
                            _vsmall = _scrollV.SmallChange;
                            _vlarge = _scrollV.LargeChange;
                        }
                        _scrollV.Tag = _scrollV.Maximum;
                        if (!_useArrowInputDialog)
                        {
                            _scrollV.Maximum = max + _vlarge - 1;
                            if (_scrollV.LargeChange != _vlarge && _vlarge <= _scrollV.Maximum)
                            {
                                _scrollV.LargeChange = _vlarge;
                            }
                            if (_scrollV.SmallChange != _vsmall && _vsmall <= _scrollV.Maximum)
                            {
                                _scrollV.SmallChange = _vsmall;
                            }
                        }
                    }
                    else
                    {
                        _neededV = false;
                        if (_scrollV.Value != _scrollV.Minimum)
                        {
                            _scrollV.Value = _scrollV.Minimum;
                        }
                    }
                    // Dialog-mode bars are never padded, so the range handed to the dialog spans
                    // Maximum - Minimum + 1 positions per needed axis, with the current values as
                    // its origin; a zero size marks an axis that needs no scrolling.
                    if (_useArrowInputDialog)
                    {
                        Rectangle r2 = Rectangle.Empty;
                        r2.Width = _neededH ? (_scrollH.Maximum - (_scrollH.Minimum-1)) : 0;
                        r2.X = _scrollH.Value;
                        r2.Height = _neededV ? (_scrollV.Maximum - _scrollV.Minimum + 1) : 0;
                        r2.Y = _scrollV.Value;
                        if(_aig==null)
                        {
                            InitAIG();
                        }
                            // CheckScroll passes false here, while OnScroll passes true after a
                            // step.
                            _aig.RefleshScrollPoint(r2,false);
                        
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Creates the floating dialog, routes its ClickedArrow to OnScroll through
        /// EventClickedArrow, takes the top-level form's icon when there is one, and sets its
        /// caption.
        /// </summary>
        private void InitAIG()
        {
            _aig = new ArrowInputDialog();
            _aig.ClickedArrow += EventClickedArrow;
            if (TopLevelControl is Form)
            {
                _aig.ShowIcon = false;
                _aig.Icon = (TopLevelControl as Form).Icon;
            }
            _aig.Text = "スクロール";
        }

        /// <summary>
        /// Switches to Virtual mode; nothing in this class sets _mode back to Real.
        /// </summary>
        public void SetVirtualMode(Rectangle rect)
        {
            _mode = ScrollMode.Virtual;
            _rectVirtual = rect;
            CheckScroll();
            CalcThisSize();
        }

        /// <summary>
        /// Takes fixed steps for the horizontal bar. Maximum is first restored from the unpadded
        /// value in Tag, then CheckScroll recomputes the range as whole multiples of hsmall and
        /// keeps these steps from then on.
        /// </summary>
        public void SetFixedScaleH(int hsmall, int hlarge)
        {
            _fixedScaleH = true;
            _hsmall = hsmall;
            _hlarge = hlarge;
            _scrollH.Maximum = (int) _scrollH.Tag;

            _scrollH.SmallChange = hsmall;
            _scrollH.LargeChange = hlarge;
            _scrollH.Maximum += hlarge + 1;

            CheckScroll();
            CalcThisSize();
        }

        /// <summary>
        /// Vertical counterpart of SetFixedScaleH.
        /// </summary>
        public void SetFixedScaleV(int vsmall, int vlarge)
        {
            _fixedScaleV = true;
            _vsmall = vsmall;
            _vlarge = vlarge;
            _scrollV.Maximum = (int) _scrollV.Tag;

            _scrollV.SmallChange = vsmall;
            _scrollV.LargeChange = vlarge;
            _scrollV.Maximum += vlarge + 1;

            CheckScroll();
            CalcThisSize();
        }

        /// <summary>
        /// The value lives in _backColor and is applied to the inner panel; base.BackColor is not
        /// changed.
        /// </summary>
        public override Color BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                if (_ctlMainPanel != null)
                {
                    _ctlMainPanel.BackColor = value;
                }
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// When false, ProcessDialogKey ignores the page keys.
        /// </summary>
        public bool UsePageKeyScroll
        {
            get { return _usePageKeyScroll; }
            set { _usePageKeyScroll = value; }
        }

        /// <summary>
        /// When false, ProcessCmdKey ignores the arrow keys.
        /// </summary>
        public bool UseArrowKeyScroll
        {
            get { return _useArrowKeyScroll; }
            set { _useArrowKeyScroll = value; }
        }

        /// <summary>
        /// Turning it on registers the inner panel through SetArrowInputDialog(), which also hides
        /// the bars; turning it off only clears the flag, and the layout changes on the next
        /// CheckScroll and CalcThisSize.
        /// </summary>
        public bool UseArrowInputDialog
        {
            get { return _useArrowInputDialog; }
            set
            {
                if (value && !_useArrowInputDialog)
                {
                    _useArrowInputDialog = value;
                    SetArrowInputDialog();
                }
                else
                {
                    _useArrowInputDialog = value;
                }
            }
        }

        /// <summary>
        /// True when a click on the inner panel toggles the dialog; hidden from the designer so it
        /// is not serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowAIDOnThisClick
        {
            get { return _arrowItems.Contains(_ctlMainPanel); }
            set
            {
                if (value)
                {
                    SetArrowInputDialog();
                }
                else
                {
                    RemoveArrowInputDialog(_ctlMainPanel);
                }
            }
        }

        /// <summary>
        /// Read-only; SetVirtualMode is the way to change it.
        /// </summary>
        public Rectangle RectVirtual
        {
            get { return _rectVirtual; }
        }

        /// <summary>
        /// Registers ctr without wheel forwarding.
        /// </summary>
        public bool SetArrowInputDialog(Control ctr)
        {
            return SetArrowInputDialog(ctr, false);
        }

        /// <summary>
        /// Returns false if ctr is already registered. Registering any control switches the whole
        /// panel to dialog mode: the range is recomputed without padding, the bars are hidden, and
        /// clicks on ctr toggle the dialog. With usewheel, wheel turns over ctr also scroll the
        /// panel, provided ctr is the inner panel or one of its direct children.
        /// </summary>
        public bool SetArrowInputDialog(Control ctr, bool usewheel)
        {
            if (!_arrowItems.Contains(ctr))
            {
                _useArrowInputDialog = true;
                CheckScroll();
                CalcThisSize();
                ctr.Click += _eventItemClicked;
                if (usewheel)
                {
                    ctr.MouseWheel += _eventItemMouse;
                }
                _arrowItems.Add(ctr);
                return true;
            }
            return false;
        }

     
        /// <summary>
        /// Builds a delegate for CtlSizeChange on first use and caches it.
        /// </summary>
        private EventHandler CtlSizeChanged
        {
            get
            {
                if (_ctlSizeChanged == null)
                {
                    _ctlSizeChanged=new EventHandler(CtlSizeChange);
                }
                return _ctlSizeChanged;
            }
        }

        /// <summary>
        /// AddControl attaches this to each child's SizeChanged, so a resized child updates the
        /// range and then the layout.
        /// </summary>
        private void CtlSizeChange(object sender, EventArgs e)
        {
            CheckScroll();CalcThisSize(); 
        }

        /// <summary>
        /// スクロールパネル自体でクリック時スクロールダイアログを出すメソッド。
        /// </summary>
        /// <returns>すでに発動している場合はfalse。</returns>
        public bool SetArrowInputDialog()
        {
            // Same steps as SetArrowInputDialog(Control), with the inner panel as the target and
            // no wheel hookup.
            if (!_arrowItems.Contains(_ctlMainPanel))
            {
                _useArrowInputDialog = true;
                CheckScroll();
                CalcThisSize();
                Control ctr= _ctlMainPanel;

                ctr.Click += _eventItemClicked;
                _arrowItems.Add(ctr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detaches both handlers; removing a MouseWheel handler that was never added has no
        /// effect. When the last control goes, dialog mode ends and the bars return through
        /// CheckScroll and CalcThisSize. Returns false if ctr was not registered.
        /// </summary>
        public bool RemoveArrowInputDialog(Control ctr)
        {
            if (_arrowItems.Contains(ctr))
            {
                _arrowItems.Remove(ctr);
                ctr.Click -= _eventItemClicked;
                ctr.MouseWheel -= _eventItemMouse;
                if (_arrowItems.Count == 0)
                {
                    _useArrowInputDialog = false;
                    CheckScroll();
                    CalcThisSize();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Toggles the dialog, showing it near the cursor if hidden and hiding it if shown, but
        /// only while dialog mode is on and at least one axis needs scrolling.
        /// </summary>
        private void EventItemClicked(object sender, EventArgs e)
        {
            Control ctr = sender as Control;
            // Clicks from controls that are neither the inner panel nor its direct children detach
            // this handler and do nothing else.
            if (ctr != _ctlMainPanel && !_ctlMainPanel.Equals(ctr.Parent))
            {
                ctr.Click -= EventItemClicked;
                return;
            }
            if (_useArrowInputDialog)
            {
                if ((_neededV || _neededH))
                {
                    // The first click that shows the dialog creates it here; later clicks reuse
                    // it.
                    if (_aig == null)
                    {
                        InitAIG();
                        UtilControls.SetFormPositionOnCursor(_aig);
                        _aig.Show();
                    }
                    else
                    {
                        if (!_aig.Visible)
                        {
                            UtilControls.SetFormPositionOnCursor(_aig);
                            _aig.Show();
                        }
                        else
                        {
                            _aig.Hide();
                        }
                    }
                }
            }
        }

        private string GetString(ScrollBar bar)
        {
            return String.Format("{0},{1},{2}", bar.Value, bar.Minimum, bar.Maximum) +
                   String.Format(",{0},{1}", bar.SmallChange, bar.LargeChange);
        }

        #region Event of Control
        /// <summary>
        /// Attaches the ValueChanged handlers; this runs from base.OnLoad, after OnLoad has already
        /// run CheckScroll and CalcThisSize.
        /// </summary>
        private void VCBrowser_Load(object sender, EventArgs e)
        {
            _scrollH.ValueChanged += _scrollH_ValueChanged;
            _scrollV.ValueChanged += _scrollV_ValueChanged;
        }

        /// <summary>
        /// Moves every child whose anchor includes Top to its stored Y minus the bar value: a child
        /// stored at Y 300 with value 120 ends at Top 180. Children without Top stay where they
        /// are, and layout is suspended for the whole loop.
        /// </summary>
        private void _scrollV_ValueChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            foreach (Control ctr in _items.Keys)
            {
                if ((_items[ctr].Anchor & AnchorStyles.Top) == AnchorStyles.Top)
                {
                    ctr.Top = _items[ctr].Location.Y - _scrollV.Value;
                }
            }
            if (ChangedScrollValue != null)
            {
                // Arrow-key changes report the key through ScrollEventArgsWithKey; all other
                // changes report EndScroll.
                if (_lastKeysExist)
                {
                    ScrollEventArgsWithKey evarws = new ScrollEventArgsWithKey(_lastKeys, _scrollV.Value, ScrollOrientation.VerticalScroll);
                    ChangedScrollValue(this, evarws);
                }
                else
                {
                    ScrollEventArgs evar = new ScrollEventArgs(ScrollEventType.EndScroll, _scrollV.Value,
                                                               ScrollOrientation.VerticalScroll);
                    ChangedScrollValue(this, evar);
                }
                _lastKeysExist = false;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Horizontal counterpart: children anchored Left move to their stored X minus the bar
        /// value.
        /// </summary>
        private void _scrollH_ValueChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            foreach (Control ctr in _items.Keys)
            {
                if ((_items[ctr].Anchor & AnchorStyles.Left) == AnchorStyles.Left)
                {
                    ctr.Left = _items[ctr].Location.X - _scrollH.Value;
                }
            }
            if (ChangedScrollValue != null)
            {
                if (_lastKeysExist)
                {
                    ScrollEventArgsWithKey evarws = new ScrollEventArgsWithKey(_lastKeys, _scrollH.Value, ScrollOrientation.HorizontalScroll);
                    ChangedScrollValue(this, evarws);
                }
                else
                {
                    ScrollEventArgs evar = new ScrollEventArgs(ScrollEventType.EndScroll, _scrollH.Value, ScrollOrientation.HorizontalScroll);
                    ChangedScrollValue(this, evar);
                }
                _lastKeysExist = false;
                
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// With no registered children the bars keep their settings, but CalcThisSize still lays
        /// out the bars and panel. base.OnLoad comes last, and raising Load there attaches the
        /// ValueChanged handlers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_items.Count > 0)
            {
                CheckScroll();
            }
            CalcThisSize();
            base.OnLoad(e);
        }

        /// <summary>
        /// A resize changes the visible area, so the range is recomputed before the layout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (_items.Count > 0)
            {
                CheckScroll();
            }
            CalcThisSize();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// The direction is the negated sign of Delta: a forward turn (Delta 120) gives -1,
        /// scrolling up or left. Shift selects the large step and Control the horizontal bar.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Delta != 0)
            {
                int dirt = -(e.Delta/Math.Abs(e.Delta));
                bool islarge = false;
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    islarge = true;
                }
                Orientation o = Orientation.Vertical;
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    o = Orientation.Horizontal;
                }
                OnScroll(dirt, islarge, o);
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Dialog arrow clicks use the same stepping as keys and wheel.
        /// </summary>
        private void EventClickedArrow(object sender, ClickedArrowEventArgs e)
        {
            OnScroll(e.Direction, e.IsLarge, e.Orientation);
        }

        /// <summary>
        /// Page keys scroll vertically, or horizontally with Control (Keys.Next and Keys.Prior have
        /// the same values as PageDown and PageUp), and Shift picks the large step. The base still
        /// processes every key.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (_usePageKeyScroll)
            {
                switch (keyData)
                {
                    case Keys.PageDown:
                        OnScroll(1, false, Orientation.Vertical);
                        break;
                    case Keys.Shift | Keys.PageDown:
                        OnScroll(1, true, Orientation.Vertical);
                        break;
                    case Keys.PageUp:
                        OnScroll(-1, false, Orientation.Vertical);
                        break;
                    case Keys.Shift | Keys.PageUp:
                        OnScroll(-1, true, Orientation.Vertical);
                        break;
                    case Keys.Control | Keys.Next:
                        OnScroll(1, false, Orientation.Horizontal);
                        break;
                    case Keys.Control | Keys.Shift | Keys.Next:
                        OnScroll(1, true, Orientation.Horizontal);
                        break;
                    case Keys.Control | Keys.Prior:
                        OnScroll(-1, false, Orientation.Horizontal);
                        break;
                    case Keys.Control | Keys.Shift | Keys.Prior:
                        OnScroll(-1, true, Orientation.Horizontal);
                        break;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Arrow keys step the matching axis, Shift picks the large step, and the key is recorded
        /// in _lastKeys so the resulting ValueChanged reports it. The base still processes every
        /// key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_useArrowKeyScroll)
            {
                switch (keyData)
                {
                    case Keys.Up:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(-1, false, Orientation.Vertical);
                        break;
                    case Keys.Shift | Keys.Up:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(-1, true, Orientation.Vertical);
                        break;
                    case Keys.Down:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(1, false, Orientation.Vertical);
                        break;
                    case Keys.Shift | Keys.Down:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(1, true, Orientation.Vertical);
                        break;
                    case Keys.Right:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(1, false, Orientation.Horizontal);
                        break;
                    case Keys.Shift | Keys.Right:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(1, true, Orientation.Horizontal);
                        break;
                    case Keys.Left:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(-1, false, Orientation.Horizontal);
                        break;
                    case Keys.Shift | Keys.Left:
                        _lastKeys = keyData;
                        _lastKeysExist = true;
                        OnScroll(-1, true, Orientation.Horizontal);
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Moves one bar by one small or large step in the given direction, clamped to Minimum and
        /// the reachable top; an axis that needs no scrolling is left alone. Example: Value 130,
        /// LargeChange 28 and direction 1 give 158, which is clamped to 170 - 27 = 143.
        /// </summary>
        void OnScroll(int direction,bool islarge,Orientation orientasion)
        {
            if (orientasion == Orientation.Horizontal)
            {
                if (_neededH)
                {
                    int margin=_useArrowInputDialog?0:_hlarge-1;

                    int delta=islarge?_scrollH.LargeChange:_scrollH.SmallChange;

                    int v=_scrollH.Value+ direction * delta;
                    if( v> (_scrollH.Maximum-margin))
                    {
                        v = _scrollH.Maximum - margin;
                    }
                    else if (v < _scrollH.Minimum)
                    {
                        v = _scrollH.Minimum;
                    }
                    _scrollH.Value = v;
                }
            }
            else
            {
                if (_neededV)
                {
                    int margin = _useArrowInputDialog ? 0 : _vlarge-1;

                    int delta = islarge ? _scrollV.LargeChange : _scrollV.SmallChange;

                    int v = _scrollV.Value + direction * delta;
                    if (v > (_scrollV.Maximum-margin))
                    {
                        v = _scrollV.Maximum-margin;
                    }
                    else if (v < _scrollV.Minimum)
                    {
                        v = _scrollV.Minimum;
                    }
                    _scrollV.Value = v;
                }
            }
            // After any step in dialog mode, the dialog gets the current range and position, with
            // true as its second argument.
            if (_useArrowInputDialog)
            {
                Rectangle r2 = Rectangle.Empty;
                r2.Width = _neededH ? (_scrollH.Maximum - _scrollH.Minimum + 1) : 0;
                r2.X = _scrollH.Value;
                r2.Height = _neededV ? (_scrollV.Maximum - _scrollV.Minimum + 1) : 0;
                r2.Y = _scrollV.Value;
                if (_aig == null)
                {
                    InitAIG();
                }
                _aig.RefleshScrollPoint(r2, true);
            }
        }
#endregion

        #region Paint 抑制用

        /// <summary>
        /// While _suspendPaint is set, paint and background-erase messages are swallowed so the
        /// control is not redrawn; all other messages pass through.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_suspendPaint)
            {
                switch (m.Msg)
                {
                    case 0x000F: //WM_PAINT
                    case 0x0014: //WM_ERASEBKGND
                        return;
                }
            }
            base.WndProc(ref m);
        }

        #endregion

        #region ISupportBeginUpdate メンバ

        /// <summary>
        /// Calls are not counted: several BeginUpdate calls are undone by one EndUpdate, and
        /// UpdateDepth reports only 0 or 1. The parent is suspended before this control.
        /// </summary>
        public void BeginUpdate()
        {
            if (_supendParent != null)
            {
                _supendParent.BeginUpdate();
            }
            _suspendPaint = true;
        }

        /// <summary>
        /// Runs in the reverse order of BeginUpdate: this control first, then the parent.
        /// </summary>
        public void EndUpdate()
        {
            _suspendPaint = false;
            if (_supendParent != null)
            {
                _supendParent.EndUpdate();
            }
        }

        public int UpdateDepth
        {
            get
            {
                if (!_suspendPaint)
                {
                    return 0;
                }
                return 1;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The registration map is emptied on every Dispose call, whether disposing or not.
            if (_items != null)
            {
                _items.Clear();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The dialog is unsubscribed and disposed along with this control, and the field is
            // cleared.
            if (disposing && _aig != null)
            {
                _aig.ClickedArrow -= EventClickedArrow;
                _aig.Dispose();
                _aig = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._scrollV = new System.Windows.Forms.VScrollBar();
            this._scrollH = new System.Windows.Forms.HScrollBar();
            this._ctlMainPanel = new System.Windows.Forms.UserControl();
            this.SuspendLayout();
            // 
            // _scrollV
            // 
            this._scrollV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._scrollV.LargeChange = 20;
            this._scrollV.Location = new System.Drawing.Point(207, 0);
            this._scrollV.Name = "_scrollV";
            this._scrollV.Size = new System.Drawing.Size(17, 80);
            this._scrollV.SmallChange = 20;
            this._scrollV.TabIndex = 0;
            // 
            // _scrollH
            // 
            this._scrollH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._scrollH.Location = new System.Drawing.Point(0, 104);
            this._scrollH.Name = "_scrollH";
            this._scrollH.Size = new System.Drawing.Size(80, 17);
            this._scrollH.TabIndex = 1;
            // 
            // _ctlMainPanel
            // 
            this._ctlMainPanel.Location = new System.Drawing.Point(0, 0);
            this._ctlMainPanel.Margin = new System.Windows.Forms.Padding(0);
            this._ctlMainPanel.Name = "_ctlMainPanel";
            this._ctlMainPanel.Size = new System.Drawing.Size(200, 100);
            this._ctlMainPanel.TabIndex = 2;
            // 
            // AutoScrollPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ctlMainPanel);
            this.Controls.Add(this._scrollH);
            this.Controls.Add(this._scrollV);
            this.Name = "AutoScrollPanel";
            this.Size = new System.Drawing.Size(224, 121);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
