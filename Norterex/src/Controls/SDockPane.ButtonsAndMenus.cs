/*
 * Takes this pane out of the dock tree by letting the panes beside it absorb its area. It also
 * wires the pane's tab-bar buttons, slide buttons, drag-and-drop forwarding and close/tool context
 * menus. Each pane links down to children through DockPaneRight and DockPaneBottom, and up to its
 * parent through DockRoot with DockRootDirection, where Top means the parent links through
 * DockPaneBottom and Left means it links through DockPaneRight. The FindAndReset methods collect a
 * chain with GetInflatableList, stretch each pane in it, and splice the chain into this pane's
 * slot. The slide buttons share one timer whose Tag carries the direction. The close handlers
 * raise EBeforeCloseTabPage, remove the pages not cancelled, then raise EAfterCloseTabPage with
 * keywords captured before removal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

using Norterex.Common;
using Norterex.Controls.Design;

namespace Norterex.Controls
{
    public sealed partial class SDockPane : SDockBase , ISupportBeginUpdate, IEnumerable<SDockTabPage>
    {
        #region DockRightの不具合追加対応

        /// <summary>
        /// Lets the column reached from DockPaneRight through DockPaneBottom links absorb this
        /// pane. The column must lie wholly within this pane's Top..Bottom. Each pane in it moves
        /// its left edge to this.Left and gains this.Width, and the first pane takes this pane's
        /// place in the tree. DockPaneRight must not be null. Example: this pane at X=0, W=100 with
        /// a right pane at X=100, W=200 leaves that pane at X=0, W=300.
        /// </summary>
        private List<SDockPane> FindAndResetRight()
        {
            // DockContainerで呼ぶ前提になってんすよ。
            List<SDockPane> items = new List<SDockPane>();

            // Find
            DockPaneRight.GetInflatableList(ref items, Top, Bottom, Orientation.Vertical);

            // GetInflatableList sets the list to null through its ref parameter as soon as one
            // pane leaves the span. A null here means the column cannot fill this pane's height,
            // and nothing has been changed yet.
            if (items == null)
            {
                return null;
            }            

            // The list is never empty at this point because DockPaneRight itself was added first.
            // Its last pane must end exactly on this pane's bottom edge, otherwise the stretched
            // panes would not span the freed height, so the method throws before changing
            // anything.
            if( items[ items.Count-1 ].Bottom != Bottom ){
                throw new InvalidOperationException("アルゴリズムミス");
            }

            // Reset
            for (int i = 0; i < items.Count; i++)
            {
                SDockPane pane = items[i];
                // Each pane keeps its own Top and Height and only grows leftward over this pane's
                // width.
                Rectangle newRect = new Rectangle(this.Left, pane.Top, this.Width + pane.Width, pane.Height);
                pane.DockRect = newRect;
            }

            // Rebuild Tree
            if ( DockPaneBottom != null )
            {
                // 縦方向のTreeに横に繋げた場合はDP一つを残して全部DockRootがおかしくなる。
                SDockPane last = items[items.Count - 1];
                // This pane's bottom subtree is handed to the last pane of the column, whose
                // bottom edge equals this pane's bottom. The subtree is linked as a Top-direction
                // child, so it still hangs directly below its new parent.
                last.DockPaneBottom = DockPaneBottom;
                DockPaneBottom.DockRoot = last;
                DockPaneBottom.DockRootDirection = SDockDirection.Top;
                DockPaneBottom = null;
            }
            // The first pane replaces this pane under its parent through the same kind of link
            // that pointed at this pane. Without a parent, the first pane becomes the bay's
            // top-left pane.
            SDockPane first = items[0];
            if (DockRoot != null)
            {
                if (DockRootDirection == SDockDirection.Top)
                {
                    DockRoot.DockPaneBottom = first;
                    first.DockRoot = DockRoot;
                    first.DockRootDirection = SDockDirection.Top;
                }
                else
                {
                    DockRoot.DockPaneRight = first;
                    first.DockRoot = DockRoot;
                    first.DockRootDirection = SDockDirection.Left;
                }
            }
            else
            {
                DockParentBay.TopLeftPane = first;
                first.DockRoot = null;
            }
            // Clearing the remaining links detaches this pane completely; DockPaneBottom was
            // already moved and cleared above when it had a subtree.
            DockRoot = null;
            DockPaneRight = null;

            return items;
        }

        /// <summary>
        /// Mirror of FindAndResetRight on the other axis. The row reached from DockPaneBottom
        /// through DockPaneRight links must lie within Left..Right. Each pane moves up to this.Top
        /// and gains this.Height, the right subtree goes to the last pane, and the first pane takes
        /// this slot. DockPaneBottom must not be null. Example: this pane at Y=0, H=50 with a
        /// bottom pane at Y=50, H=80 gives Y=0, H=130.
        /// </summary>
        private List<SDockPane> FindAndResetBottom()
        {
            // DockContainerで呼ぶ前提になってんすよ。
            List<SDockPane> items = new List<SDockPane>();

            // Find
            DockPaneBottom.GetInflatableList(ref items, this.Left, this.Right, Orientation.Horizontal);
            
            // Null means some pane in the row sticks out past this pane's left or right edge, so
            // the row cannot take over its width and the tree is left as it was.
            if (items == null)
            {
                return null;
            }

            // The row must end on this pane's right edge so the taller panes cover exactly the
            // width being freed.
            if (items[items.Count - 1].Right != Right)
            {
                throw new InvalidOperationException("アルゴリズムミス");
            }

            // Reset
            for (int i = 0; i < items.Count; i++)
            {
                SDockPane pane = items[i];
                // Each pane keeps its Left and Width and only grows upward over this pane's
                // height.
                Rectangle newRect = new Rectangle(pane.Left, this.Top, pane.Width, this.Height + pane.Height);
                pane.DockRect = newRect;
            }

            // Rebuild Tree
            if (DockPaneRight != null)
            {
                // The right subtree is linked with direction Left under the last pane, whose right
                // edge matches this pane's, so it stays directly to the right of its new parent.
                SDockPane last = items[items.Count - 1];
                last.DockPaneRight = DockPaneRight;
                DockPaneRight.DockRoot = last;
                DockPaneRight.DockRootDirection = SDockDirection.Left;
                DockPaneRight = null;
            }
            // Same splice as in FindAndResetRight: the first pane of the row inherits this pane's
            // parent link, or becomes the bay's top-left pane when there is no parent.
            SDockPane first = items[0];
            if (DockRoot != null)
            {
                if (DockRootDirection == SDockDirection.Top)
                {
                    DockRoot.DockPaneBottom = first;
                    first.DockRoot = DockRoot;
                    first.DockRootDirection = SDockDirection.Top;
                }
                else
                {
                    DockRoot.DockPaneRight = first;
                    first.DockRoot = DockRoot;
                    first.DockRootDirection = SDockDirection.Left;
                }
            }
            else
            {
                DockParentBay.TopLeftPane = first;
                first.DockRoot = null;
            }
            DockRoot = null;
            DockPaneBottom = null;

            return items;
        }

        /// <summary>
        /// Appends this pane, then recurses along DockPaneRight (Horizontal) or DockPaneBottom
        /// (Vertical) while each pane lies within spoint..epoint on that axis. The list must be
        /// non-null on entry. Because the list is passed by ref all the way down, a null set by the
        /// deepest call replaces the caller's list too. Example: span 0..300 with panes at 0..100,
        /// 100..200 and 200..350 yields null.
        /// </summary>
        private void GetInflatableList(ref List<SDockPane> items, int spoint, int epoint, Orientation ori)
        {
            switch (ori)
            {
                case Orientation.Horizontal:
                    if (spoint <= this.Left && this.Right <= epoint)
                    {
                        items.Add(this);
                        if (DockPaneRight != null)
                        {
                            DockPaneRight.GetInflatableList(ref items, spoint, epoint, ori);
                        }
                    }
                    else
                    {
                        // An out-of-range pane discards everything gathered so far; the callers
                        // have already added their own panes, so they add nothing more after the
                        // recursion returns.
                        items = null;
                    }
                    break;
                case Orientation.Vertical:
                    if (spoint <= this.Top && this.Bottom <= epoint)
                    {
                        items.Add(this);
                        if (DockPaneBottom != null)
                        {
                            DockPaneBottom.GetInflatableList(ref items, spoint, epoint, ori);
                        }
                    }
                    else
                    {
                        items = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Climbs DockRoot while this pane is attached across the requested direction. Left is used
        /// for Horizontal and Top for Vertical. It stops at a root pane or at the first pane
        /// attached along that direction, and gathers from there with
        /// AddEndPaneForGetInflatableForRoot.
        /// </summary>
        private void GetInflatableListForRoot(ref List<SDockPane> items, int spoint, int epoint, int splitSPos, Orientation ori)
        {
            // PaneBottomかPaneRightのうち、分岐方向が合ってるTree末端側に行くPane」のリストを作る。
            // ただし、ソートされておらず、
            // 「DockPaneBottomの場合はDockPaneRightするPaneが先に来て、
            // 　DockPaneRightの場合はDockPaneBottomするPaneが先に来る」
            // なんか特色が強いかもしれん。

            SDockDirection direction = (ori == Orientation.Horizontal) ? SDockDirection.Left : SDockDirection.Top;
            if (DockRoot == null || DockRootDirection == direction)
            {
                AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
            }
            else
            {
                DockRoot.GetInflatableListForRoot(ref items, spoint, epoint, splitSPos, ori);
            }
        }

        /// <summary>
        /// Horizontal gathers panes whose bottom edge lies exactly on splitSPos and whose
        /// Left..Right fits inside spoint..epoint. It descends the bottom branch only while a pane
        /// ends above the line, and also walks the right branch. Vertical does the same with right
        /// edges and the axes swapped. Example: splitSPos=200 and span 0..300 collect a pane with
        /// Bottom=200, Left=0, Right=100.
        /// </summary>
        private void AddEndPaneForGetInflatableForRoot(ref List<SDockPane> items, int spoint, int epoint, int splitSPos, Orientation ori)
        {
            // こいつも内部メソッド。
            switch (ori)
            {
                case Orientation.Horizontal:
                    // A pane lying on the split line is treated as an end of the search even if it
                    // has a bottom child, because the panes below it lie past the line.
                    if (DockPaneBottom == null || this.Bottom == splitSPos)
                    {
                        if (this.Bottom == splitSPos && this.Left >= spoint && this.Right <= epoint)
                        {
                            items.Add(this);
                        }
                    }
                    else if (this.Bottom <= splitSPos)
                    {
                        // 分割線の下側にある場合だけ末端にいく可能性あり。
                        DockPaneBottom.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    // The right branch is tried independently of the bottom branch so that
                    // neighbours on the same line are found too. A right child reaching past
                    // epoint is skipped together with its whole subtree.
                    if( DockPaneRight != null && DockPaneRight.Right <= epoint )
                    {
                        DockPaneRight.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    break;
                case Orientation.Vertical:
                    // Vertical case: a pane whose right edge lies on the split line ends the
                    // search on that branch, and only panes whose Top..Bottom fits the span are
                    // added.
                    if (DockPaneRight == null || this.Right == splitSPos)
                    {
                        if (this.Right == splitSPos && this.Top >= spoint && this.Bottom <= epoint)
                        {
                            items.Add(this);
                        }
                    }
                    else if (this.Right <= splitSPos)
                    {
                        // 分割線の下側にある場合だけ末端にいく可能性あり。
                        DockPaneRight.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    // As in the horizontal case, the bottom branch is walked separately and is
                    // dropped when its bottom edge passes epoint.
                    if( DockPaneBottom != null && DockPaneBottom.Bottom <= epoint)
                    {
                        DockPaneBottom.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    break;
            }
        }

        #endregion


        #region DockPaneクラスのうち、外部からの依存解消して、さらに「フォームデザイン上必要ない部分」をリファクタ

        #region まだ依存があるメソッド

        /// <summary>
        /// DockContainer#OnPaintOnから呼ばれる。デバッグ用のお絵かきする
        /// </summary>
        internal void DoPaintOn( int depth ,
                                                    Graphics g,
                                                    Brush tb,
                                                    Pen bdr,
                                                    Pen bdr2,
                                                    Pen rp,
                                                    Pen bp )
        {
            // Draws the tree for debugging. It outlines each pane twice and labels it with its
            // depth plus "b" or "r" for each child it has, and the last direction when it has one.
            // It draws arrows from its midpoint to each child's midpoint, then recurses with
            // depth+1. The arrow cap is set on the shared pens, so it remains set on them
            // afterwards.
            RectangleF rct = RectangleF.FromLTRB(Left, Top, Right, Bottom);            
            Rectangle r = new Rectangle(Location, Size);
            Rectangle r2 = DockRect;
            g.DrawRectangle(bdr, r);
            g.DrawRectangle(bdr2, r);

            string s = depth.ToString();

            bool isDir = false;
            if (DockPaneBottom != null)
            {
                s += "b";
                isDir = true;
            }
            if (DockPaneRight != null)
            {
                s += "r";
                isDir = true;
            }
            if (isDir)
            {
                s += ":" + DockPaneLastDirection.ToString();
            }

            g.DrawString( s, Font, tb, rct);

            Point cPoint = GetMid();
            
            if ( DockPaneRight != null )
            {
                Point newCPoint = DockPaneRight.GetMid();
                // Taking the smaller Y keeps the arrow level with this pane's midpoint whenever
                // the right child's midpoint is lower, so it points straight across.
                newCPoint.Y = Math.Min(cPoint.Y, newCPoint.Y);
                rp.EndCap = LineCap.ArrowAnchor;
                g.DrawLine(rp, cPoint, newCPoint);
                DockPaneRight.DoPaintOn( depth+1, g, tb, bdr, bdr2, rp, bp);
            }
            if( DockPaneBottom != null )
            {
                Point newCPoint = DockPaneBottom.GetMid();
                // Likewise, the smaller X keeps the arrow to the bottom child vertical when that
                // child's centre lies further right.
                newCPoint.X = Math.Min(cPoint.X, newCPoint.X); 
                bp.EndCap = LineCap.ArrowAnchor;
                g.DrawLine( bp, cPoint ,newCPoint);
                DockPaneBottom.DoPaintOn( depth+1, g, tb, bdr, bdr2, rp, bp);
            }
        }


        /// <summary>
        /// Returns the centre of DockRect with two adjustments. X moves to the bottom child's
        /// horizontal centre when this centre lies right of that child. Y moves to the right
        /// child's vertical centre when this centre lies below that child. The DoPaintOn arrows
        /// then start over the child. Example: DockRect X=0, W=400 gives centX=200; a bottom child
        /// at X=0, W=100 changes it to 50.
        /// </summary>
        private Point GetMid()
        {
            int centX;
            int centY;

            Rectangle rct = DockRect;
            centX = rct.Left + DockRect.Width / 2;
            if (DockPaneBottom != null)
            {
                if (centX > DockPaneBottom.DockRect.Right)
                {
                    Rectangle rct2 = DockPaneBottom.DockRect;
                    centX = rct2.Left + DockPaneBottom.DockRect.Width / 2;                    
                }
            }
            Rectangle rct3 = DockRect;
            centY = rct3.Top + DockRect.Height / 2;

            if (DockPaneRight != null)
            {
                if (centY > DockPaneRight.DockRect.Bottom)
                {
                    centY = DockPaneRight.Top + DockPaneRight.DockRect.Height / 2;
                }
            }


            return new Point(centX, centY);
        }

        #endregion


        /// <summary>
        /// The cast makes the null argument select the SDockBase constructor overload.
        /// </summary>
        public SDockPane() : this((SDockBase)null) { }

        private readonly object syncObj = new object();

        /// <summary>
        /// DockContainerによって呼ばれる。DockTreeを構成する連結子一つ分。
        /// 渡されたものは親として利用する。
        /// </summary>
        public SDockPane(SDockBase root)
        {
            // _suspendAll stays true and layout stays suspended for the whole constructor, so
            // building sub-controls and setting properties does not run layout halfway; both are
            // released only at the end.
            this.DockRect = Rectangle.Empty;

            this._suspendAll = true;

            this.SuspendLayout();

            _subItems = new List<Control>();

            _buttonClose = new ButtonSimbol();
            _buttonTool = new ButtonPin();
            _buttonL = new ButtonPin();
            _buttonR = new ButtonPin();
            _tabbar = new SDockTabBar();
            _tps = new TabPageCollection(this);
            
            _le = new SDockingPaneLayoutEngine(this);

            // The page-selector menu is created up front and its Closed event subscribed once;
            // _cmPageSelBuffer keeps the items it shows.
            _cmPageSelector = new ContextMenuStrip();
            _cmPageSelector.Closed += new ToolStripDropDownClosedEventHandler(_cmPageSelector_Closed);
            _cmPageSelBuffer = new List<ToolStripItem>();

            // -1 records that no index has been stored yet.
            _lastSelectedIndex = -1;
            
            _hasHandle = true;
            _doNotChange = 0;

            this.AutoShowStopTick = int.MinValue;
            
            // Sub-components exist before InitializeComponent runs. The main properties and text
            // are then set between BeginUpdate and EndUpdate(false), so the changes are applied
            // together.
            InitializeSubComponent();

            InitializeComponent();

            BeginUpdate();
            this.InitalizeMainProperties(root);

            this.InitializeText(root);
            EndUpdate(false);

            _buttonTool.SetStandardClick(true);
            _buttonTool.MouseMove += new MouseEventHandler(_buttonTool_MouseMove);

            // The pane's own close button and the tab bar's close button share buttonCloseMouseup,
            // which uses the sender to decide where the close menu appears.
            _buttonClose.MouseUp += new MouseEventHandler(buttonCloseMouseup);
            _buttonTool.MouseClick += new MouseEventHandler(_buttonTool_MouseClick);
            _tabbar.ButtonTool.Click += new EventHandler(ButtonTool_Click);
            _tabbar.ButtonClose.MouseUp += new MouseEventHandler(buttonCloseMouseup);
            _tabbar.ButtonPin.MouseClick += new MouseEventHandler(ButtonPin_MouseClick);

            // The slide timer fires every 100 ms while a slide button is held. _slideStepHandler
            // is created once so every tick invokes the same delegate.
            _timerSliding = new System.Windows.Forms.Timer();
            _timerSliding.Tick += new EventHandler(_timerSliding_Tick);
            _timerSliding.Interval = 100;
            _slideStepHandler = new EventHandler(EventSlideStep);

            _buttonL.MouseDown += new MouseEventHandler( buttonSlideL_MouseDown);
            _buttonR.MouseDown += new MouseEventHandler(buttonSlideR_MouseDown);
            _buttonL.MouseUp += new MouseEventHandler(buttonSlideL_MouseUp);
            _buttonR.MouseUp += new MouseEventHandler(buttonSlideR_MouseUp);

            _buttonL.MouseLeave += new EventHandler(buttonSlideL_MouseLeave);
            _buttonR.MouseLeave += new EventHandler(buttonSlideR_MouseLeave);

            // Dragging a tab page onto a slide button starts the same timed stepping as pressing
            // it; leaving or dropping stops it.
            _buttonL.DragEnter += new DragEventHandler(buttonSlideL_DragEnter);
            _buttonL.DragLeave += new EventHandler(buttonSlideL_DragLeave);
            _buttonR.DragEnter += new DragEventHandler(buttonSlideR_DragEnter);
            _buttonR.DragLeave += new EventHandler(buttonSlideR_DragLeave);

            _buttonL.DragDrop += new DragEventHandler(buttonSlideL_DragDrop);
            _buttonR.DragDrop += new DragEventHandler(buttonSlideR_DragDrop);

            // Drag enter, over and drop on the tab bar are forwarded to the pane's own handlers,
            // so dropping on the bar acts like dropping on the pane.
            _tabbar.DragEnter += new DragEventHandler(_tabbar_DragEnter);
            _tabbar.DragOver += new DragEventHandler(_tabbar_DragOver);
            _tabbar.DragLeave += new EventHandler(_tabbar_DragLeave);
            _tabbar.DragDrop += new DragEventHandler(_tabbar_DragDrop);
            
            this.UseBar = true;
            
            this.ResumeLayout(false);
            this._suspendAll = false; 
        }

        /// <summary>
        /// Releases what the constructor and the painting code hold. It stops and unsubscribes the
        /// slide timer and disposes pens, brushes, the page-selector menu with its buffered items,
        /// and the page collection. Each field is null-checked and then set to null, so a second
        /// call finds nothing left to release.
        /// </summary>
        private void DisposeMainItems()
        {

            if (_subItems != null) _subItems.Clear();
            _subItems = null;            

            if (_timerSliding != null)
            {
                if (_timerSliding.Enabled)
                {
                    _timerSliding.Stop();
                }
                // Removing with a new EventHandler works because delegates are equal when their
                // target and method match.
                _timerSliding.Tick -= new EventHandler(_timerSliding_Tick);
                _timerSliding.Dispose();
            }
            // Clearing _dea stops a later DragLeave from replaying a stored drag as a drop.
            _dea = null;
            _timerSliding = null;

	        if( _penBorder != null ) _penBorder.Dispose();
            _penBorder = null;

            if (_buttonShadowPen != null) _buttonShadowPen.Dispose();
            _buttonShadowPen = null;

            if (_brushForeColor2 != null) { _brushForeColor2.Dispose(); _brushForeColor2 = null; }
            if (_brushForeColor2InActive != null) { _brushForeColor2InActive.Dispose(); _brushForeColor2InActive = null; }

            if (_cmPageSelector != null)
            {
                _cmPageSelector.Items.Clear();
                _cmPageSelector.Dispose();
            }
            _cmPageSelector = null;
            if (_cmPageSelBuffer != null)
            {
                // Items held in _cmPageSelBuffer are disposed one by one before the buffer is
                // cleared.
                foreach (ToolStripItem item in _cmPageSelBuffer)
                {
                    item.Dispose();
                }
                _cmPageSelBuffer.Clear();
            }
            _cmPageSelBuffer = null;

            if (_tps != null)
            {
                _tps.Dispose();
            }
            _tps = null;
            if (_le != null)
            {
                _le = null;
            }
        }

        private void _tabbar_DragEnter(object sender, DragEventArgs e)
        {
            OnDragEnter(e);
        }

        private void _tabbar_DragOver(object sender, DragEventArgs e)
        {
            OnDragOver(e);
        }

        private void _tabbar_DragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        /// <summary>
        /// DragLeave is not forwarded to the pane; the bar is only repainted.
        /// </summary>
        private void _tabbar_DragLeave(object sender, EventArgs e)
        {
            _tabbar.Invalidate();
        }

        /// <summary>
        /// Ends sliding on the right button. If the timer never ticked, as on a quick click, one
        /// step is taken now so a click still moves one tab. Otherwise the tabs already moved and
        /// only DoUpdate runs. The null sender makes EventSlideStep select the next tab.
        /// </summary>
        private void buttonSlideR_MouseUp(object sender, MouseEventArgs e)
        {
            if( _timerSliding != null )
            {
                _le.IsSlideMode = false;
                _timerSliding.Stop();
                if (!_doneSliding)
                {
                    EventSlideStep(null, EventArgs.Empty);
                }
                else
                {
                    DoUpdate();
                }
            }
        }

        /// <summary>
        /// Same as the right button, except that passing this as sender makes EventSlideStep select
        /// the previous tab.
        /// </summary>
        private void buttonSlideL_MouseUp(object sender, MouseEventArgs e)
        {
            if( _timerSliding != null )
            {
                _le.IsSlideMode = false;
                _timerSliding.Stop();
                if (!_doneSliding)
                {
                    EventSlideStep(this, EventArgs.Empty);
                }
                else
                {
                    DoUpdate();
                }
            }
        }

        /// <summary>
        /// Leaving the button while sliding stops the timer and refreshes, without the single step
        /// that a mouse-up adds.
        /// </summary>
        private void buttonSlideR_MouseLeave(object sender, EventArgs e)
        {            
            if (_timerSliding != null && _timerSliding.Enabled)
            {
                _le.IsSlideMode = false;
                _timerSliding.Stop();
                DoUpdate();
            }
        }

        private void buttonSlideL_MouseLeave(object sender, EventArgs e)
        {
            if (_timerSliding != null && _timerSliding.Enabled)
            {
                _le.IsSlideMode = false;
                _timerSliding.Stop();
                DoUpdate();
            }
        }

        /// <summary>
        /// A null Tag tells the timer to step forward. _doneSliding is reset so the mouse-up can
        /// tell whether any tick happened.
        /// </summary>
        private void buttonSlideR_MouseDown(object sender, MouseEventArgs e)
        {
            if (_timerSliding != null)
            {
                _le.IsSlideMode = true;
                _timerSliding.Tag = null;//Finish, null = All Done.
                _doneSliding = false;             
                _timerSliding.Start();
            }
        }

        /// <summary>
        /// Any non-null Tag tells the timer to step backward.
        /// </summary>
        private void buttonSlideL_MouseDown(object sender, MouseEventArgs e)
        {
            if (_timerSliding != null)
            {
                _le.IsSlideMode = true;
                _timerSliding.Tag = true;
                _doneSliding = false;    
                _timerSliding.Start();
            }
        }

        /// <summary>
        /// The sender is a direction flag rather than the event source: null selects the next tab
        /// and anything else the previous one. _doneSliding records that at least one step was
        /// made.
        /// </summary>
        private void EventSlideStep(object sender, EventArgs e)
        {            
            _doneSliding = true;
            if (sender == null)
            {
                SelectNextTab(true);
            }
            else
            {
                SelectPrevTab(true);
            }
        }

        /// <summary>
        /// Each tick makes one step in the direction held in Tag, so holding a slide button keeps
        /// moving the selection one tab per interval.
        /// </summary>
        private void _timerSliding_Tick(object sender, EventArgs e)
        {
            if (_timerSliding.Tag != null)
            {
                // The timer's sender is replaced by this or null, because EventSlideStep
                // treats the sender as the direction flag.
                Invoke(_slideStepHandler, new object[] { this, EventArgs.Empty });
            }
            else
            {
                Invoke(_slideStepHandler, new object[] { null, EventArgs.Empty });
            }
        }

        /// <summary>
        /// Accepts only dragged SDockTabPage data. Sliding stops first, then the drop goes to the
        /// selected tab's button, or to the pane itself when no tab is selected. _dea is cleared
        /// whatever data was dropped.
        /// </summary>
        private void buttonSlideR_DragDrop(object sender, DragEventArgs e)
        {
            if (e != null && e.Data.GetDataPresent(typeof(SDockTabPage)))
            {
                e.Effect = DragDropEffects.Move;
                if (SelectedTab != null)
                {
                    SDockTabPage page = SelectedTab;
                    buttonSlideR_MouseLeave(_buttonR, EventArgs.Empty);
                    page.Button.DoOnDragDrop(e);
                }
                else
                {
                    buttonSlideR_MouseLeave(_buttonR, EventArgs.Empty);
                    this.OnDragDrop(e);
                }
            }
            _dea = null;            
        }

        private void buttonSlideL_DragDrop(object sender, DragEventArgs e)
        {
            // Unlike the right button, sliding is stopped before the type check, so a drop of any
            // data ends sliding here.
            buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
            if (e != null && e.Data.GetDataPresent(typeof(SDockTabPage)))
            {
                e.Effect = DragDropEffects.Move;
                if (SelectedTab != null)
                {
                    SDockTabPage page = SelectedTab;
                    buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
                    page.Button.DoOnDragDrop(e);
                }
                else
                {
                    buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
                    this.OnDragDrop(e);
                }
            }
            _dea = null;
        }

        /// <summary>
        /// If DragLeave fires while the cursor is still inside the button and a drag enter was
        /// stored in _dea, the stored args are replayed as a drop on this button. In every case
        /// sliding stops.
        /// </summary>
        private void buttonSlideR_DragLeave(object sender, EventArgs e)
        {
            Point pt = Cursor.Position;

            if (_buttonR.ClientRectangle.Contains(_buttonR.PointToClient(pt)))
            {
                if (_dea != null)
                {
                    buttonSlideR_MouseLeave(_buttonR, EventArgs.Empty);
                    buttonSlideR_DragDrop(sender, _dea);
                }
                else
                {
                    buttonSlideR_MouseLeave(_buttonR, EventArgs.Empty);
                }
            }
            else
            {
                this.buttonSlideR_MouseLeave(_buttonR, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only tab-page data starts sliding. The args are kept in _dea for a possible replay in
        /// DragLeave, and a synthetic left-button press starts the timer.
        /// </summary>
        private void buttonSlideR_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(SDockTabPage)))
            {
                e.Effect = DragDropEffects.Move;
                _dea = e;
                buttonSlideR_MouseDown(_buttonR, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        /// <summary>
        /// Left-button version of the DragLeave replay: it stops sliding first, then replays _dea
        /// as a drop when the cursor is still over the button.
        /// </summary>
        private void buttonSlideL_DragLeave(object sender, EventArgs e)
        {
            buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
            Point pt = Cursor.Position;
            if (_buttonL.ClientRectangle.Contains(_buttonL.PointToClient(pt)))
            {
                if (_dea != null)
                {
                    buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
                    buttonSlideL_DragDrop(sender, _dea);
                }
                else
                {
                    buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
                }
            }
            else
            {
                this.buttonSlideL_MouseLeave(_buttonL, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same as the right button's drag enter, but the synthetic press starts stepping backward.
        /// </summary>
        private void buttonSlideL_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(SDockTabPage)))
            {
                e.Effect = DragDropEffects.Move;
                _dea = e;
                buttonSlideL_MouseDown(_buttonL, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        /// <summary>
        /// Does nothing unless _useCloseButton is set. A left click closes only the selected tab,
        /// and only when EBeforeCloseTabPage has a handler. A right click shows the close menu.
        /// </summary>
        private void buttonCloseMouseup(object sender, MouseEventArgs e)
        {
            if (_useCloseButton)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // 左クリックならすぐ表示中のやつは消す。Cancel設定がある時は消してはならん
                    if (EBeforeCloseTabPage != null && _tps.SelectedTab != null)
                    {
                        SDockTabPage seltab = _tps.SelectedTab;

                        // もし次のタブがあった場合、次のタブが自動選択されたほうがこの後挙動が素直になるので
                        // ここでイベント通知してから消す。

                        BeforeCloseTabPageEventArgs ctea = new BeforeCloseTabPageEventArgs(new SDockTabPage[] { seltab });

                        // Keywords are captured before removal so they can still be reported after
                        // the page has been removed or disposed.
                        string[] s = null;
                        AfterCloseTabPageEventHandler del = EAfterCloseTabPage;
                        if (del != null)
                        {
                            s = new string[1] { seltab.Keyword };
                        }

                        bool isZero = false;

                        // The tab is removed only if neither the whole close nor this page's own
                        // CancelPages entry was cancelled. DisposePages decides whether the
                        // removed page is also disposed.
                        EBeforeCloseTabPage(this, ctea);

                        if (ctea.CancelPages[0] == false && ctea.Cancel == false)
                        {
                            // SuspendOnPage0 is held during the removal, and the zero-page case is
                            // then handled explicitly with OnPageZero after the after-close event.
                            _tps.SuspendOnPage0 = true;
                            BeginUpdate();

                            _tps.Remove(seltab);
                            if (ctea.DisposePages[0])
                            {
                                seltab.Dispose();
                            }

                            EndUpdate();
                            _tps.SuspendOnPage0 = false;
                            // When the last page went away, the after-close event is raised before
                            // OnPageZero, and isZero keeps it from being raised a second time
                            // below.
                            if (_tps.Count == 0)
                            {
                                if (del != null)
                                {
                                    del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                                }
                                isZero = true;
                                OnPageZero();
                            }
                        }
                        // In every other case the after-close event still fires when a handler
                        // exists, including when the close was cancelled, listing the keyword of
                        // the tab that was asked for.
                        if (!isZero && del != null)
                        {
                            // ok、キャンセルされなかった。結果を全通知する
                            del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                        }
                    }

                }
                else if (e.Button == MouseButtons.Right && EBeforeCloseTabPage != null)
                {
                    // 今のボタンがこのボタンならこのボタンを直接渡す。
                    // そうでなければベースのボタンを渡す。
                    if (sender == _buttonClose)
                    {
                        // The pane's own close button opens the menu on the side given by
                        // _tabAlignment; the tab bar's button uses Top.
                        this.ShowCloseMenu(_buttonClose, _tabAlignment);
                    }
                    else
                    {
                        this.ShowCloseMenu(_tabbar.ButtonClose, SDockDirection.Top);
                    }
                }
            }
        }

        private void _dummyMenu_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the close menu only when there are two or more tabs, building it on first use. The
        /// left and right entries, at indexes 1 and 2, are hidden when nothing lies on that side.
        /// Example: with 3 tabs and SelectedIndex 0, left is hidden and right is shown.
        /// </summary>
        internal void ShowCloseMenu( Control target, SDockDirection align)
        {
            if (TabCount > 1)
            {
                if (_cmClose == null)
                {
                    InitializeMenuClose();
                }

                // 最初か最後であれば矢印は表示しない
                if (SelectedIndex > 0)
                {
                    _cmClose.Items[1].Visible = true;// Left
                }
                else
                {
                    _cmClose.Items[1].Visible = false;// Left
                }
                if (SelectedIndex < (TabCount - 1))
                {
                    _cmClose.Items[2].Visible = true;// Right
                }
                else
                {
                    _cmClose.Items[2].Visible = false;// Right
                }

                ShowMenuOnControl(_cmClose, target,target.Parent, align);
            }
        }

        /// <summary>
        /// Item order matters: ShowCloseMenu reaches the left and right entries by index 1 and 2.
        /// </summary>
        private void InitializeMenuClose()
        {
            _cmClose = new ContextMenuStrip();

            ToolStripMenuItem item1 = new ToolStripMenuItem(TextOnCloseAll);
            ToolStripMenuItem item2 = new ToolStripMenuItem(TextOnCloseLeftSide);
            ToolStripMenuItem item3 = new ToolStripMenuItem(TextOnCloseRightSide);

            item1.Click += new EventHandler(EventClick_CloseAll);
            item2.Click += new EventHandler(EventClick_CloseLeft);
            item3.Click += new EventHandler(EventClick_CloseRight);

            _cmClose.Items.Add(item1);
            _cmClose.Items.Add(item2);
            _cmClose.Items.Add(item3);
        }

        private void DisposeMenuClose()
        {
            if (_cmClose != null)
            {
                _cmClose.Dispose();
            }
            _cmClose = null;
        }

        /// <summary>
        /// Closes each tab after the selected one. Example: 5 tabs with SelectedIndex 1 give c1 = 5
        /// - 1 - 1 = 3 and pages at indexes 2, 3 and 4. Pages are copied into an array first
        /// because removing them shifts the indexes.
        /// </summary>
        private void EventClick_CloseRight(object sender, EventArgs e)
        {
            int c1 = _tps.Count - 1 - _tps.SelectedIndex;
            if (c1 > 0)
            {
                SDockTabPage[] pp = new SDockTabPage[c1];
                for (int t = 0; t < c1; t++)
                {
                    pp[t] = _tps[_tps.SelectedIndex + t + 1];
                }
                string[] s = null;
                AfterCloseTabPageEventHandler del = EAfterCloseTabPage;
                if (del != null)
                {
                    s = new string[c1];
                    for (int t = 0; t < c1; t++)
                    {
                        s[t] = pp[t].Keyword;
                    }
                }

                BeforeCloseTabPageEventArgs ctea = new BeforeCloseTabPageEventArgs(pp);

                // CancelPages and DisposePages are read by the same index as the array passed in,
                // so each decision applies to its own page.
                EBeforeCloseTabPage(this, ctea);
                if (ctea.Cancel == false)
                {
                    BeginUpdate();

                    for (int t = 0; t < c1; t++)
                    {
                        SDockTabPage page = pp[t];
                        if (ctea.CancelPages[t] == false)
                        {
                            _tps.Remove(page);
                            if (ctea.DisposePages[t])
                            {
                                page.Dispose();
                            }
                        }
                    }
                    EndUpdate();
                }

                // The after-close event lists every requested keyword whether or not the close or
                // single pages were cancelled.
                if (del != null)
                {
                    del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                }
            }
        }

        /// <summary>
        /// Closes each tab before the selected one, nearest first. Example: SelectedIndex 3 gives
        /// c1 = 3 and pages at 2, 1 and 0, and the CancelPages and DisposePages entries follow that
        /// order. Nothing happens when the first tab is selected.
        /// </summary>
        private void EventClick_CloseLeft(object sender, EventArgs e)
        {
            int c1 = _tps.SelectedIndex;
            if (c1 > 0)
            {
                SDockTabPage[] pp = new SDockTabPage[c1];
                for (int t = 0; t < c1; t++)
                {
                    pp[t] = _tps[_tps.SelectedIndex - t - 1];
                }

                string[] s = null;
                AfterCloseTabPageEventHandler del = EAfterCloseTabPage;
                if (del != null)
                {
                    s = new string[c1];
                    for (int t = 0; t < c1; t++)
                    {
                        s[t] = pp[t].Keyword;
                    }
                }

                BeforeCloseTabPageEventArgs ctea = new BeforeCloseTabPageEventArgs(pp);

                EBeforeCloseTabPage(this, ctea);
                if (ctea.Cancel == false)
                {
                    BeginUpdate();

                    for (int t = 0; t < c1; t++)
                    {
                        SDockTabPage page = pp[t];
                        if (ctea.CancelPages[t] == false)
                        {
                            _tps.Remove(page);
                            if (ctea.DisposePages[t])
                            {
                                page.Dispose();
                            }
                        }
                    }

                    EndUpdate();
                }

                if (del != null)
                {
                    del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                }
            }
        }

        /// <summary>
        /// Snapshots all pages so that removing them does not disturb the loop. It lets the
        /// handlers cancel the whole close or single pages, removes and optionally disposes the
        /// rest, and treats an emptied pane as the single-tab close does.
        /// </summary>
        private void EventClick_CloseAll(object sender, EventArgs e)
        {
            SDockTabPage[] pp = new SDockTabPage[_tps.Count];
            _tps.CopyTo(pp, 0);

            string[] s = null;
            AfterCloseTabPageEventHandler del = EAfterCloseTabPage;
            if (del != null)
            {
                s = new string[pp.Length];
                for (int t = 0; t < pp.Length; t++)
                {
                    s[t] = pp[t].Keyword;
                }
            }

            BeforeCloseTabPageEventArgs ctea = new BeforeCloseTabPageEventArgs(pp);


            EBeforeCloseTabPage(this, ctea);

            bool isZero = false;

            if (ctea.Cancel == false)
            {
                BeginUpdate();

                _tps.SuspendOnPage0 = true;
                for (int t = 0; t < pp.Length; t++)
                {
                    SDockTabPage page = pp[t];
                    if (ctea.CancelPages[t] == false)
                    {
                        _tps.Remove(page);
                        if (ctea.DisposePages[t])
                        {
                            page.Dispose();
                        }
                    }
                }
                _tps.SuspendOnPage0 = false;
                EndUpdate();
                // Only when every page was removed does the after-close event run before
                // OnPageZero; isZero then stops the second notification below.
                if (_tps.Count == 0)
                {
                    if (del != null)
                    {
                        del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                    }
                    isZero = true;
                    OnPageZero();
                }
            }

            if (!isZero && del != null)
            {
                // ok、キャンセルされなかった。結果を全通知する
                del.Invoke(this, new AfterCloseTabPageEventArgs(s));
            }

        }
        /// <summary>
        /// MDIフォームのQueryCloseから呼ばれる。
        /// </summary>
        internal BeforeCloseTabPageEventArgs OnCloseAll()
        {
            // Returns null when there are no pages or no before-close handler. Otherwise it closes
            // pages as EventClick_CloseAll does and returns the handler's args.
            if (_tps != null && _tps.Count > 0 && EBeforeCloseTabPage != null)
            {
                SDockTabPage[] pp = new SDockTabPage[_tps.Count];
                _tps.CopyTo(pp, 0);

                string[] s = null;
                AfterCloseTabPageEventHandler del = EAfterCloseTabPage;
                if (del != null)
                {
                    s = new string[pp.Length];
                    for (int t = 0; t < pp.Length; t++)
                    {
                        s[t] = pp[t].Keyword;
                    }
                }

                BeforeCloseTabPageEventArgs ctea = new BeforeCloseTabPageEventArgs(pp);


                EBeforeCloseTabPage(this, ctea);

                // cancelAll stays true only when the close went ahead and no page was kept; a kept
                // page or a cancelled close makes it false.
                bool cancelAll = true;
                bool isZero = false;
                if (ctea.Cancel == false)
                {
                    BeginUpdate();
                    _tps.SuspendOnPage0 = true;
                    for (int t = 0; t < pp.Length; t++)
                    {
                        SDockTabPage page = pp[t];
                        if (ctea.CancelPages[t] == false)
                        {
                            _tps.Remove(page);
                            if (ctea.DisposePages[t])
                            {
                                page.Dispose();
                            }
                        }
                        else
                        {
                            cancelAll = false;
                        }
                    }
                    _tps.SuspendOnPage0 = false;
                    EndUpdate();
                    if (_tps.Count == 0)
                    {
                        if (del != null)
                        {
                            del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                        }
                        isZero = true;
                        OnPageZero();
                    }
                }
                else
                {
                    cancelAll = false;
                }
                if (!isZero && del != null)
                {
                    // ok、キャンセルされなかった。結果を全通知する
                    del.Invoke(this, new AfterCloseTabPageEventArgs(s));
                }
                // The returned Cancel is overwritten with cancelAll, so it reports the outcome
                // computed above rather than what the handler set.
                ctea.Cancel = cancelAll;
                return ctea;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// DesignerによるToolStripMenu系の自動解析が落ちるので、
        /// ここだけ手書きになる。
        /// </summary>
        private void InitializeMenuTool()
        {
            _cmTool = new ContextMenuStrip();

            // Exactly one of the fixed-pane and docking entries starts checked, taken from
            // _isFixedPane.
            _menuNoFloating = new ToolStripMenuItem(TextOnFixedPane);
            _menuDock = new ToolStripMenuItem(TextOnDocking);
            _menuFloat = new ToolStripMenuItem(TextOnFloating);

            _menuSep1 = new ToolStripSeparator();

            _menuNoFloating.Checked = _isFixedPane;
            _menuDock.Checked = !_isFixedPane;


            _menuDock.Click += new EventHandler(toolDocking_Click);
            _menuNoFloating.Click += new EventHandler(toolNoFloating_Click);
            _menuFloat.Click += new EventHandler(_menuFloat_Click);

            _cmTool.Items.Add(_menuNoFloating);
            _cmTool.Items.Add(_menuDock);
            _cmTool.Items.Add(_menuFloat);
        }

        private void DisposeMenuTool()
        {
            // Each field is checked before disposal, so the method also runs when the tool menu
            // was never built.
            if (_cmTool != null)
            {
                _cmTool.Dispose();
            }
            _cmTool = null;
            if(_menuDock != null) _menuDock.Dispose();
            _menuDock = null;
            if( _menuNoFloating != null )_menuNoFloating.Dispose();
            _menuNoFloating = null;
        }


        private void toolDocking_Click(object sender, EventArgs e)
        {
            // Switching between docking and fixed goes through the IsFixedPane setter, the same
            // path as the fixed-pane entry below.
            IsFixedPane = false;

        }
        private void toolNoFloating_Click(object sender, EventArgs e)
        {
            IsFixedPane = true;
        }
        private void _menuFloat_Click(object sender, EventArgs e)
        {
            // Floating happens only when the menu entry is enabled and CanFloat allows it;
            // otherwise the click does nothing.
            if ((_menuFloat.Enabled && CanFloat))
            {
                FloatThis();
            }
        }
        #endregion
    }
}
