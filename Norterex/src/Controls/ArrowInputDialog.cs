/*
 * A borderless, half-transparent popup of eight arrow buttons, small inner and large outer on each
 * side, that raises ClickedArrow once on mouse-down and then every 100 ms from a timer while the
 * button is held. Each button's Tag holds a prototype ClickedArrowEventArgs, and MouseDown copies
 * its axis, direction and large flag into the *Temp fields so the timer can repeat the same event,
 * with Shift forcing a large step. The cursor is clipped to the pressed button until ResetState
 * runs on mouse-up, a visibility change, deactivation or a mouse move reported outside the client
 * area. RefleshScrollPoint stores a position rectangle that OnPaint draws as orange guide lines in
 * the square between the arrows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Norterex.Controls
{
    /// <summary>
    /// スクロールを指定するために使用する矢印入力フォーム
    /// </summary>
    public class ArrowInputDialog : Form
    {
        /// <summary>
        /// ボタンが押されたときのイベントハンドラ
        /// </summary>
        public event ClickedArrowEventHandler ClickedArrow;
        /// <summary>
        /// Repeats the last pressed arrow while the button is held; started in EventArrow_MouseDown
        /// and stopped only in ResetState.
        /// </summary>
        Timer _timer;
        /// <summary>
        /// _oriTemp, _direTemp and _islTemp hold the axis, direction and button-defined large flag
        /// of the last press, so that _timer_Tick can resend the same event.
        /// </summary>
        Orientation _oriTemp;

        int _direTemp;
        bool _islTemp;

        /// <summary>
        /// One delegate instance per handler is shared by all eight buttons.
        /// </summary>
        MouseEventHandler _eventDown;
        MouseEventHandler _eventUp;

        /// <summary>
        /// Position set by RefleshScrollPoint: Y/Height and X/Width give the fractions OnPaint
        /// draws; a zero Height or Width hides that line.
        /// </summary>
        Rectangle _pointCurrent;
        Pen _pointPen;
        /// <summary>
        /// Set by Show(owner), read by OwnerActivate, cleared in Dispose.
        /// </summary>
        IWin32Window _owner;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ArrowInputDialog()
        {
            this.ShowInTaskbar = false;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();

            this._timer = new Timer();
            this._timer.Tick += new EventHandler(_timer_Tick);
            // 100 ms: after the immediate first event, ClickedArrow repeats about ten times a
            // second while held.
            this._timer.Interval = 100;

            // Tags are prototypes read by EventArrow_MouseDown: +1 means down or right, -1 up or
            // left, and only the L buttons carry the large flag.
            this.buttonArrowDown.Tag = new ClickedArrowEventArgs(Orientation.Vertical, 1, false);
            this.buttonArrowUp.Tag = new ClickedArrowEventArgs(Orientation.Vertical, -1, false);
            this.buttonArrowRight.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, 1, false);
            this.buttonArrowLeft.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, -1, false);
            this.buttonArrowDownL.Tag = new ClickedArrowEventArgs(Orientation.Vertical, 1, true);
            this.buttonArrowUpL.Tag = new ClickedArrowEventArgs(Orientation.Vertical, -1, true);
            this.buttonArrowRightL.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, 1, true);
            this.buttonArrowLeftL.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, -1, true);

            // The handlers tell buttons apart only through the sender's Tag.
            this._eventUp = new MouseEventHandler(EventArrow_MouseUp);
            this._eventDown = new MouseEventHandler(EventArrow_MouseDown);
            this.buttonArrowDown.MouseDown += this._eventDown;
            this.buttonArrowUp.MouseDown += this._eventDown;
            this.buttonArrowRight.MouseDown += this._eventDown;
            this.buttonArrowLeft.MouseDown += this._eventDown;
            this.buttonArrowDown.MouseUp += this._eventUp;
            this.buttonArrowUp.MouseUp += this._eventUp;
            this.buttonArrowRight.MouseUp += this._eventUp;
            this.buttonArrowLeft.MouseUp += this._eventUp;
            this.buttonArrowDownL.MouseDown += this._eventDown;
            this.buttonArrowUpL.MouseDown += this._eventDown;
            this.buttonArrowRightL.MouseDown += this._eventDown;
            this.buttonArrowLeftL.MouseDown += this._eventDown;
            this.buttonArrowDownL.MouseUp += this._eventUp;
            this.buttonArrowUpL.MouseUp += this._eventUp;
            this.buttonArrowRightL.MouseUp += this._eventUp;
            this.buttonArrowLeftL.MouseUp += this._eventUp;



            // Orange 2-pixel pen for the guide lines in OnPaint; released in Dispose.
            this._pointPen = new Pen(Color.Orange);
            this._pointPen.Width = 2;
        }



        /// <summary>
        /// Stops the repeat and releases the cursor clip.
        /// </summary>
        void ResetState()
        {
            this._timer.Stop();
            // Rectangle.Empty removes the clip set in EventArrow_MouseDown, so the cursor can move
            // over the whole screen again.
            Cursor.Clip = Rectangle.Empty;
        }

        void EventArrow_MouseUp(object sender, MouseEventArgs e)
        {
            ResetState();
        }

        /// <summary>
        /// Fires the first ClickedArrow at once, then starts the repeat timer; the sender must be a
        /// ButtonArrow whose Tag is a ClickedArrowEventArgs.
        /// </summary>
        void EventArrow_MouseDown(object sender, MouseEventArgs e)
        {

            ButtonArrow b = sender as ButtonArrow;

            ClickedArrowEventArgs cs;
            bool fl;
            // With no subscriber nothing is raised and the timer stays stopped, but the cursor is
            // still clipped below.
            if (this.ClickedArrow != null)
            {
                cs = b.Tag as ClickedArrowEventArgs;
                // Holding Shift turns any press into a large step; e.g. Shift on buttonArrowUp
                // sends (Vertical, -1, true).
                fl = (ModifierKeys & Keys.Shift) == Keys.Shift;

                // The stored large flag is the button's own, not the Shift-combined one, so Shift
                // is checked again on every tick.
                _direTemp = cs.Direction;
                _oriTemp = cs.Orientation;
                _islTemp = cs.IsLarge;

                fl = _islTemp | fl;
                // A new args object is raised, so subscribers never receive the shared Tag
                // prototype.
                this.ClickedArrow(this, new ClickedArrowEventArgs(cs.Orientation, cs.Direction, fl));

                this._timer.Start();
            }
            // The button is a direct child of this form, so its Location is client-relative and
            // PointToScreen gives its screen rectangle.
            Rectangle r = new Rectangle(PointToScreen(b.Location), b.Size);

            // Keeps the pointer inside the pressed button until ResetState clears the clip.
            Cursor.Clip = r;
        }

        /// <summary>
        /// Pressing or releasing Shift mid-hold switches small buttons between small and large
        /// steps; L buttons stay large.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            bool fl;
            if (this.ClickedArrow != null)
            {
                fl = (ModifierKeys & Keys.Shift) == Keys.Shift;
                fl = _islTemp | fl;
                // Invoke calls the ClickedArrow delegate on this form's thread with (this, args)
                // as its arguments.
                Invoke(this.ClickedArrow, this, new ClickedArrowEventArgs(this._oriTemp, this._direTemp, fl));
            }
        }

        /// <summary>
        /// オーナを記憶して表示する
        /// </summary>
        new public void Show(IWin32Window owner)
        {
            base.Show(owner);

            // Only OwnerActivate reads the stored owner.
            this._owner = owner;
        }

        /// <summary>
        /// Gives focus back to the owner: a Form is activated and focused directly; any other
        /// Control has its top-level Form focused, then is selected and focused itself, with layout
        /// suspended around the steps.
        /// </summary>
        void OwnerActivate()
        {
            if (this._owner != null)
            {
                Control c = this._owner as Control;
                if (c is Form)
                {
                    c.SuspendLayout();
                    (c as Form).Activate();
                    c.Focus();
                    c.ResumeLayout();


                }
                else if (c.TopLevelControl is Form)
                {
                    Form f = c.TopLevelControl as Form;
                    f.SuspendLayout();
                    (c.TopLevelControl as Form).Focus();
                    c.Select();
                    c.Focus();
                    f.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// 表示・非表示が切り替わったときに状態をリセットする
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Reset runs before base so a held repeat stops and the clip is released whether the
            // form is being shown or hidden.
            ResetState();
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Losing activation stops the repeat, frees the cursor and hides the popup.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            ResetState();
            Hide();
            base.OnDeactivate(e);

        }




        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Coordinates are client-relative; anything outside 0..Width-1 or 0..Height-1 (e.g. X
            // = 100 on the 100-wide form) hides the popup instead of passing the move on.
            if (e.X < 0 || e.X > this.Width - 1 || e.Y < 0 || e.Y > this.Height - 1)
            {
                ResetState();
                Hide();
                return;
            }
            base.OnMouseMove(e);
        }


        /// <summary>
        /// 水平方向の矢印の表示状態。
        /// </summary>
        public bool ArrowVisibleHorizontal
        {
            // The getter reports only the small left button; the setter changes all four
            // horizontal buttons together.
            get { return this.buttonArrowLeft.Visible; }
            set
            {
                this.buttonArrowLeft.Visible = value;
                this.buttonArrowRight.Visible = value;
                this.buttonArrowLeftL.Visible = value;
                this.buttonArrowRightL.Visible = value;

            }
        }


        /// <summary>
        /// 垂直方向の矢印の表示状態。
        /// </summary>
        public bool ArrowVisibleVertical
        {
            // As with the horizontal pair, the getter reads only the small up button.
            get { return this.buttonArrowUp.Visible; }
            set
            {
                this.buttonArrowUp.Visible = value;
                this.buttonArrowDown.Visible = value;
                this.buttonArrowUpL.Visible = value;
                this.buttonArrowDownL.Visible = value;
            }
        }


        /// <summary>
        /// レイアウト要素の現在位置を更新します。
        /// </summary>
        public void RefleshScrollPoint(Rectangle rect, bool doinvalidate)
        {
            // The rectangle is always stored; repainting happens only when asked for and visible.
            this._pointCurrent = rect;

            if (doinvalidate && this.Visible)
            {
                // Invalidates just the square between the inner arrows (40,40 to 60,60 at design
                // size), where OnPaint draws, leaving the child buttons alone.
                Rectangle rect2 = Rectangle.FromLTRB(this.buttonArrowLeft.Right,
                                                     this.buttonArrowUp.Bottom,
                                                     this.buttonArrowRight.Left,
                                                     this.buttonArrowDown.Top);
                this.Invalidate(rect2, false);
            }
        }

        /// <summary>
        /// 描画
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);


            // Horizontal line at a Y mapped from _pointCurrent.Y/Height across the gap between the
            // up and down arrows; a non-positive Height skips it and so avoids division by zero.
            if (this._pointCurrent.Height > 0)
            {
                int right = buttonArrowRight.Left - 1;
                int left = buttonArrowLeft.Right + 1;

                // E.g. Y = 50, Height = 100 at design size: 0.5 * (60 - 40 + 1) + 40 + 1.5 = 52.0,
                // so the line is drawn at y = 52; the cast truncates.
                int pos = (int)((double)this._pointCurrent.Y / (double)(this._pointCurrent.Height) * (buttonArrowDown.Top - buttonArrowUp.Bottom + 1) + buttonArrowUp.Bottom + 1.5);

                e.Graphics.DrawLine(_pointPen, left, pos, right, pos);
            }


            // Vertical line, mapped the same way from X/Width across the gap between the left and
            // right arrows.
            if (_pointCurrent.Width > 0)
            {
                int bottom = buttonArrowDown.Top - 1;
                int top = buttonArrowUp.Bottom + 1;

                // E.g. X = 0: 0 + 40 + 1.5 truncates to 41, just right of the left arrow.
                int pos = (int)((double)this._pointCurrent.X / (double)(this._pointCurrent.Width) * (buttonArrowRight.Left - buttonArrowLeft.Right + 1) + buttonArrowLeft.Right + 1.5);

                e.Graphics.DrawLine(_pointPen, pos, top, pos, bottom);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // The pen is released whatever the disposing flag, and nulled so a second Dispose
            // skips it.
            if (this._pointPen != null)
            {
                this._pointPen.Dispose();
                this._pointPen = null;
            }

            this._owner = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region 自動スクロールのUI

        /// <summary>
        /// Layout: small arrows 17 px deep touch the 20x20 centre square, and large ones 23 px deep
        /// fill the outer edge of the 100x100 client area.
        /// </summary>
        IContainer components;
        ButtonArrow buttonArrowUp;
        ButtonArrow buttonArrowDown;
        ButtonArrow buttonArrowRight;
        ButtonArrow buttonArrowLeft;
        ButtonArrow buttonArrowUpL;
        ButtonArrow buttonArrowDownL;
        ButtonArrow buttonArrowLeftL;
        ButtonArrow buttonArrowRightL;


        /// <summary>
        /// BackColor equals TransparencyKey, so the form background is see-through and only the
        /// buttons show, at 50% opacity.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonArrowDown = new ButtonArrow();
            this.buttonArrowUp = new ButtonArrow();
            this.buttonArrowLeft = new ButtonArrow();
            this.buttonArrowRight = new ButtonArrow();
            this.buttonArrowUpL = new ButtonArrow();
            this.buttonArrowDownL = new ButtonArrow();
            this.buttonArrowLeftL = new ButtonArrow();
            this.buttonArrowRightL = new ButtonArrow();
            this.SuspendLayout();
            // 
            // buttonArrowDown
            // 
            this.buttonArrowDown.AllowType = ButtonArrow.Allowtype.Down;
            this.buttonArrowDown.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowDown.Location = new System.Drawing.Point(30, 60);
            this.buttonArrowDown.Margin = new System.Windows.Forms.Padding(0);
            this.buttonArrowDown.Name = "buttonArrowDown";
            this.buttonArrowDown.Size = new System.Drawing.Size(40, 17);
            this.buttonArrowDown.TabIndex = 0;
            this.buttonArrowDown.UseVisualStyleBackColor = true;
            // 
            // buttonArrowUp
            // 
            this.buttonArrowUp.AllowType = ButtonArrow.Allowtype.Up;
            this.buttonArrowUp.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowUp.Location = new System.Drawing.Point(30, 23);
            this.buttonArrowUp.Margin = new System.Windows.Forms.Padding(0);
            this.buttonArrowUp.Name = "buttonArrowUp";
            this.buttonArrowUp.Size = new System.Drawing.Size(40, 17);
            this.buttonArrowUp.TabIndex = 0;
            this.buttonArrowUp.UseVisualStyleBackColor = true;
            // 
            // buttonArrowLeft
            // 
            this.buttonArrowLeft.AllowType = ButtonArrow.Allowtype.Left;
            this.buttonArrowLeft.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowLeft.Location = new System.Drawing.Point(23, 30);
            this.buttonArrowLeft.Margin = new System.Windows.Forms.Padding(0);
            this.buttonArrowLeft.Name = "buttonArrowLeft";
            this.buttonArrowLeft.Size = new System.Drawing.Size(17, 40);
            this.buttonArrowLeft.TabIndex = 0;
            this.buttonArrowLeft.UseVisualStyleBackColor = true;
            // 
            // buttonArrowRight
            // 
            this.buttonArrowRight.AllowType = ButtonArrow.Allowtype.Right;
            this.buttonArrowRight.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowRight.Location = new System.Drawing.Point(60, 30);
            this.buttonArrowRight.Margin = new System.Windows.Forms.Padding(0);
            this.buttonArrowRight.Name = "buttonArrowRight";
            this.buttonArrowRight.Size = new System.Drawing.Size(17, 40);
            this.buttonArrowRight.TabIndex = 0;
            this.buttonArrowRight.UseVisualStyleBackColor = true;
            // 
            // buttonArrowUpL
            // 
            this.buttonArrowUpL.AllowType = ButtonArrow.Allowtype.Up;
            this.buttonArrowUpL.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowUpL.Location = new System.Drawing.Point(30, 0);
            this.buttonArrowUpL.Name = "buttonArrowUpL";
            this.buttonArrowUpL.Size = new System.Drawing.Size(40, 23);
            this.buttonArrowUpL.TabIndex = 1;
            this.buttonArrowUpL.UseVisualStyleBackColor = true;
            // 
            // buttonArrowDownL
            // 
            this.buttonArrowDownL.AllowType = ButtonArrow.Allowtype.Down;
            this.buttonArrowDownL.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowDownL.Location = new System.Drawing.Point(30, 77);
            this.buttonArrowDownL.Name = "buttonArrowDownL";
            this.buttonArrowDownL.Size = new System.Drawing.Size(40, 23);
            this.buttonArrowDownL.TabIndex = 2;
            this.buttonArrowDownL.UseVisualStyleBackColor = true;
            // 
            // buttonArrowLeftL
            // 
            this.buttonArrowLeftL.AllowType = ButtonArrow.Allowtype.Left;
            this.buttonArrowLeftL.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowLeftL.Location = new System.Drawing.Point(0, 30);
            this.buttonArrowLeftL.Name = "buttonArrowLeftL";
            this.buttonArrowLeftL.Size = new System.Drawing.Size(23, 40);
            this.buttonArrowLeftL.TabIndex = 3;
            this.buttonArrowLeftL.UseVisualStyleBackColor = true;
            // 
            // buttonArrowRightL
            // 
            this.buttonArrowRightL.AllowType = ButtonArrow.Allowtype.Right;
            this.buttonArrowRightL.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonArrowRightL.Location = new System.Drawing.Point(77, 30);
            this.buttonArrowRightL.Name = "buttonArrowRightL";
            this.buttonArrowRightL.Size = new System.Drawing.Size(23, 40);
            this.buttonArrowRightL.TabIndex = 3;
            this.buttonArrowRightL.UseVisualStyleBackColor = true;
            // 
            // ArrowInputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(128, 128, 255);
            this.ClientSize = new System.Drawing.Size(100, 100);
            this.Controls.Add(this.buttonArrowRightL);
            this.Controls.Add(this.buttonArrowLeftL);
            this.Controls.Add(this.buttonArrowDownL);
            this.Controls.Add(this.buttonArrowUpL);
            this.Controls.Add(this.buttonArrowDown);
            this.Controls.Add(this.buttonArrowUp);
            this.Controls.Add(this.buttonArrowLeft);
            this.Controls.Add(this.buttonArrowRight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ArrowInputDialog";
            this.Opacity = 0.5;
            this.Text = "AutoScrollInputer";
            this.TransparencyKey = Color.FromArgb(128, 128, 255);
            this.ResumeLayout(false);
        }

        #endregion 
    }
}
