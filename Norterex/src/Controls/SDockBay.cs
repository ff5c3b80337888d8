/*
 * Hosts a dock container that tiles SDockPane controls across its client area, keeps at most one
 * pane per side collapsed into an edge strip, and floats other panes in SDockForm windows. Drag
 * operations show helper buttons: a five-button cross over the target pane routes drops to that
 * pane, while four edge buttons route drops to DockPaneToCorner on the bay body. HidePaneToCorner
 * and UnHidePaneFromCorner move panes between the tiled body and the edge strips, and the nested
 * SDockBayLayoutEngine rescales every pane proportionally whenever the body rectangle changes.
 * SDockPaneCollection holds the pane list, the top-left root of the dock tree, two mirrored hiding
 * maps and a cached body rectangle, and SDockFormCollection tracks floating forms in activation
 * order. Structural changes are bracketed by BeginUpdate and EndUpdate, which must be called the
 * same number of times, and LoadFrom rebuilds the whole arrangement from a saved configuration.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;
using Norterex.Serialization;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;





namespace Norterex.Controls {
    /// <summary>
    /// Pane state lives in the nested collection _items and geometry in the custom layout engine
    /// _le; the public members below mostly forward to those two objects or push a setting down to
    /// every managed pane and floating form.
    /// </summary>
    [ToolboxBitmap(typeof(ToolStripContainer))]
    [Designer(typeof(SDockBayDesigner))]
    public sealed class SDockBay : SDockBase, ISupportBeginUpdate {




        /// <summary>
        /// Disposed by Dispose only when disposing is true and the field is not null; nothing shown
        /// here assigns it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The five buttons of the cross drawn over a target pane, in the order centre, bottom,
        /// left, right, top; their Tag is null for the centre and an SDockDirection for the four
        /// sides.
        /// </summary>
        private List<Button> _btnItems;
        /// <summary>
        /// The four elongated edge buttons placed near the borders of the bay body; their Tag is an
        /// SDockDireDumm, which routes a drop to DockPaneToCorner instead of to a pane.
        /// </summary>
        private List<Button> _btnItems2;
        /// <summary>
        /// Owns every pane managed by the bay, tiled or hidden, plus the floating-form collection
        /// reached through Forms; set to null by DisposeDockItems, after which the forwarding
        /// members must not be used.
        /// </summary>
        private SDockPaneCollection _items;
        /// <summary>
        /// Created in the constructor and kept in the bay: OnLayout puts it back into Controls or
        /// the collection if it is missing, and LoadFrom always reuses it as the pane for the saved
        /// MainPane entry.
        /// </summary>
        private SDockPane _mainPane;
        /// <summary>
        /// The pane that the cross buttons were last positioned over; btnHelpC_DragEnter and
        /// btnHelpC_DragDrop use it as the drop target, so it must be set by DockRequestShowHelper
        /// or DockRequestShowHelperCornerOnly before the cross becomes visible.
        /// </summary>
        private SDockPane _paneLastInBounds;
        /// <summary>
        /// Fraction of the available body length given to a pane that is docked to an edge or
        /// restored from an edge strip; InitializeDockItems sets 0.33, so a 300-pixel body yields a
        /// 99-pixel pane.
        /// </summary>
        private double _dockInsertRate;
        /// <summary>
        /// Width of the splitter between tiled panes; InitializeDockItems sets 5 and the
        /// DockSplitWidth setter relayouts the panes when it changes.
        /// </summary>
        private int _dockSplitWidth;
        /// <summary>
        /// In this class only the AllowRemoveFiller property reads and writes this flag.
        /// </summary>
        private bool _allowRemoveFiller;
        /// <summary>
        /// In this class only the CanMergeWithoutHelper property reads and writes this value.
        /// </summary>
        private MergeCondition b_canMergeWithoutHelper;
        /// <summary>
        /// Selects how floating forms are shown: with the bay as owner through Show(this, false)
        /// when true, or as standalone windows that borrow the top-level form's icon when false.
        /// </summary>
        private bool _useIWin32Window;
        /// <summary>
        /// Number of SDockPane controls that were added to Controls without going through the
        /// collection before the first layout; OnLayout adopts them into the collection when this
        /// is above zero and then resets it.
        /// </summary>
        private int _noItemsCount;
        /// <summary>
        /// Set true at the end of every OnLayout, after which OnControlAdded stops counting
        /// unlisted panes; ResetUnDockingItems clears it so counting resumes until the next layout.
        /// </summary>
        private bool _noItemFlag;
        /// <summary>
        /// Nesting depth of BeginUpdate; redraw is switched off on the step from 0 to 1 and
        /// switched back on when EndUpdate returns it to 0.
        /// </summary>
        private int _updateCount;
        /// <summary>
        /// The b_ fields below back the appearance and behaviour properties; each setter stores the
        /// value here and then copies it into every pane in _items and the pane of every floating
        /// form, so panes created later do not receive it from these setters.
        /// </summary>
        private bool b_UseVisualDragStyle;
        private bool b_UseCloseButton;
        private Color b_ButtonColor1;
        private Color b_ButtonColor2;
        private Color b_ButtonColorShadow;
        private bool b_ButtonShowShadow;
        private System.Drawing.Drawing2D.LinearGradientMode b_ButtonGradientMode;
        private Padding b_TabPadding;
        private int b_TabTitleMaxWidth;
        private SDockDirection b_TabAlignment;
        private Color b_TabLineColor;
        private Color b_TabActiveColor;
        /// <summary>
        /// Highlight colour for a helper button under an accepted drag; the TabActiveColor setter
        /// recomputes it from TabActiveColor and the BackColor current at that moment, and
        /// DockRequestHideHelper restores only buttons whose colour equals it.
        /// </summary>
        private Color _activeColorDum;
        private bool b_UseSinglePanelStyle;
        private bool b_UseToolTip;
        private bool b_UseBar;
        private bool b_UseAutoShowOnMouseHover;
        private int b_AutoShowInterval;
        private string b_TextOnFloating;
        private string b_TextOnNoFloating;
        private string b_TextOnDocking;
        private string b_TextOnAutoShow;
        private string b_TextOnClose;
        private string b_TextOnCloseRightSide;
        private string b_TextOnCloseLeftSide;
        private string b_TextOnCloseAll;

        #region IDesposable の実装


        /// <summary>
        /// Releases the button lists, the layout engine and pane collection, and the debug drawing
        /// objects before the components container and the base control, so the bay's own
        /// structures are gone before child controls are disposed by the base.
        /// </summary>
        protected override void Dispose(bool disposing) {

            // Only clears the two lists; the nine buttons themselves remain child controls and are
            // disposed with the rest of the control tree.
            DisposeButtons();
            DisposeDockItems();
            // With true, only the brush and pens are disposed; the debug picture box, if it was
            // ever created, stays a child control.
            DisposeDbgItems(true);

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region デザイナで生成されたコード
        //ボタン
        ButtonPin btnHelpB;
        /// <summary>
        /// btnHelpC, btnHelpL, btnHelpR, btnHelpT and btnHelpB are 24 by 24 squares forming the
        /// cross; the four 2 variants are 64 by 24 or 24 by 64 bars for the body edges. All start
        /// at 0,0 and are placed by CalcHelperLocation.
        /// </summary>
        ButtonPin btnHelpL;
        ButtonPin btnHelpR;
        ButtonPin btnHelpC;
        ButtonPin btnHelpT;
        ButtonPin btnHelpB2;
        ButtonPin btnHelpL2;
        ButtonPin btnHelpR2;
        ButtonPin btnHelpT2;
        /// <summary>
        /// While true, BringToFrontButtons does nothing, so constructing the bay does not reorder
        /// the buttons as controls are added; the constructor clears it as its final step.
        /// </summary>
        private bool _suspendBringToFront = true;
        /// <summary>
        /// Creates the nine helper buttons inside SuspendLayout and adds them as children; the
        /// centre button differs from the others by BodyType None and a Rectangle top instead of a
        /// triangle, and the edge bars get the elongated sizes.
        /// </summary>
        private void InitializeComponent() {
            this.btnHelpB = new ButtonPin();
            this.btnHelpL = new ButtonPin();
            this.btnHelpR = new ButtonPin();
            this.btnHelpC = new ButtonPin();
            this.btnHelpT = new ButtonPin();
            this.btnHelpB2 = new ButtonPin();
            this.btnHelpL2 = new ButtonPin();
            this.btnHelpR2 = new ButtonPin();
            this.btnHelpT2 = new ButtonPin();
            this.SuspendLayout();
            // 
            // btnHelpB
            // 
            this.btnHelpB.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpB.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpB.Direction = ButtonPin.PinDirection.Bottom;
            this.btnHelpB.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpB.Location = new System.Drawing.Point(0, 0);
            this.btnHelpB.Name = "btnHelpB";
            this.btnHelpB.ReverseTop = true;
            this.btnHelpB.Size = new System.Drawing.Size(24, 24);
            this.btnHelpB.TabStop = false;
            this.btnHelpB.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpB.UseVisualStyleBackColor = false;
            // 
            // btnHelpL
            // 
            this.btnHelpL.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpL.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpL.Direction = ButtonPin.PinDirection.Left;
            this.btnHelpL.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpL.Location = new System.Drawing.Point(0, 0);
            this.btnHelpL.Name = "btnHelpL";
            this.btnHelpL.ReverseTop = true;
            this.btnHelpL.Size = new System.Drawing.Size(24, 24);
            this.btnHelpL.TabStop = false;
            this.btnHelpL.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpL.UseVisualStyleBackColor = false;
            // 
            // btnHelpR
            // 
            this.btnHelpR.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpR.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpR.Direction = ButtonPin.PinDirection.Right;
            this.btnHelpR.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpR.Location = new System.Drawing.Point(0, 0);
            this.btnHelpR.Name = "btnHelpR";
            this.btnHelpR.ReverseTop = true;
            this.btnHelpR.Size = new System.Drawing.Size(24, 24);
            this.btnHelpR.TabStop = false;
            this.btnHelpR.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpR.UseVisualStyleBackColor = false;
            // 
            // btnHelpC
            // 
            this.btnHelpC.BodyType = ButtonPin.PinBodyType.None;
            this.btnHelpC.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpC.Direction = ButtonPin.PinDirection.Bottom;
            this.btnHelpC.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpC.Location = new System.Drawing.Point(0, 0);
            this.btnHelpC.Name = "btnHelpC";
            this.btnHelpC.Size = new System.Drawing.Size(24, 24);
            this.btnHelpC.TabStop = false;
            this.btnHelpC.TopType = ButtonPin.PinTopType.Rectangle;
            this.btnHelpC.UseVisualStyleBackColor = false;
            // 
            // btnHelpT
            // 
            this.btnHelpT.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpT.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpT.Direction = ButtonPin.PinDirection.Top;
            this.btnHelpT.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpT.Location = new System.Drawing.Point(0, 0);
            this.btnHelpT.Name = "btnHelpT";
            this.btnHelpT.ReverseTop = true;
            this.btnHelpT.Size = new System.Drawing.Size(24, 24);
            this.btnHelpT.TabStop = false;
            this.btnHelpT.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpT.UseVisualStyleBackColor = false;
            // 
            // btnHelpB2
            // 
            this.btnHelpB2.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpB2.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpB2.Direction = ButtonPin.PinDirection.Bottom;
            this.btnHelpB2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpB2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpB2.Location = new System.Drawing.Point(0, 0);
            this.btnHelpB2.Name = "btnHelpB2";
            this.btnHelpB2.ReverseTop = true;
            this.btnHelpB2.Size = new System.Drawing.Size(64, 24);
            this.btnHelpB2.TabStop = false;
            this.btnHelpB2.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpB2.UseVisualStyleBackColor = false;
            // 
            // btnHelpL2
            // 
            this.btnHelpL2.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpL2.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpL2.Direction = ButtonPin.PinDirection.Left;
            this.btnHelpL2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpL2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpL2.Location = new System.Drawing.Point(0, 0);
            this.btnHelpL2.Name = "btnHelpL2";
            this.btnHelpL2.ReverseTop = true;
            this.btnHelpL2.Size = new System.Drawing.Size(24, 64);
            this.btnHelpL2.TabStop = false;
            this.btnHelpL2.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpL2.UseVisualStyleBackColor = false;
            // 
            // btnHelpR2
            // 
            this.btnHelpR2.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpR2.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpR2.Direction = ButtonPin.PinDirection.Right;
            this.btnHelpR2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpR2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpR2.Location = new System.Drawing.Point(0, 0);
            this.btnHelpR2.Name = "btnHelpR2";
            this.btnHelpR2.ReverseTop = true;
            this.btnHelpR2.Size = new System.Drawing.Size(24, 64);
            this.btnHelpR2.TabStop = false;
            this.btnHelpR2.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpR2.UseVisualStyleBackColor = false;
            // 
            // btnHelpT2
            // 
            this.btnHelpT2.BodyType = ButtonPin.PinBodyType.Fill;
            this.btnHelpT2.ColorFace2 = Color.DarkSlateBlue;
            this.btnHelpT2.Direction = ButtonPin.PinDirection.Top;
            this.btnHelpT2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelpT2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpT2.Location = new System.Drawing.Point(0, 0);
            this.btnHelpT2.Name = "btnHelpT2";
            this.btnHelpT2.ReverseTop = true;
            this.btnHelpT2.Size = new System.Drawing.Size(64, 24);
            this.btnHelpT2.TabStop = false;
            this.btnHelpT2.TopType = ButtonPin.PinTopType.Triangle;
            this.btnHelpT2.UseVisualStyleBackColor = false;
            // 
            // SDockBay
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btnHelpB);
            this.Controls.Add(this.btnHelpL);
            this.Controls.Add(this.btnHelpR);
            this.Controls.Add(this.btnHelpC);
            this.Controls.Add(this.btnHelpT);
            this.Controls.Add(this.btnHelpB2);
            this.Controls.Add(this.btnHelpL2);
            this.Controls.Add(this.btnHelpR2);
            this.Controls.Add(this.btnHelpT2);
            this.ResumeLayout(false);
        }


        #endregion


        #region コンストラクタ及び初期化&IDisposable#region コンストラクタ及び初期化

        /// <summary>
        /// The first layout engine exists before any control is added so the LayoutEngine override
        /// never returns null; InitializeDockItems later replaces it with a fresh engine.
        /// </summary>
        public SDockBay() {
            //ダミーレイアウトエンジンの作成
            _le = new SDockBayLayoutEngine(this);
            _items = new SDockPaneCollection(this);
            _btnItems = new List<Button>();
            _btnItems2 = new List<Button>();

            // Kept true until the end of construction so OnControlAdded does not reorder the
            // helper buttons while panes are being added.
            _suspendBringToFront = true;
            // BeginUpdate reads Handle, so the window handle is created at this point; it is
            // balanced by EndUpdate(false, false) at the end of the constructor.
            BeginUpdate();
            this.SuspendLayout();

            // Adds the nine buttons; InitializeButtons must follow because it fills the lists,
            // tags and event handlers of the buttons created here.
            InitializeComponent();
            InitalizeMainProperties(null);
            InitializeButtons();
            // With a null argument this installs the default split width 5, insert rate 0.33 and
            // owned floating forms.
            InitializeDockItems(null);

            // The main pane is given the full client rectangle as both its bounds and its dock
            // rectangle, so the dock tree starts as a single pane covering the bay.
            _mainPane = new SDockPane(this);
            _mainPane.UseBar = false;
            _mainPane.TabIndex = 0;
            _mainPane.IsMainPane = true;
            _mainPane.SuspendLayout();
            _mainPane.Bounds = ClientRectangle;
            _mainPane.DockRect = ClientRectangle;
            // Recorded at construction, when Size equals DefaultSize; OnLayout later divides this
            // size by the current size to rescale panes that were added directly to Controls.
            _firstSize = Size;
            // Adds the main pane to the list and to Controls and makes it the root of the dock
            // tree; CanHide becomes false because no other tiled pane exists yet.
            _items.SetTopLeftItem(_mainPane);
            _mainPane.ResumeLayout(false);

            this.ResumeLayout();
            // Closes the update opened at the start without a layout pass or invalidation; the
            // first real layout happens in OnLayout.
            EndUpdate(false, false);
            _suspendBringToFront = false;
        }


        /// <summary>
        /// Also the size the constructor sees when it records _firstSize and sizes the main pane.
        /// </summary>
        protected override Size DefaultSize {
            get {

                return new Size(200, 200);
            }
        }



        #region HelperButtons
        /// <summary>
        /// Wires two button groups to different handlers: cross buttons use btnHelpC_DragEnter and
        /// btnHelpC_DragDrop, which act on _paneLastInBounds, while edge bars use the 2 handlers,
        /// which act on the bay body; both groups share btnHelpC_DragLeave.
        /// </summary>
        private void InitializeButtons() {
            _btnItems.Add(btnHelpC);
            _btnItems.Add(btnHelpB);
            _btnItems.Add(btnHelpL);
            _btnItems.Add(btnHelpR);
            _btnItems.Add(btnHelpT);
            _btnItems2.Add(btnHelpL2);
            _btnItems2.Add(btnHelpR2);
            _btnItems2.Add(btnHelpT2);
            _btnItems2.Add(btnHelpB2);

            // The cross handlers check sender against btnHelpC before unboxing Tag, so the null
            // Tag here is never cast to SDockDirection.
            btnHelpC.Tag = null;
            // Cross-button tags are boxed SDockDirection values that the handlers unbox directly
            // to pick the docking side relative to the target pane.
            btnHelpB.Tag = SDockDirection.Bottom;
            btnHelpL.Tag = SDockDirection.Left;
            btnHelpT.Tag = SDockDirection.Top;
            btnHelpR.Tag = SDockDirection.Right;
            // Edge-bar tags wrap the side in SDockDireDumm so DockPaneToCorner and GetInitPaneRect
            // can tell them apart from cross buttons by type.
            btnHelpB2.Tag = new SDockDireDumm(SDockDirection.Bottom);
            btnHelpL2.Tag = new SDockDireDumm(SDockDirection.Left);
            btnHelpT2.Tag = new SDockDireDumm(SDockDirection.Top);
            btnHelpR2.Tag = new SDockDireDumm(SDockDirection.Right);

            // All buttons start hidden; DockRequestShowHelper and DockRequestShowHelperCornerOnly
            // make them visible during a drag and DockRequestHideHelper hides them again.
            btnHelpC.Visible = false;
            btnHelpL.Visible = false;
            btnHelpT.Visible = false;
            btnHelpR.Visible = false;
            btnHelpB.Visible = false;
            btnHelpB2.Visible = false;
            btnHelpT2.Visible = false;
            btnHelpR2.Visible = false;
            btnHelpL2.Visible = false;

            // AllowDrop must be true for the buttons to raise DragEnter, DragLeave and DragDrop at
            // all; the AllowDrop setter of the bay later overwrites it for every button.
            btnHelpT.AllowDrop = true;
            btnHelpR.AllowDrop = true;
            btnHelpB.AllowDrop = true;
            btnHelpL.AllowDrop = true;
            btnHelpC.AllowDrop = true;

            btnHelpT2.AllowDrop = true;
            btnHelpR2.AllowDrop = true;
            btnHelpB2.AllowDrop = true;
            btnHelpL2.AllowDrop = true;



            btnHelpC.DragEnter += btnHelpC_DragEnter;
            btnHelpB.DragEnter += btnHelpC_DragEnter;
            btnHelpL.DragEnter += btnHelpC_DragEnter;
            btnHelpR.DragEnter += btnHelpC_DragEnter;
            btnHelpT.DragEnter += btnHelpC_DragEnter;

            btnHelpC.DragLeave += btnHelpC_DragLeave;
            btnHelpB.DragLeave += btnHelpC_DragLeave;
            btnHelpL.DragLeave += btnHelpC_DragLeave;
            btnHelpR.DragLeave += btnHelpC_DragLeave;
            btnHelpT.DragLeave += btnHelpC_DragLeave;

            btnHelpC.DragDrop += btnHelpC_DragDrop;
            btnHelpB.DragDrop += btnHelpC_DragDrop;
            btnHelpR.DragDrop += btnHelpC_DragDrop;
            btnHelpT.DragDrop += btnHelpC_DragDrop;
            btnHelpL.DragDrop += btnHelpC_DragDrop;

            //ボタン２用
            btnHelpB2.DragEnter += btnHelpC_DragEnter2;
            btnHelpL2.DragEnter += btnHelpC_DragEnter2;
            btnHelpR2.DragEnter += btnHelpC_DragEnter2;
            btnHelpT2.DragEnter += btnHelpC_DragEnter2;

            // The edge bars reuse the cross's leave handler because leaving only has to restore
            // the bay background colour.
            btnHelpB2.DragLeave += btnHelpC_DragLeave;
            btnHelpL2.DragLeave += btnHelpC_DragLeave;
            btnHelpR2.DragLeave += btnHelpC_DragLeave;
            btnHelpT2.DragLeave += btnHelpC_DragLeave;


            // Drops on the edge bars dock into the bay body, not into _paneLastInBounds, so they
            // use a separate handler.
            btnHelpB2.DragDrop += btnHelpC_DragDrop2;
            btnHelpR2.DragDrop += btnHelpC_DragDrop2;
            btnHelpT2.DragDrop += btnHelpC_DragDrop2;
            btnHelpL2.DragDrop += btnHelpC_DragDrop2;
        }


        /// <summary>
        /// After this both lists are null; DockRequestHideHelper tolerates that, but setters that
        /// loop over the lists expect a live bay.
        /// </summary>
        private void DisposeButtons() {
            if (_btnItems != null) {
                _btnItems.Clear();
            }
            _btnItems = null;
            if (_btnItems2 != null) {
                _btnItems2.Clear();
            }
            _btnItems2 = null;
        }
        #endregion

        #region Controls,TabPages
        /// <summary>
        /// 内部のSDockPaneのコレクションを取得します。
        /// </summary>
        [Browsable(false)]
        public SDockPaneCollection Panes {
            get {
                return _items;
            }
        }

        /// <summary>
        /// 内部のSDockFormのコレクションを取得します。
        /// </summary>
        [Browsable(false)]
        public SDockFormCollection Forms {
            get {
                return _items.Forms;
            }
        }

        /// <summary>
        ///  内部の主ペインを取得します。このペインは他のものと違い、フォームへのフローティング及び四隅に隠す機能は常にoffとなります。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("内部の主ペインを取得します。このペインは他のものと違い、フォームへのフローティング及び四隅に隠す機能は常にoffとなります。")]
        public SDockPane MainPane {
            get {
                return _mainPane;
            }
        }

        /// <summary>
        /// メインとなっている左上に表示中のSDockPaneを取得・設定します。
        /// </summary>
        /// <remarks>
        /// SDockPaneのコレクション内部で左上に配置されているpaneを管理します。
        /// </remarks>
        public SDockPane TopLeftPane {
            // The root of the dock tree: other tiled panes hang off it through DockRoot,
            // DockPaneRight and DockPaneBottom links, and it is null when no tiled pane remains.
            get {
                return _items.TopLeftPane;
            }
            internal set {
                _items.TopLeftPane = value;
            }
        }



        /// <summary>
        /// _items中で四隅に隠されているSDockPaneのうち、上に配置されているものを取得します。
        /// </summary>
        public SDockPane HidingPaneTop {
            // The four HidingPane properties read a dictionary keyed by side, so there is at most
            // one hidden pane per side and a missing side yields null.
            get {
                return _items.HidingPaneTop;
            }
        }

        /// <summary>
        /// _items中で四隅に隠されているSDockPaneのうち、左に配置されているものを取得します。
        /// </summary>
        public SDockPane HidingPaneLeft {
            get {
                return _items.HidingPaneLeft;
            }
        }

        /// <summary>
        /// _items中で四隅に隠されているSDockPaneのうち、右に配置されているものを取得します。
        /// </summary>
        public SDockPane HidingPaneRight {
            get {
                return _items.HidingPaneRight;
            }
        }

        /// <summary>
        /// _items中で四隅に隠されているSDockPaneのうち、下に配置されているものを取得します。
        /// </summary>
        public SDockPane HidingPaneBottom {
            get {
                return _items.HidingPaneBottom;
            }
        }


        /// <summary>
        /// 四隅に隠れているSDockPaneを除いた本体の領域を取得します。
        /// </summary>
        /// <remarks>
        /// 四方に隠れているDockPaneを
        /// DockContainerの領域から除いた特定の領域
        /// Width、Heightがともに0より大きい場合のみSDockPaneをドッキングすることができます。
        /// </remarks>
        public Rectangle GetBodyBounds() {
            // Returns the cached body rectangle, which is the bay size minus the edge strips; the
            // cache is only rebuilt after ResetBodyBounds or the overload below.
            return _items.GetBodyBounds();
        }

        /// <summary>
        /// The argument value is ignored; any call through this overload discards the cache and
        /// recomputes the body from the current hiding maps.
        /// </summary>
        internal Rectangle GetBodyBounds(bool reset) {
            return _items.GetBodyBounds(reset);
        }


        /// <summary>
        /// 指定したDockPaneを自分の管理対象に入れることが可能か取得します。
        /// </summary>
        /// <remarks>
        /// DockPane自体の色々な状態により判断されます。（コンストラクタに渡して生成したもの等）
        /// また、自分自身に入れる場合はfalseが返されます。
        /// </remarks>
        /// <param name="item">入れようとする対象</param>
        /// <returns>入れることが可能の場合はtrue,そうでない場合はfalse</returns>
        public bool CanAdd(SDockPane item) {
            // Delegates entirely to the pane's DockCheckCanInsert, passing the pane itself as the
            // candidate.
            return item.DockCheckCanInsert(item);
        }

        /// <summary>
        /// 指定したSDockFormの領域に、指定したSDockPane対し四隅の一つの位置を指定して追加します。対象のSDockPaneがすでに自分自身の管理下にあった場合、位置の変更が行われます。
        /// </summary>
        /// <param name="item">追加するSDockPane</param>
        /// <param name="root">追加するSDockPaneの領域の基本となすSDockPaneのSDockForm</param>
        /// <param name="align">追加する方向</param>
        public void Add(SDockPane item, SDockPane root, SDockDirection align) {
            // The collection asks root.DockInsertPane to split the root's area, applies the
            // resulting DockRect values as bounds to both panes, then adds the item to the list
            // and to Controls.
            _items.Add(item, root, align);
        }




        /// <summary>
        /// 自身のコレクションから指定したSDockPaneを削除します。
        /// 削除は基本となるSDockPaneの領域を広げることによって行われます。
        /// 削除対象のSDockFormの管理するSDockPaneのコレクションが空になった場合、SDockFormは閉じられます
        /// </summary>
        /// <param name="item">削除対象</param>
        public bool Remove(SDockPane item) {
            // Tiled panes are detached from the dock tree and their neighbours expand; a hidden
            // pane is first restored from its strip by DoUnHideAndRemove. Returns false when the
            // pane is not in the collection.
            return _items.Remove(item);
        }

        /// <summary>
        /// 対象のDockPaneを自身から削除し、指定したDockPaneにドッキングさせます。
        /// </summary>
        /// <param name="item">対象のDockPane</param>
        /// <param name="root">ドッキング先のDockPane</param>
        /// <param name="dire">ドッキングの向き</param>
        public bool RemoveAndAdd(SDockPane item, SDockPane root, SDockDirection dire) {
            // Refuses when either pane is null, when root is not managed here, or when root sits
            // in an edge strip, because docking only splits tiled panes.
            if (item == null || root == null || !_items.Contains(root) || _items.ContainsHiding(root)) {
                return false;
            }

            // Walks from root up the Parent chain; finding item means root is item itself or lies
            // inside it, and docking a pane into its own descendant would create a cycle, so the
            // move is refused. For item equal to root the first comparison already matches.
            Control nowPane = root;
            bool isSelfChild = false;
            do {
                if (nowPane.Equals(item)) {
                    isSelfChild = true;
                    break;
                }
                nowPane = nowPane.Parent;
            } while (nowPane != null);
            //対象が自分の子だったら中止
            if (!isSelfChild) {
                // The floating form is captured before RemoveThis, since the pane's Parent no
                // longer points to it afterwards.
                SDockForm fm = item.Parent as SDockForm;
                // Both panes suspend updates for the whole move and end them in reverse order
                // below, so the detach and the insert repaint once.
                item.BeginUpdate();
                root.BeginUpdate();
                // Detaches the pane from wherever it currently sits before Add splits root's area
                // for it.
                item.RemoveThis();
                Add(item, root, dire);
                if (fm != null) {
                    // The form's DoDisposeSDockPane flag is cleared before Close because the pane
                    // it held now lives in this bay.
                    fm.DoDisposeSDockPane = false;
                    // Switching TopMost on and off on the bay's top-level form raises that window
                    // in the z-order before the emptied floating form is closed.
                    if (this.TopLevelControl is Form) {
                        (this.TopLevelControl as Form).TopMost = true;
                        (this.TopLevelControl as Form).TopMost = false;
                    }
                    fm.Close();
                }
                root.EndUpdate();
                item.EndUpdate();
                return true;
            } else {
                return false;
            }

        }

        //SDockNeighborsを指定して、分割線を指定分移動させます。
        internal void MoveSplitter(SDockNeighbors items, SDockDirection dire, int dx) {
            // Moves a shared splitter by dx pixels: for Top and Left a positive dx moves the line
            // up or left, for Bottom and Right it moves the line down or right. Example for Top
            // with an outer pane 100 high and an inner pane at top 100 and 200 high, dx 10 gives
            // outer height 90 and inner top 90, height 210.
            switch (dire) {
                // Unknown directions return before BeginUpdate, so the update count stays
                // balanced.
                default:
                    return;
                case SDockDirection.Top:
                    BeginUpdate();
                    foreach (SDockPane pn in items.Outers) {
                        pn.Height -= dx;
                        // DockRect and DockRectForDesign follow the new bounds so the next
                        // proportional relayout and the designer snapshot start from the moved
                        // splitter instead of snapping it back.
                        pn.DockRect = pn.Bounds;
                        pn.DockRectForDesign = pn.Bounds;
                    }
                    foreach (SDockPane pn2 in items.Inners) {
                        pn2.Top -= dx;
                        pn2.Height += dx;
                        pn2.DockRect = pn2.Bounds;
                        pn2.DockRectForDesign = pn2.Bounds;
                    }
                    EndUpdate();
                    break;
                case SDockDirection.Left:
                    BeginUpdate();
                    foreach (SDockPane pn in items.Outers) {
                        pn.Width -= dx;
                        pn.DockRect = pn.Bounds;
                        pn.DockRectForDesign = pn.Bounds;
                    }
                    foreach (SDockPane pn2 in items.Inners) {
                        pn2.Left -= dx;
                        pn2.Width += dx;
                        pn2.DockRect = pn2.Bounds;
                        pn2.DockRectForDesign = pn2.Bounds;
                    }
                    EndUpdate();
                    break;
                // For Bottom and Right the outer panes move their near edge and shrink while the
                // inner panes only grow, so the opposite edges of both groups stay fixed.
                case SDockDirection.Bottom:
                    BeginUpdate();
                    foreach (SDockPane pn in items.Outers) {
                        pn.Top += dx;
                        pn.Height -= dx;
                        pn.DockRect = pn.Bounds;
                        pn.DockRectForDesign = pn.Bounds;
                    }
                    foreach (SDockPane pn2 in items.Inners) {
                        pn2.Height += dx;
                        pn2.DockRect = pn2.Bounds;
                        pn2.DockRectForDesign = pn2.Bounds;
                    }
                    EndUpdate();
                    break;
                case SDockDirection.Right:
                    BeginUpdate();
                    foreach (SDockPane pn in items.Outers) {
                        pn.Left += dx;
                        pn.Width -= dx;
                        pn.DockRect = pn.Bounds;
                        pn.DockRectForDesign = pn.Bounds;
                    }
                    foreach (SDockPane pn2 in items.Inners) {
                        pn2.Width += dx;
                        pn2.DockRect = pn2.Bounds;
                        pn2.DockRectForDesign = pn2.Bounds;
                    }
                    EndUpdate();
                    break;
            }
        }







        #endregion

        #region 画面端に隠す機能関係
        /// <summary>
        /// 指定のSDockPaneが四隅のいずれかに隠すことが可能か指定します。
        /// </summary>
        /// <param name="pane">対象</param>
        /// <returns>可能の場合はtrue,可能でない場合はfalse</returns>
        public bool CanHide(SDockPane pane) {
            // A pane can be hidden only when it is managed here, is not already in a strip,
            // reports no hide status, and has CanHide set; the collection clears CanHide on the
            // root when it is the last tiled pane.
            if (pane == null || pane.HideStatus != SDockHideStatus.None || !pane.CanHide || !_items.Contains(pane) || _items.ContainsHiding(pane)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SDockPaneのコンテナに対するPaneの位置ベクトルにより判断し、
        /// 指定のSDockPaneが
        /// ４つの隅のいずれに隠れるべきか取得します。
        /// </summary>
        /// <param name="pane">対象のSDockPane</param>
        /// <returns>隠れる位置</returns>
        public SDockDirection GetHidePostion(SDockPane pane) {
            // A null pane yields Top without further checks.
            if (pane == null) {
                return SDockDirection.Top;
            }


            Point topLeft = pane.Location;
            // The four candidate targets are the midpoints of the left, bottom, right and top
            // sides; for an odd width or height the doubled half is one pixel short of the true
            // edge.
            int midX = Width / 2;
            int midY = Height / 2;
            Point point = GetMid(pane.Bounds);
            int near = int.MaxValue;
            SDockDirection ret = SDockDirection.Left;
            int tmp;
            // Squared distance from the pane centre to the left-side midpoint; comparisons are
            // strict, so ties keep the side tested first in the order left, bottom, right, top.
            tmp = (point.X) * (point.X) + (point.Y - midY) * (point.Y - midY);
            if (tmp < near) {
                ret = SDockDirection.Left;
                near = tmp;
            }
            // Example for a 400 by 300 bay and pane bounds 300,0,100,300: centre 350,150 gives
            // left 122500, bottom 45000, right 2500 and top 45000, so Right is returned.
            tmp = (point.X - midX) * (point.X - midX) + (point.Y - midY * 2) * (point.Y - midY * 2);
            if (tmp < near) {
                ret = SDockDirection.Bottom;
                near = tmp;
            }
            tmp = (point.X - midX * 2) * (point.X - midX * 2) + (point.Y - midY) * (point.Y - midY);
            if (tmp < near) {
                ret = SDockDirection.Right;
                near = tmp;
            }
            tmp = (point.X - midX) * (point.X - midX) + (point.Y) * (point.Y);
            if (tmp < near) {
                ret = SDockDirection.Top;
                near = tmp;
            }

            // Starts as Left with near at int.MaxValue, so the first test always replaces it and
            // the result is the closest of the four sides.
            return ret;
        }


        /// <summary>
        /// Integer division rounds down for positive sizes, so a rectangle 10,20,5,5 has its middle
        /// at 12,22.
        /// </summary>
        private static Point GetMid(Rectangle rct) {
            return new Point(rct.X + rct.Width / 2, rct.Y + rct.Height / 2);
        }

        /// <summary>
        /// バウンド内の座標上にあるSDockPaneを取得します。
        /// </summary>
        public SDockPane GetPaneFromPoint(Point clientPoint) {
            // Returns the first pane in collection order whose bounds contain the point, with the
            // point in the bay's client coordinates; hidden panes are included, and null is
            // returned when nothing matches.
            foreach (SDockPane pane in _items) {
                if (pane.Bounds.Contains(clientPoint)) {
                    return pane;
                }
            }
            return null;
        }

        #region DragDrop系関係
        //SDockDireDummの指定して端にSDockPaneをドッキングさせる
        private void btnHelpC_DragDrop(object sender, DragEventArgs e) {
            // Drops on a cross button only act when the cross was positioned over a pane; the
            // centre asks that pane to merge the data (passing true and Top), a side button passes
            // false and its Tag direction.
            if (_paneLastInBounds != null) {
                if (sender.Equals(btnHelpC)) {
                    _paneLastInBounds.DoDockDropData(this, e, true, SDockDirection.Top);
                } else {
                    // Safe to unbox because every cross button other than btnHelpC carries a boxed
                    // SDockDirection in Tag.
                    SDockDirection dire = (SDockDirection)(sender as Control).Tag;
                    _paneLastInBounds.DoDockDropData(this, e, false, dire);
                }
            }
            // Helpers are hidden after every drop, whether or not a target pane was set.
            DockRequestHideHelper();
        }

        /// <summary>
        /// Restores the bay background on any helper button, undoing the highlight applied by the
        /// enter handlers.
        /// </summary>
        private void btnHelpC_DragLeave(object sender, EventArgs e) {
            (sender as Control).BackColor = this.BackColor;
        }

        private void btnHelpC_DragEnter(object sender, DragEventArgs e) {

            // Highlighting and the Move effect depend on CheckDockDropData of the target pane;
            // when the check fails neither the colour nor Effect is touched.
            if (_paneLastInBounds != null) {
                bool canDrop = false;
                if (sender.Equals(btnHelpC)) {
                    canDrop = _paneLastInBounds.CheckDockDropData(e, true, SDockDirection.Top);
                } else {
                    SDockDirection dire = (SDockDirection)(sender as Control).Tag;
                    canDrop = _paneLastInBounds.CheckDockDropData(e, false, dire);
                }
                if (canDrop) {
                    (sender as Control).BackColor = this._activeColorDum;
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Highlights a helper button only if it belongs to one of the two lists; both branches
        /// compare first so an already highlighted button is not reassigned.
        /// </summary>
        internal void DoChangeButtonColor(Button btn) {
            if (_btnItems2.Contains(btn)) {
                Color lc = btn.BackColor;
                if (!lc.Equals(_activeColorDum)) {
                    btn.BackColor = _activeColorDum;
                }
            } else if (_btnItems.Contains(btn)) {
                if (!btn.BackColor.Equals(_activeColorDum)) {
                    btn.BackColor = _activeColorDum;
                }
            }
        }


        //SDockPaneもしくはTrashPanesの端にSDockPaneもしくはSDockTabPageをドロップされたときの処理
        private void btnHelpC_DragDrop2(object sender, DragEventArgs e) {
            // Handles drops on the edge bars: a whole pane is docked to the matching body edge and
            // its floating form closed, while a tab page is first split off into a new pane that
            // is docked there.
            object obj = GetDragData(e);
            Button btn = sender as Button;
            if (btn != null && btn.Tag is SDockDireDumm) {
                // Other payload types are ignored, but the helper buttons are still hidden at the
                // end.
                if (obj is SDockPane) {
                    SDockPane pane = obj as SDockPane;
                    SDockForm fm = pane.Parent as SDockForm;
                    this.DockPaneToCorner(pane, btn);
                    if (fm != null) {
                        fm.DoDisposeSDockPane = false;
                        if (this.TopLevelControl is Form) {
                            (this.TopLevelControl as Form).TopMost = true;
                            (this.TopLevelControl as Form).TopMost = false;
                        }
                        fm.Close();
                    }
                } else if (obj is SDockTabPage) {
                    SDockTabPage pg = obj as SDockTabPage;
                    if (pg.Parent is SDockPane) {
                        SDockPane pane = pg.Parent as SDockPane;
                        // GetNewTabPane produces a separate pane holding the dragged page, which
                        // is what gets docked at the edge.
                        SDockPane newPane = pane.GetNewTabPane(pg);
                        // The new pane takes the source pane's size before DockPaneToCorner asks
                        // it for its initial size through GetInitPaneSize.
                        newPane.Size = pane.Size;
                        this.DockPaneToCorner(newPane, btn);
                    }
                }
            }
            DockRequestHideHelper();
        }

        private void btnHelpC_DragEnter2(object sender, DragEventArgs e) {
            // Edge bars accept any pane or tab page without further checks, highlight themselves
            // and register the edge-bar list with the dragged object through SetHelper.
            object obj = GetDragData(e);
            if (obj is SDockPane) {
                (sender as Control).BackColor = this._activeColorDum;
                e.Effect = DragDropEffects.Move;
                if (obj is SDockPane) {
                    (obj as SDockPane).SetHelper(_btnItems2, this);
                }

            } else if (obj is SDockTabPage) {
                (sender as Control).BackColor = this._activeColorDum;
                e.Effect = DragDropEffects.Move;
                // For a tab page the registration goes to the page's tab button rather than to the
                // page.
                SDockTabPage pg = obj as SDockTabPage;
                pg.Button.SetHelper(_btnItems2, this);
            }
        }



        #endregion





        /// <summary>
        /// 指定のDockPaneを隠れる位置を指定せずに画面端に隠れさせます。
        /// </summary>
        /// <param name="pane">対象</param>
        /// <returns>成功の場合はtrue</returns>
        public bool HidePaneToCorner(SDockPane pane) {
            // Picks the side nearest to the pane centre through GetHidePostion and hides the pane
            // there.
            SDockDirection dire = GetHidePostion(pane);
            return HidePaneToCorner(pane, dire);
        }

        /// <summary>
        /// 指定のDockPaneを指定した位置に隠れさせます。
        /// </summary>
        /// <param name="pane">対象</param>
        /// <param name="dire">隠れる位置</param>
        /// <returns>成功の場合はtrue</returns>
        public bool HidePaneToCorner(SDockPane pane, SDockDirection dire) {
            // Returns false without changes unless CanHide passes; otherwise the pane either opens
            // a new strip on that side or, if the side already has a hidden pane, is merged into
            // it, and true is returned.
            if (!CanHide(pane)) {
                return false;
            }

            // The cached body is the area the tiled panes currently fill; it is both the source
            // rectangle for rescaling and the base for the new strip.
            Rectangle bodyBounds = GetBodyBounds();
            Rectangle hideRect;
            //残りのPaneに対する領域
            Rectangle childRect = System.Drawing.Rectangle.Empty;

            int w, h;
            switch (dire) {
                case SDockDirection.Top:
                    // One pane per side: when the side is free the pane becomes its strip,
                    // otherwise the else branch merges it into the existing hidden pane without
                    // any relayout.
                    if (!_items.ContainsHiding(SDockDirection.Top)) {
                        w = pane.Width;
                        h = pane.HidingHeight;
                        hideRect = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, h);
                        // Example with body 0,0,400,300 and HidingHeight 24: childRect is
                        // 0,24,400,276, so every tiled pane is scaled to 276/300 of its height and
                        // shifted down 24 pixels.
                        childRect = new Rectangle(bodyBounds.X, h, bodyBounds.Width, bodyBounds.Height - h);
                        // Remembers the docked size so the pane can be shown at its former size
                        // later.
                        pane.HideLastSize = pane.Size;
                        this.BeginUpdate();
                        // Hidden panes on the listed sides keep their bounds here, so they are
                        // left out of the update pair; the side being hidden must never appear in
                        // this list, or the pane would get BeginUpdate without the matching
                        // EndUpdate once it becomes hidden.
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right });
                        // AddHiding detaches the pane from the dock tree and reapplies DockRect to
                        // the neighbours that absorbed its space, before the remaining panes are
                        // rescaled.
                        _items.AddHiding(pane, SDockDirection.Top);
                        pane.SetHideStatus(SDockHideStatus.Hiding, SDockDirection.Top);
                        // Passing true makes existing top and bottom strips follow childRect's
                        // horizontal span; tiled panes are mapped from the old body into
                        // childRect.
                        this._le.DoLayoutDummyResize(childRect, bodyBounds, true);
                        // Resets the cached body and tells the engine that this is now the
                        // reference size, so the next layout pass does not rescale again from the
                        // old body.
                        _le.SetBounds(GetBodyBounds(true));

                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right });
                        // Invalidates without a second layout pass because the rescale above
                        // already placed every pane.
                        this.EndUpdate(true, false);
                    } else {
                        this.BeginUpdate();
                        // The existing strip absorbs the pane, so the body size and all tiled
                        // bounds stay as they are.
                        _items.HidingPaneTop.MergePane(pane);
                        this.EndUpdate(true, false);
                    }
                    return true;
                case SDockDirection.Left:
                    if (!_items.ContainsHiding(SDockDirection.Left)) {
                        w = pane.HidingWidth;
                        h = pane.Height;
                        // Left and right strips span the full client height while top and bottom
                        // strips span only the body width, so top and bottom strips always lie
                        // between the side strips.
                        hideRect = new Rectangle(0, 0, w, ClientRectangle.Height);
                        // Example with body 0,0,400,300 and HidingWidth 30: childRect is
                        // 30,0,370,300, shifting every tiled pane right and scaling widths by
                        // 370/400.
                        childRect = new Rectangle(w, bodyBounds.Y, bodyBounds.Width - w, bodyBounds.Height);
                        pane.HideLastSize = pane.Size;
                        this.BeginUpdate();
                        // Only a right strip is excluded: existing top and bottom strips are
                        // narrowed to childRect's width and so take part in the update.
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Right });
                        _items.AddHiding(pane, SDockDirection.Left);
                        pane.SetHideStatus(SDockHideStatus.Hiding, SDockDirection.Left);
                        this._le.DoLayoutDummyResize(childRect, bodyBounds, true);
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Right });
                        this.EndUpdate(true, false);

                    } else {
                        this.BeginUpdate();
                        _items.HidingPaneLeft.MergePane(pane);
                        this.EndUpdate(true, false);
                    }
                    return true;
                case SDockDirection.Bottom:
                    if (!_items.ContainsHiding(SDockDirection.Bottom)) {
                        w = pane.Width;
                        h = pane.HidingHeight;
                        // The bottom strip sits at the bottom of the client area, and childRect
                        // keeps the body's top and loses h pixels of height.
                        hideRect = new Rectangle(bodyBounds.X, ClientRectangle.Height - h, bodyBounds.Width, h);
                        childRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height - h);
                        pane.HideLastSize = pane.Size;
                        this.BeginUpdate();
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Right });
                        _items.AddHiding(pane, SDockDirection.Bottom);
                        pane.SetHideStatus(SDockHideStatus.Hiding, SDockDirection.Bottom);
                        this._le.DoLayoutDummyResize(childRect, bodyBounds, true);
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Right });

                        this.EndUpdate(true, false);

                    } else {
                        this.BeginUpdate();
                        _items.HidingPaneBottom.MergePane(pane);
                        this.EndUpdate(true, false);
                    }
                    return true;
                case SDockDirection.Right:
                    if (!_items.ContainsHiding(SDockDirection.Right)) {
                        w = pane.HidingWidth;
                        h = pane.Height;
                        // The right strip hugs the client's right edge; childRect keeps the body's
                        // left edge and loses w pixels of width.
                        hideRect = new Rectangle(ClientRectangle.Width - w, 0, w, ClientRectangle.Height);
                        childRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width - w, bodyBounds.Height);
                        pane.HideLastSize = pane.Size;
                        this.BeginUpdate();
                        // Top and bottom strips are narrowed by the rescale, so only a left strip
                        // is excluded.
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Left });
                        _items.AddHiding(pane, SDockDirection.Right);
                        pane.SetHideStatus(SDockHideStatus.Hiding, SDockDirection.Right);
                        this._le.DoLayoutDummyResize(childRect, bodyBounds, true);
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Left });

                        this.EndUpdate(true, false);
                    } else {
                        this.BeginUpdate();
                        _items.HidingPaneRight.MergePane(pane);
                        this.EndUpdate(true, false);
                    }
                    return true;
            }
            // Reached only for directions other than the four sides.
            return false;
        }




        /// <summary>
        /// 指定のDockPaneを指定した位置から元の形に戻します。
        /// </summary>
        /// <param name="dire">対象となるDockPaneの四隅の位置</param>
        /// <returns>成功の場合はtrue</returns>
        public bool UnHidePaneFromCorner(SDockDirection dire) {
            // Looks up the pane hidden on that side; an empty side yields null, which the overload
            // below rejects with false.
            SDockPane pane = _items.GetHidineg(dire);
            return UnHidePaneFromCorner(pane);
        }

        /// <summary>
        /// 指定のDockPaneを四隅から元の形に戻します。
        /// </summary>
        /// <param name="pane">対象となるDockPane</param>
        /// <returns>成功の場合はtrue</returns>
        public bool UnHidePaneFromCorner(SDockPane pane) {
            // Requires the pane to be hidden and present in both the hiding maps and the pane
            // list.
            if (pane == null || pane.HideStatus == SDockHideStatus.None || !_items.IsHiding(pane)) {
                return false;
            }

            // The restored pane gets the edge slice of the body plus its strip, and the other
            // tiled panes are compressed into what remains.
            Rectangle bodyBounds = GetBodyBounds();

            // Safe to index the reverse map because IsHiding has just confirmed the pane is in it.
            SDockDirection dire = _items.GetHidingDirection(pane);
            switch (dire) {
                #region Top
                case SDockDirection.Top: {
                        int w = pane.Width;
                        int h = pane.HidingHeight;
                        // The strip area and the body together form allRect; example with body
                        // 0,24,400,276 and h 24 gives allRect 0,0,400,300.
                        Rectangle allRect = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, bodyBounds.Height + h);
                        // With DockInsertMaxRate 0.33 and allRect height 300 the restored pane
                        // gets 99 pixels, leaving childRect 0,99,400,201 for the compressed tiled
                        // panes.
                        int newSplitPoint = (int)(DockInsertMaxRate * allRect.Height);
                        Rectangle childRect = new Rectangle(bodyBounds.X, newSplitPoint, bodyBounds.Width, allRect.Height - newSplitPoint);
                        this.BeginUpdate();
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right });
                        // The current root is taken before the pane leaves the strip, because the
                        // restored pane becomes the new root above it.
                        SDockPane current = TopLeftPane;
                        // Removes the pane from both hiding maps, which also gives the root its
                        // CanHide back.
                        _items.RemoveFromHiding(pane);
                        _le.DoLayoutDummyResize(childRect, bodyBounds, true);
                        pane.SetHideStatus(SDockHideStatus.None);
                        // The restored pane occupies the top slice of allRect and becomes the dock
                        // root, with the old root linked below it through DockPaneBottom.
                        pane.Bounds = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, newSplitPoint);
                        pane.DockRect = pane.Bounds;
                        _items.TopLeftPane = pane;
                        current.DockRoot = pane;
                        current.DockRootDirection = SDockDirection.Top;
                        pane.DockPaneBottom = current;
                        pane.DockPaneLastDirection = SDockDirection.Bottom;

                        // The engine's reference bounds must match the enlarged body, or the next
                        // layout pass would rescale from the previous size.
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right });
                        this.EndUpdate(true, false);
                        return true;
                    }
                #endregion
                #region Left
                case SDockDirection.Left: {
                        int w = pane.HidingWidth;
                        int h = pane.Height;
                        // Example with body 30,0,370,300 and w 30: allRect is 0,0,400,300, the
                        // pane gets 132 pixels and childRect is 132,0,268,300.
                        Rectangle allRect = new Rectangle(0, bodyBounds.Y, bodyBounds.Width + w, bodyBounds.Height);
                        int newSplitPoint = (int)(DockInsertMaxRate * allRect.Width);
                        Rectangle childRect = new Rectangle(newSplitPoint, bodyBounds.Y, allRect.Width - newSplitPoint, bodyBounds.Height);
                        this.BeginUpdate();
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Right });
                        SDockPane current = TopLeftPane;
                        _items.RemoveFromHiding(pane);
                        // Passing false keeps top and bottom strips on the old body's span; they
                        // are widened by hand just below.
                        _le.DoLayoutDummyResize(childRect, bodyBounds, false);
                        // A top strip at X 30 and width 370 becomes X 0 and width 400, so it again
                        // spans the full body after the left strip is gone.
                        if (_items.HidingPaneTop != null) {//TopにhidingがあればX,Wを増やす
                            SDockPane pn = _items.HidingPaneTop;
                            pn.Left -= w;
                            pn.Width += w;
                        }
                        if (_items.HidingPaneBottom != null) {//BottomにhidingがあればX,Wを増やす
                            SDockPane pn = _items.HidingPaneBottom;
                            pn.Left -= w;
                            pn.Width += w;
                        }
                        pane.SetHideStatus(SDockHideStatus.None);
                        // The restored pane takes the left slice of the full height and becomes
                        // the root, with the old root linked to its right.
                        pane.Bounds = new Rectangle(0, bodyBounds.Y, newSplitPoint, bodyBounds.Height);
                        pane.DockRect = pane.Bounds;
                        _items.TopLeftPane = pane;
                        current.DockRoot = pane;
                        current.DockRootDirection = SDockDirection.Left;
                        pane.DockPaneRight = current;
                        pane.DockPaneLastDirection = SDockDirection.Right;
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Right });
                        this.EndUpdate(true, false);
                        return true;
                    }
                #endregion
                #region Bottom
                case SDockDirection.Bottom: {
                        int w = pane.Width;
                        int h = pane.HidingHeight;
                        // The enlarged area extends the body downward by the strip height, so the
                        // restored pane ends at the old strip's bottom edge.
                        Rectangle allRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height + h);
                        int newSplitPoint = (int)(DockInsertMaxRate * allRect.Height);
                        Rectangle childRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, allRect.Height - newSplitPoint);
                        this.BeginUpdate();
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Left, SDockDirection.Top, SDockDirection.Right });
                        // The bottom-left pane, found while the geometry still matches the old
                        // body, becomes the dock parent of the restored pane instead of the root
                        // changing.
                        SDockPane current = _items.GetBottomLeft();
                        _items.RemoveFromHiding(pane);
                        _le.DoLayoutDummyResize(childRect, bodyBounds, true);
                        pane.SetHideStatus(SDockHideStatus.None);
                        // Example with body 0,0,400,276 and h 24: allRect height 300, split 99, so
                        // childRect is 0,0,400,201 and the pane is placed at 0,201,400,99.
                        pane.Bounds = new Rectangle(bodyBounds.X, bodyBounds.Y + allRect.Height - newSplitPoint, bodyBounds.Width, newSplitPoint);
                        pane.DockRect = pane.Bounds;
                        // Links the restored pane below the bottom-left pane rather than making it
                        // the root.
                        pane.DockRoot = current;
                        pane.DockRootDirection = SDockDirection.Top;
                        current.DockPaneBottom = pane;
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Left, SDockDirection.Top, SDockDirection.Right });
                        this.EndUpdate(true, false);
                        return true;
                    }
                #endregion
                #region Right
                case SDockDirection.Right: {
                        int w = pane.HidingWidth;
                        int h = pane.Height;
                        Rectangle allRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width + w, bodyBounds.Height);
                        int newSplitPoint = (int)(DockInsertMaxRate * allRect.Width);
                        // childRect keeps the body's left edge and leaves the restored pane the
                        // right-hand slice of allRect.
                        Rectangle childRect = new Rectangle(bodyBounds.X, bodyBounds.Y, allRect.Width - newSplitPoint, bodyBounds.Height);
                        this.BeginUpdate();
                        _items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Left });
                        // The top-right pane becomes the dock parent of the restored pane, which
                        // is linked to its right.
                        SDockPane current = _items.GetTopRight();
                        _items.RemoveFromHiding(pane);
                        _le.DoLayoutDummyResize(childRect, bodyBounds, false);
                        // Top and bottom strips only grow wider here, because the right strip that
                        // disappears lay to their right.
                        if (_items.HidingPaneTop != null) {//TopにhidingがあればW増やす
                            SDockPane pn = _items.HidingPaneTop;
                            pn.Width += w;
                        }
                        if (_items.HidingPaneBottom != null) {//BottomにhidingがあればW増やす
                            SDockPane pn = _items.HidingPaneBottom;
                            pn.Width += w;
                        }
                        pane.SetHideStatus(SDockHideStatus.None);
                        pane.Bounds = new Rectangle(bodyBounds.X + allRect.Width - (newSplitPoint), bodyBounds.Y, newSplitPoint, bodyBounds.Height);
                        pane.DockRect = pane.Bounds;
                        pane.DockRoot = current;
                        pane.DockRootDirection = SDockDirection.Left;
                        current.DockPaneRight = pane;
                        _le.SetBounds(GetBodyBounds(true));
                        _items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Left });
                        this.EndUpdate(true, false);
                        return true;
                    }
                #endregion
            }
            // Reached only when the stored direction is none of the four sides.
            return false;
        }




        /// <summary>
        /// Edge bars carry an SDockDireDumm tag; any other tag, including the cross buttons'
        /// SDockDirection values, gives false without docking.
        /// </summary>
        internal bool DockPaneToCorner(SDockPane pane, Button btn) {
            if (btn.Tag is SDockDireDumm) {
                SDockDirection dire = ((SDockDireDumm)btn.Tag).Dire;
                return DockPaneToCorner(pane, dire);
            }
            return false;
        }

        /// <summary>
        /// 指定のDockPaneをこのBayの指定先にドッキングさせます。
        /// </summary>
        /// <param name="pane">対象</param>
        /// <param name="dire">ドッキング先</param>
        /// <returns>成功の場合はtrue</returns>
        public bool DockPaneToCorner(SDockPane pane, SDockDirection dire) {
            //自分や先祖をドックされない
            if (pane == null) {
                return false;
            }
            // Walks from the bay itself up the Parent chain; a pane that is the bay or one of its
            // ancestors would be docked into itself, so the request is refused.
            Control nowPane = this;
            bool isSelfChild = false;
            do {
                //子孫だったら却下
                if (nowPane.Equals(pane)) {
                    isSelfChild = true;
                    break;
                }
                nowPane = nowPane.Parent;
            } while (nowPane != null);
            if (isSelfChild) {
                return false;
            }

            // Docking needs a body with positive width and height; when strips cover the whole
            // bay, false is returned without changes.
            Rectangle bodyBounds = GetBodyBounds();
            if (bodyBounds.Width <= 0 || bodyBounds.Height <= 0) {
                return false;
            }
            Rectangle newRect = Rectangle.Empty;
            Rectangle childRect = Rectangle.Empty;
            // GetInitPaneSize decides the new pane's size from the body and DockInsertMaxRate;
            // only its height is used for Top and Bottom and only its width for Left and Right.
            Size newSize = pane.GetInitPaneSize(pane, bodyBounds, DockInsertMaxRate);
            switch (dire) {
                case SDockDirection.Top:
                    // The pane takes a full-width slice at the top of the body and the tiled panes
                    // are compressed into the rest; example with body 0,0,400,300 and height 99
                    // gives childRect 0,99,400,201.
                    newRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, newSize.Height);
                    childRect = new Rectangle(bodyBounds.X, bodyBounds.Y + newSize.Height, bodyBounds.Width, bodyBounds.Height - newSize.Height);
                    this.BeginUpdate();
                    // Every hidden pane and the docked pane itself are excluded; the pane gets its
                    // own BeginUpdate and EndUpdate pair so it is updated exactly once.
                    this._items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    pane.BeginUpdate();
                    // Detaching first lets the pane come from another place in this bay, another
                    // pane or a floating form; if it was this bay's root, TopLeftPane is read only
                    // after this so it reflects the tree without it.
                    pane.RemoveThis();
                    SDockPane nt = TopLeftPane;
                    // The remaining tiled panes are mapped from the whole body into childRect
                    // before the pane is added, so the pane itself is not rescaled.
                    _le.DoLayoutDummyResize(childRect, bodyBounds, false);
                    pane.DockRect = newRect;
                    // Adds the pane to the list and to Controls without touching dock links; the
                    // links are set explicitly below.
                    _items.Add(pane, true);
                    pane.Bounds = newRect;
                    pane.DockPaneBottom = nt;
                    nt.DockRoot = pane;
                    nt.DockRootDirection = SDockDirection.Top;
                    pane.DockPaneLastDirection = SDockDirection.Bottom;
                    // Top and Left docking make the new pane the root, with the former root linked
                    // below or to the right of it.
                    _items.TopLeftPane = pane;
                    this._items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    this.EndUpdate(true, false);
                    // The pane finishes its update after the bay has laid out and invalidated.
                    pane.EndUpdate();
                    return true;
                case SDockDirection.Left:
                    // Example for Left with body 0,0,400,300 and width 132: newRect 0,0,132,300
                    // and childRect 132,0,268,300.
                    newRect = new Rectangle(bodyBounds.X, bodyBounds.Y, newSize.Width, bodyBounds.Height);
                    childRect = new Rectangle(bodyBounds.X + newSize.Width, bodyBounds.Y, bodyBounds.Width - newSize.Width, bodyBounds.Height);
                    this.BeginUpdate();
                    this._items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    pane.BeginUpdate();
                    pane.RemoveThis();
                    SDockPane ne = TopLeftPane;
                    _le.DoLayoutDummyResize(childRect, bodyBounds, false);
                    pane.DockRect = newRect;
                    _items.Add(pane, true);
                    pane.Bounds = newRect;
                    pane.DockPaneRight = ne;
                    ne.DockRoot = pane;
                    ne.DockRootDirection = SDockDirection.Left;
                    pane.DockPaneLastDirection = SDockDirection.Right;
                    _items.TopLeftPane = pane;
                    this._items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    this.EndUpdate(true, false);
                    pane.EndUpdate();
                    return true;
                case SDockDirection.Bottom:
                    // Bottom and Right docking leave the root unchanged and attach the pane under
                    // the pane touching the corresponding body corner.
                    newRect = new Rectangle(bodyBounds.X, bodyBounds.Bottom - newSize.Height, bodyBounds.Width, newSize.Height);
                    childRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height - newSize.Height);
                    this.BeginUpdate();
                    this._items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    pane.BeginUpdate();
                    pane.RemoveThis();
                    // The bottom-left pane is looked up after RemoveThis, so the moved pane cannot
                    // be chosen as its own parent.
                    SDockPane last = _items.GetBottomLeft();
                    if (last != null) {
                        _le.DoLayoutDummyResize(childRect, bodyBounds, false);
                        pane.DockRect = newRect;
                        _items.Add(pane, true);
                        pane.Bounds = newRect;
                        pane.DockRoot = last;
                        pane.DockRootDirection = SDockDirection.Top;
                        last.DockPaneBottom = pane;
                    } else {
                        // Thrown when no tiled pane touches the body's bottom-left corner without
                        // a pane below it.
                        throw new Exception("Cannot Found Last Bottom");
                    }
                    this._items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    this.EndUpdate(true, false);
                    pane.EndUpdate();
                    return true;
                case SDockDirection.Right:
                    // The pane takes the right-hand slice of the body, ending at the body's right
                    // edge.
                    newRect = new Rectangle(bodyBounds.Right - newSize.Width, bodyBounds.Y, newSize.Width, bodyBounds.Height);
                    childRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width - newSize.Width, bodyBounds.Height);
                    this.BeginUpdate();
                    this._items.BeginUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    pane.BeginUpdate();
                    pane.RemoveThis();
                    // The top-right pane becomes the dock parent, and the moved pane is linked to
                    // its right.
                    SDockPane last2 = _items.GetTopRight();
                    if (last2 != null) {
                        _le.DoLayoutDummyResize(childRect, bodyBounds, false);
                        pane.DockRect = newRect;
                        _items.Add(pane, true);
                        pane.Bounds = newRect;
                        pane.DockRoot = last2;
                        pane.DockRootDirection = SDockDirection.Left;
                        last2.DockPaneRight = pane;
                    } else {
                        throw new Exception("Cannot Found Last Right");
                    }
                    this._items.EndUpdateAllItem(new SDockDirection[] { SDockDirection.Top, SDockDirection.Left, SDockDirection.Bottom, SDockDirection.Right }, pane);
                    this.EndUpdate(true, false);
                    pane.EndUpdate();
                    return true;
            }
            return false;
        }
        //指定のペインを四隅にドックした時の領域
        internal Rectangle GetInitPaneRect(SDockPane pane, Button btn) {
            // Computes the same rectangle DockPaneToCorner would give the pane for this edge bar,
            // in screen coordinates, and returns Rectangle.Empty for tags that are not
            // SDockDireDumm.
            if (btn.Tag is SDockDireDumm) {
                SDockDirection dire = ((SDockDireDumm)btn.Tag).Dire;
                Rectangle bodyBounds = GetBodyBounds();
                Size newSize = pane.GetInitPaneSize(pane, bodyBounds, DockInsertMaxRate);
                switch (dire) {
                    case SDockDirection.Top:
                        return RectangleToScreen(new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, newSize.Height));
                    case SDockDirection.Left:
                        return RectangleToScreen(new Rectangle(bodyBounds.X, bodyBounds.Y, newSize.Width, bodyBounds.Height));
                    case SDockDirection.Bottom:
                        return RectangleToScreen(new Rectangle(bodyBounds.X, bodyBounds.Bottom - newSize.Height, bodyBounds.Width, newSize.Height));
                    case SDockDirection.Right:
                        return RectangleToScreen(new Rectangle(bodyBounds.Right - newSize.Width, bodyBounds.Y, newSize.Width, bodyBounds.Height));
                }
            }
            return Rectangle.Empty;
        }
        #endregion



        #region DragDropイベント
        private object GetDragData(DragEventArgs drgevent) {
            // Only a data object with exactly one format is read; data offering several formats,
            // or none, gives null, which every drag handler here treats as an unsupported payload.
            string[] types = drgevent.Data.GetFormats();
            if (types != null && types.Length == 1) {
                return drgevent.Data.GetData(types[0]);
            }
            return null;
        }



        protected override void OnDragEnter(DragEventArgs drgevent) {
            // Only an empty bay with no root pane accepts a whole pane dropped onto its
            // background.
            if (TopLeftPane == null) {
                object obj = GetDragData(drgevent);
                if (obj is SDockPane) {
                    SDockPane pane = obj as SDockPane;
                    Control nowPane = this;
                    bool isSelfChild = false;
                    // Refuses the bay itself and any of its ancestors, mirroring the check in
                    // DockPaneToCorner.
                    do {
                        //子孫だったら却下
                        if (nowPane.Equals(pane)) {
                            isSelfChild = true;
                            break;
                        }
                        nowPane = nowPane.Parent;
                    } while (nowPane != null);
                    if (!isSelfChild) {
                        drgevent.Effect = DragDropEffects.Move;
                    }
                }
            } else {
                base.OnDragOver(drgevent);
            }
        }

        /// <summary>
        /// Repeats the enter check on every move so the Move effect persists while the cursor stays
        /// over an empty bay.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent) {
            if (TopLeftPane == null) {
                object obj = GetDragData(drgevent);
                if (obj is SDockPane) {
                    SDockPane pane = obj as SDockPane;
                    Control nowPane = this;
                    bool isSelfChild = false;
                    do {
                        if (nowPane.Equals(pane)) {
                            isSelfChild = true;
                            break;
                        }
                        nowPane = nowPane.Parent;
                    } while (nowPane != null);
                    if (!isSelfChild) {
                        drgevent.Effect = DragDropEffects.Move;
                    }
                }
            } else {
                base.OnDragOver(drgevent);
            }
        }

        /// <summary>
        /// When the bay already has a root pane, drops on its background are ignored here.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent) {
            if (TopLeftPane == null) {
                object obj = GetDragData(drgevent);
                // The second null check on the collection's root repeats the first one through the
                // collection directly.
                if (obj is SDockPane && _items.TopLeftPane == null) {
                    SDockPane pane = obj as SDockPane;
                    Control nowPane = this;
                    bool isSelfChild = false;
                    do {
                        if (nowPane.Equals(pane)) {
                            isSelfChild = true;
                            break;
                        }
                        nowPane = nowPane.Parent;
                    } while (nowPane != null);
                    if (!isSelfChild) {
                        SDockForm fm = pane.Parent as SDockForm;
                        // Detached from its previous host before it becomes the single pane of
                        // this bay.
                        pane.RemoveThis();
                        // The pane becomes the root and is added to the list and Controls; its
                        // CanHide is false because no other tiled pane exists.
                        _items.SetTopLeftItem(pane);
                        // The pane fills the whole body, leaving room only for existing edge
                        // strips.
                        pane.Bounds = GetBodyBounds();
                        pane.DockRect = pane.Bounds;
                        if (fm != null) {
                            fm.DoDisposeSDockPane = false;
                            if (this.TopLevelControl is Form) {
                                (this.TopLevelControl as Form).TopMost = true;
                                (this.TopLevelControl as Form).TopMost = false;
                            }
                            fm.Close();
                        }

                    }
                }
            }
        }
        #endregion





        /// <summary>
        /// Keeps the helper buttons above panes in the z-order after controls are added; the calls
        /// run in a fixed order, so the last one called ends up topmost.
        /// </summary>
        internal void BringToFrontButtons() {


            // Skipped during construction, while _suspendBringToFront is still true.
            if (!_suspendBringToFront) {
                btnHelpC.BringToFront();
                btnHelpL.BringToFront();
                btnHelpT.BringToFront();
                btnHelpR.BringToFront();
                btnHelpB.BringToFront();
                btnHelpB2.BringToFront();
                btnHelpT2.BringToFront();
                btnHelpL2.BringToFront();
                btnHelpR2.BringToFront();
            }
        }
        /// <summary>
        /// The collection adds a pane to its list before Controls.Add, so only panes added directly
        /// to Controls are counted here; OnLayout adopts them later.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e) {
            base.OnControlAdded(e);
            BringToFrontButtons();
            // Counting stops once _noItemFlag has been set by a layout pass.
            if (e.Control is SDockPane && !_items.Contains(e.Control as SDockPane) && !_noItemFlag) {
                _noItemsCount++;
            }
        }


        /// <summary>
        /// Shows only the four edge bars, for a pane that is a direct child; the cross is
        /// positioned from the bay's own Bounds and then hidden, with btnHelpB.Visible standing for
        /// the visibility of the whole side group.
        /// </summary>
        internal void DockRequestShowHelperCornerOnly(SDockPane item) {
            if (this.Controls.Contains(item)) {
                _paneLastInBounds = item;
                this.SuspendLayout();
                Rectangle bounds = this.Bounds;
                //初期Locationの计算
                CalcHelperLocation(bounds);
                // When the side group is hidden, the edge bars are made visible; when it is
                // visible, the edge bars are already showing from DockRequestShowHelper and only
                // the cross is hidden below.
                if (!btnHelpB.Visible) {
                    btnHelpB2.Visible = true;
                    btnHelpL2.Visible = true;
                    btnHelpT2.Visible = true;
                    btnHelpR2.Visible = true;
                }
                if (btnHelpB.Visible) {
                    btnHelpL.Visible = false;
                    btnHelpT.Visible = false;
                    btnHelpR.Visible = false;
                    btnHelpB.Visible = false;
                    btnHelpC.Visible = false;
                }
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Restores the bay background on a single button; a null button is ignored.
        /// </summary>
        internal void DoChangeButtonColorDef(Button btn) {
            if (btn != null) {
                btn.BackColor = this.BackColor;
            }
        }

        //指定のSDockPaneを基準にしたHelperを表示させる
        internal void DockRequestShowHelper(SDockPane item, bool canmerge, bool canDock) {
            // Positions the cross on a managed pane and records it as the drop target; panes
            // outside the collection leave the helpers untouched.
            if (_items.Contains(item)) {
                this.SuspendLayout();
                _paneLastInBounds = item;
                Rectangle bounds = item.Bounds;
                //初期Locationの计算
                CalcHelperLocation(bounds);

                // The centre button shows whenever merging is allowed, independent of the side
                // group.
                if (canmerge) {
                    btnHelpC.Visible = true;
                } else {
                    btnHelpC.Visible = false;
                }

                // The four cross sides and the four edge bars are shown or hidden together;
                // btnHelpB.Visible serves as the group state so the eight assignments only run on
                // a change.
                if (canDock) {
                    if (!btnHelpB.Visible) {
                        btnHelpL.Visible = true;
                        btnHelpT.Visible = true;
                        btnHelpR.Visible = true;
                        btnHelpB.Visible = true;
                        btnHelpB2.Visible = true;
                        btnHelpL2.Visible = true;
                        btnHelpT2.Visible = true;
                        btnHelpR2.Visible = true;
                    }
                } else {
                    if (btnHelpB.Visible) {
                        btnHelpL.Visible = false;
                        btnHelpT.Visible = false;
                        btnHelpR.Visible = false;
                        btnHelpB.Visible = false;
                        btnHelpB2.Visible = false;
                        btnHelpL2.Visible = false;
                        btnHelpT2.Visible = false;
                        btnHelpR2.Visible = false;
                    }
                }
                this.ResumeLayout(false);
            }
        }

        //ボタンの表示を元に戻す
        internal void DockRequestHideHelper() {
            // Hides all nine buttons and restores only those still showing _activeColorDum, so a
            // button whose colour was set otherwise is left as it is; null lists after disposal
            // are skipped.
            this.SuspendLayout();
            if (_btnItems != null) {
                foreach (Button btn in _btnItems) {
                    btn.Visible = false;
                    Color lc = btn.BackColor;
                    if (lc.Equals(this._activeColorDum)) {
                        btn.BackColor = this.BackColor;
                    }
                }
            }
            if (_btnItems2 != null) {
                foreach (Button btn in _btnItems2) {
                    btn.Visible = false;
                    if (btn.BackColor.Equals(this._activeColorDum)) {
                        btn.BackColor = this.BackColor;
                    }
                }
            }
            this.ResumeLayout(false);
        }

        //指定のSDockPaneを基準にしてHelperボタンのLocationを調整する
        private void CalcHelperLocation(Rectangle bounds) {
            #region 多数のボタンの中心設定
            // Centres the cross on the given rectangle. Example with 24 by 24 buttons and bounds
            // 0,0,400,300: cx 200, cy 150, so btnHelpC sits at 188,138, L at 164,138, R at
            // 212,138, T at 188,114 and B at 188,162.
            int cx = bounds.X + bounds.Width / 2;
            int cy = bounds.Y + bounds.Height / 2;
            int bw = btnHelpC.Width;
            int bh = btnHelpC.Height;

            // cRect collects the bounding box of the cross; in the example above it becomes
            // 164,114,72,72, and the edge bars are moved off it when they overlap.
            Rectangle cRect = default(Rectangle);

            //btnHelpC
            btnHelpC.Location = new Point(cx - bw / 2, cy - bh / 2);

            //btnHelpL
            btnHelpL.Location = new Point(btnHelpC.Left - bw, btnHelpC.Top);
            cRect.X = btnHelpL.Left;


            //btnHelpR
            btnHelpR.Location = new Point(btnHelpC.Right, btnHelpC.Top);
            // Width is taken from R's right edge minus L's left edge, which covers three button
            // widths.
            cRect.Width = btnHelpR.Right - btnHelpL.Left;

            //btnHelpT
            btnHelpT.Location = new Point(btnHelpC.Left, btnHelpC.Top - bh);
            cRect.Y = btnHelpT.Top;

            //btnHelpB
            btnHelpB.Location = new Point(btnHelpC.Left, btnHelpC.Bottom);
            cRect.Height = btnHelpB.Bottom - btnHelpT.Top;
            #endregion

            // The edge bars are placed relative to the body, not to the bay's client area, so they
            // stay clear of edge strips.
            Rectangle globalRect = GetBodyBounds();
            Point mid = GetMid(globalRect);
            //Lの中心がmidと一致してほしい
            int hlY = mid.Y - btnHelpL2.Height / 2;
            int hlX = mid.X - btnHelpT2.Width / 2;

            #region L2
            //最初は左にセット
            btnHelpL2.Location = new Point(globalRect.Left + 5, hlY);
            // Each bar starts 5 pixels inside its body edge, centred along that edge; in the
            // example with body 0,0,400,300, L2 is at 5,118 and T2 at 168,5, neither touching the
            // cross.
            Rectangle bhLRct = btnHelpL2.Bounds;
            // When the cross over a pane near the left edge covers the left bar, the bar moves
            // below the cross if the cross centre lies in the upper half of the bay, otherwise
            // above it.
            if (bhLRct.IntersectsWith(cRect)) {
                if (cy < Height / 2) {
                    btnHelpL2.Top = cRect.Bottom;
                } else {
                    btnHelpL2.Top = cRect.Top - btnHelpL2.Height;
                }
            }
            #endregion

            #region R2
            //最初は右にセット
            btnHelpR2.Location = new Point(globalRect.Right - btnHelpR2.Width - 5, hlY);
            // Same rule for the right bar: it jumps below or above the cross depending on which
            // half of the bay holds the cross centre.
            Rectangle bhRRct = btnHelpR2.Bounds;
            if (bhRRct.IntersectsWith(cRect)) {
                if (cy < Height / 2) {
                    btnHelpR2.Top = cRect.Bottom;
                } else {
                    btnHelpR2.Top = cRect.Top - btnHelpR2.Height;
                }
            }
            #endregion

            #region T2
            //最初はうえにセット
            btnHelpT2.Location = new Point(hlX, 5 + globalRect.Top);
            Rectangle bhTRct = btnHelpT2.Bounds;
            // The top and bottom bars move sideways instead: right of the cross when its centre
            // lies in the left half, otherwise left of it.
            if (bhTRct.IntersectsWith(cRect)) {
                if (cx < Width / 2) {
                    btnHelpT2.Left = cRect.Right;
                } else {
                    btnHelpT2.Left = cRect.Left - btnHelpT2.Width;
                }
            }
            #endregion

            #region B2
            //最初はしたにセット
            btnHelpB2.Location = new Point(hlX, globalRect.Bottom - btnHelpB2.Height - 5);
            Rectangle bhBRct = btnHelpB2.Bounds;
            if (bhBRct.IntersectsWith(cRect)) {
                if (cx < Width / 2) {
                    btnHelpB2.Left = cRect.Right;
                } else {
                    btnHelpB2.Left = cRect.Left - btnHelpB2.Width;
                }
            }
            #endregion
        }


        /// <summary>
        /// 四隅のボタンのドラグが可能か取得します
        /// </summary>
        internal bool HasUnDockingItem {
            // True while OnControlAdded has counted panes that OnLayout has not yet adopted.
            get {
                return _noItemsCount > 0;
            }
        }
        /// <summary>
        /// Only clears the flag; counting of directly added panes resumes until the next OnLayout
        /// sets it again.
        /// </summary>
        internal void ResetUnDockingItems() {
            _noItemFlag = false;
        }

        /// <summary>
        /// Exposes the cross list only; the edge bars are not included.
        /// </summary>
        internal List<Button> HelperButtons {
            get {
                return _btnItems;
            }
        }

        #endregion



        #region レイアウトエンジン関係
        /*
         レイアウトエンジンの初期化は以下の手順で行う。
         ０．Formでのプロパティ設定で初期化
         １．BaseのInitializeで,SDockBayの主プロパティを初期化
         ２．SDockBay..ctorで初期化
         ３．DockItemsの初期化
         ４．これ以後はレイアウトエンジン内
        */

        /// <summary>
        /// デフォルトのレイアウトエンジン・_lastBoundsの初期化を行います。
        /// DockItemsの初期化時に行われるので原則必要ありません。
        /// </summary>
        private void InitializeDockItems(SDockBay root) {
            _le = new SDockBayLayoutEngine(this);
            // A null source bay installs the defaults: split width 5, insert rate 0.33 and owned
            // floating forms.
            if (root == null) {
                _dockSplitWidth = 5;
                _dockInsertRate = 0.33;
                _useIWin32Window = true;
                return;
            }
            // Otherwise the three settings are copied from the given bay.
            this._dockSplitWidth = root.DockSplitWidth;
            this._dockInsertRate = root.DockInsertMaxRate;
            this._useIWin32Window = root.UseIWin32Window;

        }

        /// <summary>
        /// Disposing the collection also disposes the floating-form collection, clears the hiding
        /// maps and empties the pane list; the fields are then nulled so stale references are not
        /// kept.
        /// </summary>
        private void DisposeDockItems() {

            if (_le != null) {
                _le.Dispose();
            }
            _le = null;
            _mainPane = null;
            if (_items != null) {
                _items.Dispose();
            }
            _items = null;
            this._paneLastInBounds = null;
        }

        /// <summary>
        /// Rescales tiled panes proportionally from the last known body rectangle to the current
        /// one and re-lays edge strips along the body; it holds no other state than the bay, the
        /// reference bounds and a reentrancy flag.
        /// </summary>
        internal class SDockBayLayoutEngine : LayoutEngine {
            SDockBay _bay;
            /// <summary>
            /// The body rectangle the current pane bounds were computed against; HidePaneToCorner,
            /// UnHidePaneFromCorner and LoadFrom reset it whenever they lay panes out themselves.
            /// </summary>
            Rectangle _lastBounds;

            /// <summary>
            /// Guards against reentrant layout, since setting pane bounds during a pass can request
            /// another layout of the bay.
            /// </summary>
            bool _nowLayout;
            public SDockBayLayoutEngine(SDockBay bay) {
                _bay = bay;
                _lastBounds = _bay.ClientRectangle;
            }
            /// <summary>
            /// Drops the bay reference; any layout request after this would fail.
            /// </summary>
            public void Dispose() {
                _bay = null;
            }
            /// <summary>
            /// Stores the reference rectangle without laying anything out.
            /// </summary>
            internal void SetBounds(Rectangle rect) {
                _lastBounds = rect;
            }
            /// <summary>
            /// 内容物のレイアウトを処理します
            /// </summary>
            /// <param name="container"></param>
            /// <param name="layoutEventArgs"></param>
            /// <returns>他のサイズの変更が必要な場合 true。それ以外の場合は false。</returns>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs) {
                // A nested call returns at once; the return value is always false.
                if (_nowLayout) {
                    return false;
                }
                _nowLayout = true;
                // With an empty reference rectangle no ratio can be formed, so the engine only
                // records the body once the bay has a size and rescales on later passes.
                if (_lastBounds.Width > 0 && _lastBounds.Height > 0) {
                    _bay.SuspendLayout();

                    // SuspendLayout around the rescale keeps pane bound changes from triggering
                    // their own layout of the bay.
                    DoLayoutOnResize();

                    _bay.ResumeLayout(false);
                } else {
                    if (_bay.Width > 0 && _bay.Height > 0) {
                        _lastBounds = _bay.GetBodyBounds();
                    }

                }
                _nowLayout = false;
                return false;
            }

            /// <summary>
            /// SDockBayの現在のSDockPaneのレイアウト情報から再レイアウトします
            /// </summary>
            internal void DoLayoutOnResize() {
                Rectangle nowBounds = _lastBounds;
                Rectangle resizedBounds = _bay.GetBodyBounds();
                // A body with zero width or height is skipped and the reference is kept, so panes
                // are rescaled from their last good layout when the bay grows again.
                if (resizedBounds.Width == 0 || resizedBounds.Height == 0) {
                    return;
                }
                // Equal sizes mean there is nothing to rescale, even if the body has moved.
                if (resizedBounds.Width == nowBounds.Width && resizedBounds.Height == nowBounds.Height) {
                    return;
                }
                // The new body's origin serves as origin for both the old and the new coordinates.
                int nowBoundsOriginX = resizedBounds.X;
                int nowBoundsOriginY = resizedBounds.Y;
                // Example with reference 200 by 200 and body 400 by 300: rX is 2 and rY is 1.5, so
                // a pane at 0,100,200,100 becomes 0,150,400,150.
                double rX = (double)resizedBounds.Width / (double)nowBounds.Width;
                double rY = (double)resizedBounds.Height / (double)nowBounds.Height;
                // With a single pane it simply fills the body size, placed at 0,0.
                if (_bay.Panes.Count == 1) {
                    _bay.Panes[0].Bounds = new Rectangle(new Point(0, 0), resizedBounds.Size);
                    _bay.Panes[0].DockRect = _bay.Panes[0].Bounds;
                } else {
                    for (int i = 0; i < _bay.Panes.Count; i++) {
                        SDockPane pane = _bay.Panes[i];
                        if (pane.HideStatus == SDockHideStatus.None) {
                            // Each edge, not each width, is scaled and rounded with the same
                            // formula, so two panes that share an edge still share it afterwards
                            // and no gap or overlap appears.
                            int newX = (int)((pane.Left - nowBoundsOriginX) * rX + .5) + nowBoundsOriginX;
                            int newY = (int)((pane.Top - nowBoundsOriginY) * rY + .5) + nowBoundsOriginY;
                            int newRight = (int)((pane.Right - nowBoundsOriginX) * rX + .5) + nowBoundsOriginX;
                            int newBottom = (int)((pane.Bottom - nowBoundsOriginY) * rY + .5) + nowBoundsOriginY;
                            // DockRect follows so later docking operations start from the rescaled
                            // layout.
                            pane.Bounds = Rectangle.FromLTRB(newX, newY, newRight, newBottom);
                            pane.DockRect = pane.Bounds;
                        } else {
                            // Hidden panes are re-laid as strips instead of being scaled, keeping
                            // their HidingHeight or HidingWidth fixed.
                            pane.SetHideStatus(SDockHideStatus.Hiding);//各ボタンをOnにする
                            switch (pane.HideDirection) {
                                // Top and bottom strips span the new body's width; left and right
                                // strips span the full client height.
                                case SDockDirection.Top:
                                    Rectangle newRectTop = new Rectangle(resizedBounds.X, 0, resizedBounds.Width, pane.HidingHeight);
                                    // Bounds are assigned only when they differ, avoiding a
                                    // redundant relayout of that pane; DockRect is always
                                    // refreshed.
                                    if (!newRectTop.Equals(pane.Bounds)) {
                                        pane.Bounds = newRectTop;
                                    }
                                    pane.DockRect = newRectTop;
                                    break;
                                case SDockDirection.Left:
                                    Rectangle newRectLeft = new Rectangle(0, 0, pane.HidingWidth, _bay.ClientRectangle.Height);
                                    if (!newRectLeft.Equals(pane.Bounds)) {
                                        pane.Bounds = newRectLeft;
                                    }
                                    pane.DockRect = newRectLeft;
                                    break;
                                case SDockDirection.Bottom:
                                    int hHeightPaneBottom = pane.HidingHeight;
                                    Rectangle newRecBottom = new Rectangle(resizedBounds.X, _bay.ClientRectangle.Height - hHeightPaneBottom, resizedBounds.Width, hHeightPaneBottom);
                                    if (!newRecBottom.Equals(pane.Bounds)) {
                                        pane.Bounds = newRecBottom;
                                    }
                                    pane.DockRect = newRecBottom;
                                    break;
                                case SDockDirection.Right:
                                    int hWidthPaneRight = pane.HidingWidth;
                                    Rectangle newRecRight = new Rectangle(_bay.ClientRectangle.Width - hWidthPaneRight, 0, hWidthPaneRight, _bay.ClientRectangle.Height);
                                    if (!newRecRight.Equals(pane.Bounds)) {
                                        pane.Bounds = newRecRight;
                                    }
                                    pane.DockRect = newRecRight;
                                    break;
                            }
                        }
                    }
                }
                // The new body becomes the reference for the next pass.
                _lastBounds = resizedBounds;
            }

            /// <summary>
            /// Maps tiled panes from lastBounds into newBounds, moving the origin as well as
            /// scaling; returns false without changes when lastBounds has zero width or newBounds
            /// zero height.
            /// </summary>
            internal bool DoLayoutDummyResize(Rectangle newBounds, Rectangle lastBounds, bool ishiding) {
                int nowBoundsOriginX = lastBounds.X;
                int nowBoundsOriginY = lastBounds.Y;
                int resizedBoundsOriginX = newBounds.X;
                int resizedBoundsOriginY = newBounds.Y;
                if (lastBounds.Width == 0 || newBounds.Height == 0) {
                    return false;
                }
                _bay.SuspendLayout();
                // Example from hiding a top strip: lastBounds 0,0,400,300 and newBounds
                // 0,24,400,276 give rX 1 and rY 0.92, so a pane at 0,0,400,150 becomes
                // 0,24,400,138.
                double rX = (double)newBounds.Width / (double)lastBounds.Width;
                double rY = (double)newBounds.Height / (double)lastBounds.Height;
                for (int i = 0; i < _bay.Panes.Count; i++) {
                    SDockPane pane = _bay.Panes[i];
                    if (pane.HideStatus == SDockHideStatus.None) {
                        // Offsets are taken from the old origin and added to the new one, so a
                        // pane at the old body's left edge lands on the new body's left edge.
                        int newX = (int)((pane.Left - nowBoundsOriginX) * rX + .5) + resizedBoundsOriginX;
                        int newY = (int)((pane.Top - nowBoundsOriginY) * rY + .5) + resizedBoundsOriginY;
                        int newRight = (int)((pane.Right - nowBoundsOriginX) * rX + .5) + resizedBoundsOriginX;
                        int newBottom = (int)((pane.Bottom - nowBoundsOriginY) * rY + .5) + resizedBoundsOriginY;
                        pane.Bounds = Rectangle.FromLTRB(newX, newY, newRight, newBottom);
                        pane.DockRect = pane.Bounds;
                    } else {
                        // Every hidden pane gets its hide status set to Hiding again while its
                        // strip is recalculated.
                        pane.SetHideStatus(SDockHideStatus.Hiding);//各ボタンをOnにする
                        switch (pane.HideDirection) {
                            case SDockDirection.Top:
                                // ishiding chooses which span a top or bottom strip follows: true
                                // uses the new rectangle, false keeps the old one for callers that
                                // adjust the strips afterwards.
                                if (ishiding) {
                                    Rectangle newRectTop = new Rectangle(newBounds.X, 0, newBounds.Width, pane.HidingHeight);
                                    if (!newRectTop.Equals(pane.Bounds)) {
                                        pane.Bounds = newRectTop;
                                    }
                                    pane.DockRect = newRectTop;
                                } else {
                                    Rectangle newRectTop = new Rectangle(lastBounds.X, 0, lastBounds.Width, pane.HidingHeight);
                                    if (!newRectTop.Equals(pane.Bounds)) {
                                        pane.Bounds = newRectTop;
                                    }
                                    pane.DockRect = newRectTop;
                                }
                                break;
                            // Left and right strips always span the full client height, whatever
                            // ishiding says.
                            case SDockDirection.Left:
                                Rectangle newRectLeft = new Rectangle(0, 0, pane.HidingWidth, _bay.ClientRectangle.Height);
                                if (!newRectLeft.Equals(pane.Bounds)) {
                                    pane.Bounds = newRectLeft;
                                }
                                pane.DockRect = newRectLeft;
                                break;
                            case SDockDirection.Bottom:
                                if (ishiding) {
                                    int hHeightPaneBottom = pane.HidingHeight;
                                    Rectangle newRecBottom = new Rectangle(newBounds.X, _bay.ClientRectangle.Height - hHeightPaneBottom, newBounds.Width, hHeightPaneBottom);
                                    if (!newRecBottom.Equals(pane.Bounds)) {
                                        pane.Bounds = newRecBottom;
                                    }
                                    pane.DockRect = newRecBottom;
                                } else {
                                    int hHeightPaneBottom = pane.HidingHeight;
                                    Rectangle newRecBottom = new Rectangle(lastBounds.X, _bay.ClientRectangle.Height - hHeightPaneBottom, lastBounds.Width, hHeightPaneBottom);
                                    if (!newRecBottom.Equals(pane.Bounds)) {
                                        pane.Bounds = newRecBottom;
                                    }
                                    pane.DockRect = newRecBottom;
                                }
                                break;
                            case SDockDirection.Right:
                                int hWidthPaneRight = pane.HidingWidth;
                                Rectangle newRecRight = new Rectangle(_bay.ClientRectangle.Width - hWidthPaneRight, 0, hWidthPaneRight, _bay.ClientRectangle.Height);
                                if (!newRecRight.Equals(pane.Bounds)) {
                                    pane.Bounds = newRecRight;
                                }
                                pane.DockRect = newRecRight;
                                break;
                        }
                    }
                }
                _bay.ResumeLayout(false);
                return true;
            }
        }



        #endregion

        #region DockPane、DockForm格納コレクション
        /// <summary>
        /// SDockPaneのコレクション
        /// </summary>
        [Serializable]
        public sealed class SDockPaneCollection : System.Collections.Generic.ICollection<SDockPane>, System.IDisposable {
            /// <summary>
            /// Keeps every managed pane, tiled or hidden, in one list; hidden panes are also
            /// recorded in _hiding by side and in _hidingRev by pane, and every method that changes
            /// one map changes the other. The count of tiled panes is therefore _items.Count minus
            /// _hiding.Count, which drives the CanHide rules below.
            /// </summary>
            private SDockBay _owner;
            //すべてのSDockPane管理リスト
            private List<SDockPane> _items;
            //どの方向からもドックすれていないドック
            private SDockPane _topleft;
            //隠してるSDockPane
            private Dictionary<SDockDirection, SDockPane> _hiding;
            /// <summary>
            /// Reverse of _hiding, so a pane's side can be found without scanning; its keys are the
            /// hidden panes.
            /// </summary>
            private Dictionary<SDockPane, SDockDirection> _hidingRev;
            /// <summary>
            /// Floating forms created for panes of this bay; also tracks the activation order used
            /// by hit testing.
            /// </summary>
            private SDockFormCollection _forms;
            //本体領域-コンストラクタでまず無効で初期化、コレクション中で最初にDock・Showをすれば更新
            private bool _bodyBoundsInited;
            /// <summary>
            /// Valid only while _bodyBoundsInited is true; changes to the hiding maps do not clear
            /// it, so callers recompute with GetBodyBounds(true) after adding or removing a strip.
            /// </summary>
            private Rectangle _bodyBounds;

            /// <summary>
            /// Disposes the form collection and empties the maps and the pane list, then drops the
            /// owner; panes themselves are not disposed here.
            /// </summary>
            public void Dispose() {
                _forms.Dispose();
                _hiding.Clear();
                _hidingRev.Clear();
                _topleft = null;
                _items.Clear();
                _owner = null;
            }

            //SDockPaneをオーナーとして初期化
            public SDockPaneCollection(SDockBay owner) {
                // Starts with no root and an uncomputed body rectangle.
                _owner = owner;
                _items = new List<SDockPane>();
                _topleft = null;

                _hiding = new Dictionary<SDockDirection, SDockPane>();
                _hidingRev = new Dictionary<SDockPane, SDockDirection>();
                _forms = new SDockFormCollection(owner);
            }

            /// <summary>
            /// 内部のフォーム以外に表示されている左上のSDockPaneを取得・設定します
            /// </summary>
            public SDockPane TopLeftPane {
                // The internal setter only changes the field; callers also set the dock links to
                // match.
                get { return _topleft; }
                internal set { _topleft = value; }
            }

            /// <summary>
            /// Returns null when the side has no hidden pane.
            /// </summary>
            public SDockPane HidingPaneTop {
                get {
                    if (_hiding.ContainsKey(SDockDirection.Top)) {
                        return _hiding[SDockDirection.Top];
                    }
                    return null;
                }
            }

            public SDockPane HidingPaneLeft {
                get {
                    if (_hiding.ContainsKey(SDockDirection.Left)) {
                        return _hiding[SDockDirection.Left];
                    }
                    return null;
                }
            }

            public SDockPane HidingPaneBottom {
                get {
                    if (_hiding.ContainsKey(SDockDirection.Bottom)) {
                        return _hiding[SDockDirection.Bottom];
                    }
                    return null;
                }
            }

            public SDockPane HidingPaneRight {
                get {
                    if (_hiding.ContainsKey(SDockDirection.Right)) {
                        return _hiding[SDockDirection.Right];
                    }
                    return null;
                }
            }

            /// <summary>
            /// The reverse map itself, not a copy; GetPaneFromScreenPoint iterates its keys to
            /// hit-test hidden panes.
            /// </summary>
            internal Dictionary<SDockPane,SDockDirection> Hiding
            {
                get { return _hidingRev; }
            }

            /// <summary>
            /// Returns null when nothing is hidden on that side.
            /// </summary>
            public SDockPane GetHidineg(SDockDirection dire) {
                if (_hiding.ContainsKey(dire)) {
                    return _hiding[dire];
                }
                return null;
            }

            /// <summary>
            /// Equals the number of occupied sides, at most four.
            /// </summary>
            public int CountOfHiding {
                get { return _hiding.Count; }
            }

            internal bool ContainsHiding(SDockDirection dire) {
                return _hiding.ContainsKey(dire);
            }

            internal bool IsHiding(SDockPane pane) {
                // Unlike ContainsHiding(pane), this also requires the pane to still be in the pane
                // list.
                return _hidingRev.ContainsKey(pane) && _items.Contains(pane);
            }

            internal bool ContainsHiding(SDockPane pane) {
                return _hidingRev.ContainsKey(pane);
            }
            internal SDockDirection GetHidingDirection(SDockPane pane) {
                // Throws KeyNotFoundException for a pane that is not hidden, so callers check
                // IsHiding first.
                return _hidingRev[pane];
            }
            public bool IsPrimaryPane(SDockPane pane) {
                if (pane == null) {
                    return false;
                }
                // True only for the root when it is the sole tiled pane; example with three panes
                // of which two are hidden.
                if (pane.Equals(_topleft) && _items.Count == _hiding.Count + 1) {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Calls BeginUpdate on every pane except the given panes and the hidden panes on the
            /// listed sides; EndUpdateAllItem recomputes the same exclusion, so callers keep those
            /// hidden panes unchanged between the two calls or counts become unbalanced.
            /// </summary>
            internal void BeginUpdateAllItem(SDockDirection[] removeHiding, params SDockPane[] removeItems) {
                // The explicit exclusions are copied so the additions below do not change the
                // caller's array.
                List<SDockPane> removels = new List<SDockPane>(removeItems);
                for (int i = 0; i < removeHiding.Length; i++) {
                    if (_hiding.ContainsKey(removeHiding[i]) && !removels.Contains(_hiding[removeHiding[i]])) {
                        removels.Add(_hiding[removeHiding[i]]);
                    }
                }
                // Panes in the exclusion list are skipped even if they appear in the list more
                // than once.
                for (int i = 0; i < _items.Count; i++) {
                    if (!removels.Contains(_items[i])) {
                        _items[i].BeginUpdate();
                    }
                }
            }
            /// <summary>
            /// Mirrors BeginUpdateAllItem; it must receive the same arguments so exactly the same
            /// panes get EndUpdate.
            /// </summary>
            internal void EndUpdateAllItem(SDockDirection[] removeHiding, params SDockPane[] removeItems) {
                List<SDockPane> removels = new List<SDockPane>(removeItems);
                for (int i = 0; i < removeHiding.Length; i++) {
                    if (_hiding.ContainsKey(removeHiding[i]) && !removels.Contains(_hiding[removeHiding[i]])) {
                        removels.Add(_hiding[removeHiding[i]]);
                    }
                }
                for (int i = 0; i < _items.Count; i++) {
                    if (!removels.Contains(_items[i])) {
                        _items[i].EndUpdate();
                    }
                }
            }

            /// <summary>
            /// Throws when the side already holds a hidden pane.
            /// </summary>
            internal void AddHiding(SDockPane item, SDockDirection dire) {
                if (_hiding.ContainsKey(dire)) {
                    throw new Exception("aleady exist hiding" + Enum.GetName(typeof(SDockDirection), dire));
                }
                // Detaches the pane from the dock tree; the returned neighbours have new DockRect
                // values that are applied as bounds so they fill the freed space.
                List<SDockPane> removels = item.DockRemoveThis();
                if (removels != null) {
                    foreach (SDockPane pn in removels) {
                        pn.Bounds = pn.DockRect;
                    }
                }
                // A hidden pane keeps no dock links, so later tree walks from the root never reach
                // it.
                item.DockRoot = null;
                item.DockPaneBottom = null;
                item.DockPaneRight = null;
                _hiding.Add(dire, item);
                _hidingRev.Add(item, dire);
                // When only the root remains tiled it may no longer be hidden; example with three
                // panes and two hidden, 3 equals 2 plus 1.
                if (_items.Count == _hiding.Count + 1 && _topleft != null) {
                    _topleft.CanHide = false;
                }
            }
            /// <summary>
            /// Variant used by LoadFrom: it registers the pane as hidden without detaching it,
            /// because the dock links are rebuilt from the saved configuration anyway.
            /// </summary>
            internal void AddHiding(SDockPane item, SDockDirection dire, bool dummy) {
                if (_hiding.ContainsKey(dire)) {
                    throw new Exception("aleady exist hiding" + Enum.GetName(typeof(SDockDirection), dire));
                }
                item.DockRoot = null;
                item.DockPaneBottom = null;
                item.DockPaneRight = null;
                _hiding.Add(dire, item);
                _hidingRev.Add(item, dire);
                if (_items.Count == _hiding.Count + 1 && _topleft != null) {
                    _topleft.CanHide = false;
                }
            }
            /// <summary>
            /// Throws KeyNotFoundException for a pane that is not hidden; callers check IsHiding or
            /// ContainsHiding first.
            /// </summary>
            internal void RemoveFromHiding(SDockPane item) {
                SDockDirection dire = _hidingRev[item];

                _hiding.Remove(dire);
                _hidingRev.Remove(item);
                // Once a pane leaves its strip there are again at least two tiled panes, so the
                // root may be hidden again.
                if (_topleft != null && !(_topleft.CanHide)) {
                    _topleft.CanHide = true;
                }
            }

            //四隅に隠れているPaneを除いた本体部分の領域を取得
            internal void ResetBodyBounds() {
                // Only marks the cache stale; the next GetBodyBounds call recomputes it.
                _bodyBoundsInited = false;
            }
            /// <summary>
            /// The argument is ignored; every call clears the cache and recomputes.
            /// </summary>
            internal Rectangle GetBodyBounds(bool doreset) {
                _bodyBoundsInited = false;
                return GetBodyBounds();
            }
            /// <summary>
            /// Computes the body from the owner's Width and Height minus each strip; example for
            /// 400 by 300 with a top strip 24 high and a left strip 30 wide gives 30,24,370,276.
            /// </summary>
            internal Rectangle GetBodyBounds() {
                if (!_bodyBoundsInited) {
                    int bodyX = 0;
                    int bodyY = 0;
                    int bodyWidth = _owner.Width;
                    int bodyHeight = _owner.Height;
                    if (_hiding.ContainsKey(SDockDirection.Top)) {
                        int hh = _hiding[SDockDirection.Top].HidingHeight;
                        bodyY += hh;
                        bodyHeight -= hh;
                    }
                    if (_hiding.ContainsKey(SDockDirection.Left)) {
                        int hw = _hiding[SDockDirection.Left].HidingWidth;
                        bodyX += hw;
                        bodyWidth -= hw;
                    }
                    // Bottom and right strips reduce only the size, because they lie after the
                    // body.
                    if (_hiding.ContainsKey(SDockDirection.Bottom)) {
                        int hh = _hiding[SDockDirection.Bottom].HidingHeight;
                        bodyHeight -= hh;
                    }
                    if (_hiding.ContainsKey(SDockDirection.Right)) {
                        int hw = _hiding[SDockDirection.Right].HidingWidth;
                        bodyWidth -= hw;
                    }
                    _bodyBounds = new Rectangle(bodyX, bodyY, bodyWidth, bodyHeight);
                    _bodyBoundsInited = true;
                }
                return _bodyBounds;
            }
            #region TopLeftItem操作関係
            internal void SetTopLeftItem(SDockPane item, bool dummy) {
                // CanHide is computed before the pane is added, so it is true only when at least
                // one tiled pane already exists; the first root of an empty bay cannot be hidden.
                item.CanHide = _items.Count > _hiding.Count;
                if (!_items.Contains(item)) {
                    _items.Add(item);
                }
                _topleft = item;
                // Checks membership in both the list and Controls, so calling this for a pane
                // already present does not add it twice.
                if (!_owner.Controls.Contains(item)) {
                    _owner.Controls.Add(item);
                }
            }
            /// <summary>
            /// Unlike the overload above, this adds to the list and to Controls without checking
            /// membership.
            /// </summary>
            internal void SetTopLeftItem(SDockPane item) {
                item.CanHide = _items.Count > _hiding.Count;
                _items.Add(item);
                _topleft = item;
                _topleft.DockRect = item.Bounds;
                _owner.Controls.Add(item);
            }
            
            
            internal void Add(SDockPane item, bool dummy) {
                // The flag is taken before the pane is added, so it is true only if another tiled
                // pane exists; it also refreshes the root's CanHide. No dock links are set here.
                bool flag = _items.Count > _hiding.Count;
                if (_topleft != null) {
                    _topleft.CanHide = flag;
                }
                item.CanHide = flag;
                _items.Add(item);
                _owner.Controls.Add(item);
            }

            /// <summary>
            /// The form helpers below forward to the floating-form collection.
            /// </summary>
            internal void Add(SDockForm form) {
                _forms.Add(form);
            }

            internal void Remove(SDockForm form) {
                _forms.Remove(form);
            }

            internal bool ContainsForm(SDockForm form) {
                return _forms.Contains(form);
            }

            internal SDockFormCollection Forms {
                get { return _forms; }
            }

            //指定した領域の線を移動してドック
            public void Add(SDockPane item, SDockPane root, SDockDirection align) {

                // Suspends the owner's layout so the split done by DockInsertPane and the bounds
                // of both panes are applied in a single layout.
                _owner.SuspendLayout();
                bool flag = _items.Count > _hiding.Count;
                if (_topleft != null) {
                    _topleft.CanHide = flag;
                }
                // DockInsertPane leaves the new rectangles for both panes in their DockRect
                // values, which are applied as bounds next.
                root.DockInsertPane(item, align);
                item.SuspendLayout();
                item.Bounds = item.DockRect;
                item.ResumeLayout(false);
                root.SuspendLayout();
                root.Bounds = root.DockRect;
                root.ResumeLayout(false);
                // With the new pane in place at least two tiled panes exist, so both the root and
                // the new pane may be hidden whenever another tiled pane existed before.
                item.CanHide = flag;
                _items.Add(item);
                _owner.Controls.Add(item);
                _owner.ResumeLayout(false);
            }

            //指定した領域の線を移動してドック
            internal void Add(SDockPane item, SDockPane root, SDockDirection align, bool dummy) {

                // Same as the public overload but without Controls.Add, for panes that are already
                // child controls, as in OnLayout.
                _owner.SuspendLayout();
                bool flag = _items.Count > _hiding.Count;
                if (_topleft != null) {
                    _topleft.CanHide = flag;
                }
                root.DockInsertPane(item, align);
                item.SuspendLayout();
                item.Bounds = item.DockRect;
                item.ResumeLayout(false);
                root.SuspendLayout();
                root.Bounds = root.DockRect;
                root.ResumeLayout(false);
                item.CanHide = flag;
                _items.Add(item);
                _owner.ResumeLayout(false);
            }

            //指定したDockPaneにからみて指定した方向へ右クリックドック（UnDock状態でも使用可）
            public void Add(SDockPane item, SDockDirection align) {
                // Docks relative to the current root of the owner bay.
                this.Add(item, _owner.TopLeftPane, align);
            }

            public void Add(SDockPane item) {
                // With no side given, the pane is docked below the current root.
                this.Add(item, _owner.TopLeftPane, SDockDirection.Bottom);
            }
            #endregion

            #region Remove
            /// <summary>
            /// Returns false for a pane that is not in the list; otherwise the pane is removed from
            /// the list and from Controls and true is returned.
            /// </summary>
            public bool Remove(SDockPane item) {
                if (_items.Contains(item)) {
                    if (!_hidingRev.ContainsKey(item)) {
                        _owner.SuspendLayout();
                        // The neighbours that absorb the removed pane's space get their new
                        // DockRect applied as bounds.
                        List<SDockPane> lst = item.DockRemoveThis();
                        if (lst != null) {
                            foreach (SDockPane pn in lst) {
                                pn.Bounds = pn.DockRect;
                            }
                        }
                        _items.Remove(item);
                        _owner.Controls.Remove(item);
                        // No tiled pane left means the root is cleared; exactly one left means
                        // that root may no longer be hidden.
                        if (_items.Count == _hiding.Count) {
                            _topleft = null;
                        } else if (_topleft != null && _items.Count == _hiding.Count + 1) {
                            _topleft.CanHide = false;
                        }
                        _owner.ResumeLayout(false);
                        return true;
                    } else {
                        // A hidden pane first gives its strip back to the body, then is removed.
                        _owner.SuspendLayout();
                        this.DoUnHideAndRemove(item);                    
                        _owner.ResumeLayout(false);                       
                        return true;
                    }
                }
                return false;
            }

            //Closing時のFormからの呼び出しで内部のPanesコレクションの修正が多重に行わることをふせぐ
            internal bool Remove(SDockPane item, bool dummy) {
                // Removes the pane from the list and Controls without touching dock links or
                // hiding maps, for callers that rebuild those themselves; the result is always
                // false.
                if (_items.Contains(item)) {
                    _items.Remove(item);
                    _owner.Controls.Remove(item);
                }
                return false;
            }

            //SDockFormClosingで使用。これでForms及びHidingも消す
            internal void ClearHidingAndForms() {
                // Leaves the pane list intact; LoadFrom calls this before re-registering hidden
                // panes from the configuration.
                _forms.Clear();
                _hiding.Clear();
                _hidingRev.Clear();
                _topleft = null;
            }
            //四隅に隠されているとき用
            internal void DoUnHideAndRemove(SDockPane pane) {
                // Removes a hidden pane and lets the tiled panes grow back into its strip; the
                // pane leaves the maps and the list first, so the rescale loop below no longer
                // touches it.
                Rectangle bodyBounds = this.GetBodyBounds();
                int w = pane.HidingWidth;
                int h = pane.HidingHeight;
                pane.DockRoot = null;
                pane.DockPaneBottom = null;
                pane.DockPaneRight = null;
                // Safe to index because Remove has just confirmed the pane is in the reverse map.
                SDockDirection dire = _hidingRev[pane];
                _hidingRev.Remove(pane);
                _hiding.Remove(dire);
                _items.Remove(pane);
                switch (dire) {
                    case SDockDirection.Top:
                        // Example with body 0,24,400,276 and h 24: allRectTop is 0,0,400,300, so
                        // every tiled pane stretches back over the former strip.
                        Rectangle allRectTop = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, bodyBounds.Height + h);
                        _owner.BeginUpdate();
                        // The owner wrappers forward to the layout engine; the reference bounds
                        // are reset right after to the recomputed body.
                        _owner.DoLayoutDummyResize(allRectTop, bodyBounds, true);
                        pane.SetHideStatus(SDockHideStatus.None);
                        _owner.DoLayoutSetBounds(this.GetBodyBounds(true));
                        this._owner.Controls.Remove(pane);
                        _owner.EndUpdate(true, false);
                        break;
                    case SDockDirection.Left:
                        // Passing false keeps top and bottom strips on the old span; they are
                        // widened by w and shifted left just below.
                        Rectangle allRectLeft = new Rectangle(0, bodyBounds.Y, bodyBounds.Width + w, bodyBounds.Height);
                        _owner.BeginUpdate();
                        _owner.DoLayoutDummyResize(allRectLeft, bodyBounds, false);
                        if (HidingPaneTop != null) {//TopにhidingがあればX,Wを増やす
                            SDockPane pn = HidingPaneTop;
                            pn.Left -= w;
                            pn.Width += w;
                        }
                        if (HidingPaneBottom != null) {//BottomにhidingがあればX,Wを増やす
                            SDockPane pn = HidingPaneBottom;
                            pn.Left -= w;
                            pn.Width += w;
                        }
                        pane.SetHideStatus(SDockHideStatus.None);
                        _owner.DoLayoutSetBounds(this.GetBodyBounds(true));
                        _owner.Controls.Remove(pane);
                        _owner.EndUpdate(true, false);
                        break;
                    case SDockDirection.Bottom:
                        Rectangle allRectBottom = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height + h);
                        _owner.BeginUpdate();
                        _owner.DoLayoutDummyResize(allRectBottom, bodyBounds, true);
                        pane.SetHideStatus(SDockHideStatus.None);
                        _owner.DoLayoutSetBounds(this.GetBodyBounds(true));
                        _owner.Controls.Remove(pane);
                        _owner.EndUpdate(true, false);
                        break;

                    // For a right strip only the width grows, because the top and bottom strips
                    // already start at the body's left edge.
                    case SDockDirection.Right:
                        Rectangle allRectRight = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width + w, bodyBounds.Height);
                        _owner.BeginUpdate();
                        _owner.DoLayoutDummyResize(allRectRight, bodyBounds, false);
                        if (HidingPaneTop != null) {//TopにhidingがあればW増やす
                            SDockPane pn = HidingPaneTop;
                            pn.Width += w;
                        }
                        if (HidingPaneBottom != null) {//BottomにhidingがあればW増やす
                            SDockPane pn = HidingPaneBottom;
                            pn.Width += w;
                        }
                        pane.SetHideStatus(SDockHideStatus.None);
                        _owner.DoLayoutSetBounds(this.GetBodyBounds(true));
                        _owner.Controls.Remove(pane);
                        _owner.EndUpdate(true, false);
                        break;
                }
            }
            #endregion


            #region コーナーに原則接してるPaneを取得
            internal SDockPane GetTopRight() {
                // Returns the first pane, in list order, whose top-right corner matches the body's
                // and which has no right neighbour; null when none matches.
                Rectangle bodyBounds = _owner.GetBodyBounds();
                foreach (SDockPane pn in _items) {
                    if (bodyBounds.Top == pn.Top && bodyBounds.Right == pn.Right && pn.DockPaneRight == null) {
                        return pn;
                    }
                }
                return null;
            }
            internal SDockPane GetBottomLeft() {
                //本体部分のRect取得
                Rectangle bodyBounds = _owner.GetBodyBounds();
                foreach (SDockPane pn in _items) {
                    // Mirror of GetTopRight for the bottom-left corner, requiring no pane linked
                    // below.
                    if (bodyBounds.Bottom == pn.Bottom && bodyBounds.Left == pn.Left && pn.DockPaneBottom == null) {
                        return pn;
                    }
                }
                return null;
            }
            #endregion

            #region 線の移動・ドック
            //指定したPaneを指定方向にドックしようとする際に移動すべきPaneのコレクションを取得
            internal SDockNeighbors GetNeighbor(SDockPane item, SDockDirection align) {
                // Collects the tiled panes on both sides of the item's edge in the given
                // direction; for Top, panes sharing the item's top edge go to internals, including
                // the item itself, and panes whose bottom edge lies on it go to extenals.
                List<SDockPane> internals = new List<SDockPane>();
                List<SDockPane> extenals = new List<SDockPane>();
                // rct starts as the item's bounds and is widened along the edge to cover every
                // pane found.
                Rectangle rct = item.Bounds;
                // Both minima stay int.MaxValue when their group is empty; otherwise they hold the
                // smallest value GetMaxRangeSize reports for a pane in that group.
                int mininner = int.MaxValue;//最小の横の長さ（縦method呼び出し）
                int minouter = int.MaxValue;//最小の横の長さ（縦method呼び出し）
                switch (align) {
                    case SDockDirection.Top:
                        int minleft = rct.Left;
                        int maxright = rct.Right;
                        for (int i = 0; i < _items.Count; i++) {
                            // Hidden panes are ignored because they do not share splitters with
                            // tiled panes.
                            if (_items[i].HideStatus == SDockHideStatus.None) {
                                if (_items[i].Top == rct.Top) {
                                    internals.Add(_items[i]);
                                    mininner = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Vertical), mininner);
                                    if (_items[i].Left < minleft) {
                                        minleft = _items[i].Left;
                                    }
                                    if (_items[i].Right > maxright) {
                                        maxright = _items[i].Right;
                                    }
                                } else if (_items[i].Bottom == rct.Top) {
                                    extenals.Add(_items[i]);
                                    minouter = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Vertical), minouter);
                                    if (_items[i].Left < minleft) {
                                        minleft = _items[i].Left;
                                    }
                                    if (_items[i].Right > maxright) {
                                        maxright = _items[i].Right;
                                    }
                                }
                            }
                        }
                        // The edge rectangle now runs from the leftmost to the rightmost pane that
                        // touches the splitter line.
                        rct.X = minleft;
                        rct.Width = maxright - minleft;
                        break;
                    // Left and Right use horizontal ranges and extend the rectangle vertically
                    // instead.
                    case SDockDirection.Left:
                        int mintop = rct.Top;
                        int maxbottom = rct.Bottom;
                        for (int i = 0; i < _items.Count; i++) {
                            if (_items[i].HideStatus == SDockHideStatus.None) {
                                if (_items[i].Left == rct.Left) {
                                    internals.Add(_items[i]);
                                    mininner = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), mininner);
                                    if (_items[i].Top < mintop) {
                                        mintop = _items[i].Top;
                                    }
                                    if (_items[i].Bottom > maxbottom) {
                                        maxbottom = _items[i].Bottom;
                                    }
                                } else if (_items[i].Right == rct.Left) {
                                    extenals.Add(_items[i]);
                                    minouter = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), minouter);
                                    if (_items[i].Top < mintop) {
                                        mintop = _items[i].Top;
                                    }
                                    if (_items[i].Bottom > maxbottom) {
                                        maxbottom = _items[i].Bottom;
                                    }
                                }
                            }
                        }
                        rct.Y = mintop;
                        rct.Height = maxbottom - mintop;
                        break;

                    case SDockDirection.Bottom:
                        int minleft2 = rct.Left;
                        int maxright2 = rct.Right;
                        for (int i = 0; i < _items.Count; i++) {
                            if (_items[i].HideStatus == SDockHideStatus.None) {
                                if (_items[i].Bottom == rct.Bottom) {
                                    internals.Add(_items[i]);
                                    mininner = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Vertical), mininner);
                                    if (_items[i].Left < minleft2) {
                                        minleft2 = _items[i].Left;
                                    }
                                    if (_items[i].Right > maxright2) {
                                        maxright2 = _items[i].Right;
                                    }
                                } else if (_items[i].Top == rct.Bottom) {
                                    extenals.Add(_items[i]);
                                    minouter = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Vertical), minouter);
                                    if (_items[i].Left < minleft2) {
                                        minleft2 = _items[i].Left;
                                    }
                                    if (_items[i].Right > maxright2) {
                                        maxright2 = _items[i].Right;
                                    }
                                }
                            }
                        }
                        rct.X = minleft2;
                        rct.Width = maxright2 - minleft2; 
                        break;

                    case SDockDirection.Right:
                        int mintop2 = rct.Top;
                        int maxbottom2 = rct.Bottom;
                        for (int i = 0; i < _items.Count; i++) {
                            if (_items[i].HideStatus == SDockHideStatus.None) {
                                if (_items[i].Right == rct.Right) {
                                    internals.Add(_items[i]);
                                    mininner = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), mininner);
                                    if (_items[i].Top < mintop2) {
                                        mintop2 = _items[i].Top;
                                    }
                                    if (_items[i].Bottom > maxbottom2) {
                                        maxbottom2 = _items[i].Bottom;
                                    }
                                } else if (_items[i].Left == rct.Right) {
                                    extenals.Add(_items[i]);
                                    minouter = Math.Min(SDockPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), minouter);
                                    if (_items[i].Top < mintop2) {
                                        mintop2 = _items[i].Top;
                                    }
                                    if (_items[i].Bottom > maxbottom2) {
                                        maxbottom2 = _items[i].Bottom;
                                    }
                                }
                            }
                        }
                        rct.Y = mintop2;
                        rct.Height = maxbottom2 - mintop2;
                        break;
                }
                // The neighbour set carries both groups, the spanned edge rectangle and the two
                // range minima.
                SDockNeighbors lists = new SDockNeighbors(internals.ToArray(), extenals.ToArray(), align);
                lists.Bounds = rct;
                lists.InnerMaxRage = mininner;
                lists.OuterMaxRange = minouter;
                return lists;
            }
            #endregion



            #region index
            public int IndexOf(SDockPane item) {
                // Returns -1 for null or for a pane that is not in the list.
                if (item == null || !_items.Contains(item)) {
                    return -1;
                } else {
                    return _items.IndexOf(item);
                }
            }
            public void RemoveAt(int index) {
                // Out-of-range indices are ignored; valid ones go through the full Remove logic,
                // hidden panes included.
                if (index > -1 && index < _items.Count) {
                    SDockPane pn = _items[index];
                    Remove(pn);
                }

            }

            /// <summary>
            /// キーを指定してコントロールを削除します。
            /// </summary>
            /// <param name="key">削除するコントロールの名前</param>
            public void RemoveByKey(string key) {
                // The key is a control Name looked up among the owner's children, so a pane must
                // be a child of the bay and carry that name.
                if (_owner.Controls.ContainsKey(key)) {
                    SDockPane pane = _owner.Controls[key] as SDockPane;
                    if (pane != null) {
                        Remove(pane);
                    }
                }
            }

            public SDockPane this[int index] {
                get {
                    return _items[index];
                }
                set {
                }
            }
            public SDockPane this[string key] {
                get {
                    // Gives null when no child has that name or the child is not a pane.
                    return _owner.Controls[key] as SDockPane;
                }
            }
            public bool ContainsKey(string key) {
                // True only when the named child exists and is a pane.
                if (_owner.Controls.ContainsKey(key) && _owner.Controls[key] is SDockPane) {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// コントロールの名前からコントロールが表示される配列内のインデックスを返します。
            /// </summary>
            /// <param name="key">見つけるコントロールの名前</param>
            /// <returns>指定したコントロール名が存在する場合はインデックス。そうでない場合 -1。name パラメータに null 値または空の文字列が指定された場合は常に -1。</returns>
            public int IndexOfKey(string key) {
                // Index within the pane list, which can differ from the child's position in
                // Controls.
                if (this.ContainsKey(key)) {
                    SDockPane pane = _owner.Controls[key] as SDockPane;
                    return _items.IndexOf(pane);
                }
                return -1;
            }
            #endregion

            #region ICollection<SDockPane> メンバ

            public void Clear() {
                // Removes every pane from the owner's Controls before clearing the list, the root,
                // both hiding maps and the form collection.
                foreach (SDockPane pane in this._items) {
                    _owner.Controls.Remove(pane);
                }
                _items.Clear();
                _topleft = null;
                _hiding.Clear();
                _hidingRev.Clear();
                _forms.Clear();
            }

            public bool Contains(SDockPane item) {
                return _items.Contains(item);
            }

            public void CopyTo(SDockPane[] array, int arrayIndex) {
                _items.CopyTo(array, arrayIndex);
            }

            public int Count {
                get { return _items.Count; }
            }

            /// <summary>
            /// The collection can be modified through Add, Remove and Clear.
            /// </summary>
            public bool IsReadOnly {
                get { return false; }
            }

            #endregion

            #region IEnumerable<SDockPane> メンバ

            /// <summary>
            /// Enumerates the live list, so adding or removing panes during enumeration is not
            /// allowed.
            /// </summary>
            public IEnumerator<SDockPane> GetEnumerator() {
                return _items.GetEnumerator();
            }

            #endregion

            #region IEnumerable メンバ

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return _items.GetEnumerator();
            }

            #endregion
        }
        
        /// <summary>
        /// フローティングの際に生成されるFormのコレクション。
        /// </summary>
        public sealed class SDockFormCollection : IEnumerable<SDockForm>, System.IDisposable {
            /// <summary>
            /// Floating forms in activation order, the most recently activated last.
            /// </summary>
            private List<SDockForm> _items;
            /// <summary>
            /// The floating forms plus the bay's top-level form; GetPaneFromScreenPoint walks it
            /// from the end, so its order decides which overlapping window wins a hit test.
            /// </summary>
            private List<Form> _itemsAll;
            private SDockBay _bay;
            /// <summary>
            /// True once a top-level form has been registered; OnLayout keeps calling SetOwnerForm
            /// until this is set.
            /// </summary>
            private bool _setOwner;
            /// <summary>
            /// Mirrors the bay's UseIWin32Window and chooses where the top-level form goes in
            /// _itemsAll when it is activated.
            /// </summary>
            private bool _useIWin32Window;

            /// <summary>
            /// Defaults to owned floating forms, matching the default of the bay.
            /// </summary>
            public SDockFormCollection(SDockBay owner) {
                _items = new List<SDockForm>();
                _itemsAll = new List<Form>();
                _useIWin32Window = true;
                _bay = owner;
            }

            /// <summary>
            /// Read by OnLayout to decide whether the top-level form still needs registering.
            /// </summary>
            internal bool SetOwner {
                get { return _setOwner; }
            }

            internal void SetOwnerForm(SDockBay bay) {

                // Removes the previously registered top-level form, the first entry that is not an
                // SDockForm, and detaches its Activated handler before registering the current
                // one.
                for (int i = 0; i < _itemsAll.Count; i++) {
                    if (!(_itemsAll[i] is SDockForm)) {
                        _itemsAll[i].Activated -= new EventHandler(SDockFormCollection_Activated);
                        _itemsAll.RemoveAt(i);
                        break;
                    }
                }


                // Without a top-level form, such as before the bay is parented, nothing is
                // registered and _setOwner stays false.
                if (bay.TopLevelControl is Form) {
                    _setOwner = true;
                    (bay.TopLevelControl as Form).Activated += new EventHandler(SDockFormCollection_Activated);
                    _itemsAll.Add(bay.TopLevelControl as Form);
                } else {
                    _setOwner = false;
                }

            }

            void SDockFormCollection_Activated(object sender, EventArgs e) {
                // Owned floating forms always stay above their owner, so with ownership the
                // activated top-level form moves to the front of the list, which hit testing
                // treats as lowest; without ownership it moves to the end like any activated
                // window.
                Form fm = sender as Form;
                if (_useIWin32Window) {
                    // Index 0 means it is already first, so nothing moves.
                    if (_itemsAll.Count > 0 && _itemsAll.IndexOf(fm) > 0) {
                        _itemsAll.Remove(fm);
                        _itemsAll.Insert(0, fm);
                    }
                } else {
                    _itemsAll.Remove(fm);
                    _itemsAll.Add(fm);
                }
            }

            /// <summary>
            /// The live list, not a copy.
            /// </summary>
            internal List<System.Windows.Forms.Form> ItemsAll {
                get { return _itemsAll; }
            }


            public SDockForm this[int index] {
                get { return _items[index]; }
            }


            [Category("SDBehaviorDock")]
            [Description("SDockFormの表示を常に親SDockBayが存在するFormの前面とするか取得・設定します。")]
            [DefaultValue(true)]
            public bool UseIWin32Window {
                get { return _useIWin32Window; }
                set {
                    // Setting the same value does nothing.
                    if (_useIWin32Window != value) {
                        _useIWin32Window = value;
                        // Floating forms become owned by the bay's top-level form, or null when it
                        // is not a Form.
                        if (value) {
                            foreach (SDockForm fm in _items) {
                                fm.Owner = _bay.TopLevelControl as Form;
                            }
                        } else {
                            // Released forms can now rise above the main form, so if the main form
                            // is active it moves to the end of the hit-test order.
                            foreach (SDockForm fm in _items) {
                                fm.Owner = null;
                            }
                            if (Form.ActiveForm != null && Form.ActiveForm.Equals(_bay.TopLevelControl)) {
                                Form tplFm = _bay.TopLevelControl as Form;
                                if (_itemsAll.Contains(tplFm)) {
                                    _itemsAll.Remove(tplFm);
                                    _itemsAll.Add(tplFm);
                                }
                            }
                        }
                    }
                }


            }
            internal void Add(SDockForm item) {
                // A new form goes to the end of both lists, as the most recently activated.
                _itemsAll.Add(item);
                _items.Add(item);
                // The handler keeps the lists in activation order.
                item.Activated += new EventHandler(item_Activated);
            }

            void item_Activated(object sender, EventArgs e) {
                // Moves the activated form to the end of both lists, so the last entry is the one
                // most recently activated.
                SDockForm fm = sender as SDockForm;
                _items.Remove(fm);
                _itemsAll.Remove(fm);
                _items.Add(fm);
                _itemsAll.Add(fm);
            }

            public void Clear() {
                // Detaching with a new delegate works because delegates compare equal when target
                // and method match.
                foreach (SDockForm item in _items) {
                    item.Activated -= new EventHandler(item_Activated);
                }
                _items.Clear();
                // Detaches the handler from the registered top-level form, the first entry that is
                // not an SDockForm.
                for (int i = 0; i < _itemsAll.Count; i++) {
                    if (!(_itemsAll[i] is SDockForm)) {
                        _itemsAll[i].Activated -= new EventHandler(SDockFormCollection_Activated);
                        break;
                    }
                }
                _itemsAll.Clear();
            }



            public bool Contains(SDockForm item) {
                return _items.Contains(item);
            }

            public int Count {
                get { return _items.Count; }
            }

            public bool IsReadOnly {
                get { return true; }
            }

            internal bool Remove(SDockForm item) {
                // The handler is detached only for forms in the list, but the form is removed from
                // both lists either way.
                if (_items.Contains(item)) {
                    item.Activated -= new EventHandler(item_Activated);
                }
                _itemsAll.Remove(item);
                // Returns whether the form was in the floating list.
                return _items.Remove(item);
            }

            public IEnumerator<SDockForm> GetEnumerator() {
                return _items.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return _items.GetEnumerator();
            }

            /// <summary>
            /// Runs Dispose, which only empties both lists.
            /// </summary>
            ~SDockFormCollection() {
                this.Dispose();
            }

            public void Dispose() {
                _items.Clear();
                _itemsAll.Clear();
            }
        }

        /// <summary>
        /// Values for CanMergeWithoutHelper.
        /// </summary>
        public enum MergeCondition {
            Always = 0,
            OnlyTabPage = 1,
            OnlyPane = 2,
            None = 3,
        }
        #endregion


        /// <summary>
        /// SDockPaneがドッキングする際に、新しいPaneのサイズ比の最大値を取得・設定します
        /// </summary>
        /// <returns>比。デフォルト値は0.33</returns>
        [DefaultValue(0.33)]
        [Category("SDBehaviorOther")]
        [Description("SDockPaneがドッキングする際に、新しいPaneのサイズ比の最大値を取得・設定します")]
        public double DockInsertMaxRate {
            // No range check is applied; DockPaneToCorner and UnHidePaneFromCorner multiply body
            // lengths by this fraction.
            get {
                return _dockInsertRate;
            }
            set {
                _dockInsertRate = value;
            }
        }

        /// <summary>
        /// 分割線の幅を取得・設定します。
        /// </summary>
        [DefaultValue(5)]
        [Category("SDFaceOther")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("分割線の幅を取得・設定します")]
        public int DockSplitWidth {
            get {
                return _dockSplitWidth;
            }
            set {
                // Only a real change triggers work, and only with two or more panes, since a
                // single pane has no splitter.
                if (_dockSplitWidth != value) {
                    _dockSplitWidth = value;
                    // Each tiled pane cycles BeginUpdate and EndUpdate(true) to lay out again with
                    // the new width, all inside the bay's own update so the bay redraws once.
                    if (_items.Count > 1) {
                        this.BeginUpdate();
                        foreach (SDockPane item in _items) {
                            // Panes in edge strips have no splitter and are skipped.
                            if (item.HideStatus != SDockHideStatus.Hiding) {
                                item.BeginUpdate();
                                item.EndUpdate(true);
                            }
                        }
                        this.EndUpdate();
                    }
                }
            }
        }


        /// <summary>
        /// 内部の隠れていないPaneが一枚のときに、そのPaneをフローティングさせることが可能か取得・設定します。
        /// </summary>
        [Category("SDBehaviorOther")]
        [DefaultValue(false)]
        [Description("内部の隠れていないPaneが一枚のときに、そのPaneをフローティングさせることが可能か取得・設定します。")]
        public bool AllowRemoveFiller {
            // Only stores the flag.
            get {
                return _allowRemoveFiller;
            }
            set {
                _allowRemoveFiller = value;
            }
        }




        /// <summary>
        /// SDockBayのHelperボタン上及びタブタイトル・バー以外の領域でTrashPanes,SDockTabPageのドロップ動作を行うか取得・設定します。
        /// </summary>
        [Category("SDBehaviorDock")]
        [DefaultValue(MergeCondition.Always)]
        [Description("SDockBayのヘルパーボタン上・Pane上部のタブタイトルおよびツールバー領域以外で、TrashPanes,SDockTabPageのドロップ動作（マージ）を行うか取得・設定します。\r\nただし、SDockForm内のSDockPaneへのドロップはこの設定を無視します。")]
        public MergeCondition CanMergeWithoutHelper {
            // Only stores the value.
            get { return b_canMergeWithoutHelper; }
            set {
                this.b_canMergeWithoutHelper = value;
            }
        }

        /// <summary>
        /// SDockFormの表示を常に親SDockBayが存在するFormの前面とするか取得・設定します。
        /// </summary>
        [Description("SDockFormの表示を常に親SDockBayが存在するFormの前面とするか取得・設定します。")]
        [DefaultValue(true)]
        [Category("SDBehaviorDock")]
        public bool UseIWin32Window {
            get {
                return _useIWin32Window;
            }
            // Kept in step with the form collection, whose setter re-owns or releases every
            // floating form; _items is null after disposal, hence the guard.
            set {
                _useIWin32Window = value;
                if (_items != null) {
                    _items.Forms.UseIWin32Window = value;
                }
            }
        }


        
        #region レイアウトエンジン関係


        /// <summary>
        /// The engine instance this bay lays out with; replaced by InitializeDockItems and nulled
        /// on disposal.
        /// </summary>
        private SDockBayLayoutEngine _le;
        /// <summary>
        /// Returning the custom engine makes every WinForms layout pass of the bay go through
        /// SDockBayLayoutEngine.Layout.
        /// </summary>
        public override LayoutEngine LayoutEngine {
            get { return _le; }
        }

        //DockBayの最初の大きさを取得
        private Size _firstSize;
        //以前のサイズ取得
        private Size _lastSize;


        #region SDockBayのレイアウトイベント
        /// <summary>
        /// Shared empty arguments for the engine calls made outside a real layout event.
        /// </summary>
        private static LayoutEventArgs EmptyLayout = new LayoutEventArgs(null, "");
        /// <summary>
        /// Adopts panes that were added straight to Controls, registers the top-level form for
        /// floating windows, and rescales the panes when the bay size has changed since the last
        /// pass.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e) {
            #region 初期化がされていない場合はここで初期化
            
            // Runs once per batch of directly added panes; resetting the count first means the
            // adoption is not repeated.
            if (_noItemsCount > 0) {
                _noItemsCount = 0;
                //ドックされていないアイテムを再生成
                Size firstSize = _firstSize;
                Size rctNow = this.Size;
                // Ratios are first size divided by current size; example first 200 by 200 and
                // current 400 by 300 give 0.5 and about 0.667. A zero size on either side gives
                // NaN, which skips the rescale below.
                double xratio = (firstSize.Width > 0 && rctNow.Width > 0) ? (double)(firstSize.Width) / (double)(rctNow.Width) : double.NaN;
                double yratio = (firstSize.Height > 0 && rctNow.Height > 0) ? (double)(firstSize.Height) / (double)(rctNow.Height) : double.NaN;
                // The main pane is put back as root if it left the list, or re-added as a child if
                // it is still listed but not a child.
                if (!this.Controls.Contains(_mainPane)) {
                    if (!_items.Contains(_mainPane)) {
                        _items.SetTopLeftItem(_mainPane);
                    } else {
                        this.Controls.Add(_mainPane);
                    }
                }
                _mainPane.SuspendLayout();
                // Every child pane not yet listed is inserted under the main pane in the direction
                // its own DDWMPane property holds, using the overload that does not add it to
                // Controls again.
                for (int i = 0; i < this.Controls.Count; i++) {
                    if (this.Controls[i] is SDockPane) {
                        SDockPane pn = (SDockPane)this.Controls[i];
                        pn.SuspendLayout();
                        if (!_items.Contains(pn)) {
                            _items.Add(pn,_mainPane,pn.DDWMPane, true);
                        }
                        pn.ResumeLayout(false);
                    }
                }

                //位置とサイズを合わせる
                if (!(double.IsNaN(xratio) || double.IsNaN(yratio))) {
                    // Each pane with a non-empty DockRectForDesign is scaled edge by edge; example
                    // with ratios 0.5 and about 0.667, a rectangle 0,0,200,100 becomes 0,0,100,67.
                    foreach (SDockPane pn in _items) {
                        Rectangle fmRct = pn.DockRectForDesign;
                        if (!fmRct.IsEmpty && fmRct.Width > 0 && fmRct.Height > 0) {
                            pn.SuspendLayout();
                            int left = (int)(xratio * fmRct.Left + .5);
                            int top = (int)(yratio * fmRct.Top + .5);
                            int right = (int)(xratio * fmRct.Right + .5);
                            int bottom = (int)(yratio * fmRct.Bottom + .5);
                            pn.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
                            pn.DockRect = pn.Bounds;
                            pn.ResumeLayout(false);
                        }
                    }
                }
                _mainPane.ResumeLayout(false);
                
            }
            #endregion
            // From here on OnControlAdded stops counting directly added panes.
            _noItemFlag = true;
            {
                Size fisz = this.Size;
                 
                // Retries the top-level form registration on each pass until the bay has a Form
                // ancestor.
                if (!_items.Forms.SetOwner) {
                    _items.Forms.SetOwnerForm(this);
                }
                // A zero-size bay is skipped, and an unchanged size skips the rescale.
                if (fisz.Width != 0 && fisz.Height != 0) {
                    // The body cache is cleared before the layout, so strips and tiled panes are
                    // measured against the new size.
                    if (!_lastSize.Equals(fisz)) {
                        _items.ResetBodyBounds();
                        // DoUpdate goes through BeginUpdate, which reads Handle; without a
                        // top-level control the engine is called directly instead.
                        if (TopLevelControl != null) {
                            this.DoUpdate();
                        } else {
                            _le.Layout(this, EmptyLayout);
                        }
                        _lastSize = this.Size;
                    }
                }
                // In the designer, panes that already carry a design rectangle store the current
                // dock rectangle as their new design rectangle.
                if (DesignMode) {
                    foreach (SDockPane pn in _items) {
                        if (!pn.DockRectForDesign.IsEmpty) {
                            pn.DockRectForDesign = pn.DockRect;
                        }
                    }
                }
                // The base call runs after the custom work on every pass.
                base.OnLayout(e);
            }
        }




        /// <summary>
        /// Lets the pane collection rescale panes without access to the private engine field.
        /// </summary>
        internal void DoLayoutDummyResize(Rectangle fullRect, Rectangle bbounds, bool ishide) {
            _le.DoLayoutDummyResize(fullRect, bbounds, ishide);
        }

        /// <summary>
        /// Lets the pane collection reset the engine's reference body.
        /// </summary>
        internal void DoLayoutSetBounds(Rectangle bounds) {
            _le.SetBounds(bounds);
        }

        /// <summary>
        /// A new parent can mean a new top-level form, so floating-form ownership is registered
        /// again.
        /// </summary>
        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);
            _items.Forms.SetOwnerForm(this);
        }


        /// <summary>
        /// Gives the pane the whole client rectangle only when it is the single pane in the
        /// collection.
        /// </summary>
        private void SetFirstBounds(SDockPane item) {
            if (item != null && _items.Count == 1 && _items[0].Equals(item)) {
                item.Bounds = ClientRectangle;
            }
        }
        #endregion


        #endregion

        #region イメージを生成して描画
        /// <summary>
        /// Picture box laid over the bay to show a rendered image of the dock tree; created on
        /// first use.
        /// </summary>
        private PictureBox dbgPanel;
        /// <summary>
        /// Does nothing without a root pane; otherwise renders the whole dock tree into a bitmap of
        /// the bay's size, outlines the body, and shows the image above every other child.
        /// </summary>
        internal void DoPaintDbg() {
            if (TopLeftPane != null) {
                if (dbgPanel == null) {
                    InitializeDbgItems();
                }
                // The picture box covers the full client area, hiding the live panes beneath it.
                dbgPanel.Bounds = ClientRectangle;
                Bitmap bmp = new Bitmap(Width, Height);
                using (Graphics gra = Graphics.FromImage(bmp)) {
                    gra.Clear(BackColor);
                    // Drawing starts at the root, which receives the brush and the four pens
                    // created by InitializeDbgItems.
                    TopLeftPane.DoPaintOn(0, gra, txtBrush, bdPen, bdPen2, rPen, bPen);
                    //本体領域
                    Rectangle globalRect = GetBodyBounds();
                    using (Pen p = new Pen(Color.Purple)) {
                        gra.DrawRectangle(p, globalRect);
                    }
                }
                // Each call assigns a newly created bitmap to the picture box.
                dbgPanel.Image = bmp;
                dbgPanel.BringToFront();
                dbgPanel.Visible = true;
            }
        }
        /// <summary>
        /// Re-shows the last rendered image without drawing again; nothing happens before
        /// DoPaintDbg has created the picture box.
        /// </summary>
        internal void DoShowDbg() {
            if (TopLeftPane != null) {
                if (dbgPanel != null) {
                    dbgPanel.BringToFront();
                    dbgPanel.Visible = true;
                }
            }
        }
        /// <summary>
        /// Hiding leaves the image in place for DoShowDbg.
        /// </summary>
        internal void HideDbgPanel() {
            if (dbgPanel != null) {
                dbgPanel.Visible = false;
            }
        }
        /// <summary>
        /// Drawing objects created together with the picture box and released by DisposeDbgItems.
        /// </summary>
        private Brush txtBrush;
        private Pen bdPen;
        private Pen bdPen2;
        private Pen rPen;
        private Pen bPen;
        /// <summary>
        /// The two border pens use Inset alignment so outlines are drawn inside the pane
        /// rectangles; the red and blue pens are 2 pixels wide with triangular end caps.
        /// </summary>
        private void InitializeDbgItems() {
            dbgPanel = new PictureBox();
            txtBrush = new SolidBrush(ForeColor);
            bdPen = new Pen(ForeColor);
            bdPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
            bdPen2 = new Pen(Color.DodgerBlue);
            bdPen2.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
            rPen = new Pen(Color.Red);
            rPen.EndCap = System.Drawing.Drawing2D.LineCap.Triangle;
            rPen.Width = 2;
            bPen = new Pen(Color.Blue);
            bPen.EndCap = System.Drawing.Drawing2D.LineCap.Triangle;
            bPen.Width = 2;
            this.Controls.Add(dbgPanel);
        }

        private void DisposeDbgItems(bool dispose) {
            // Only a false argument removes and disposes the picture box; the brush and pens are
            // released in both cases.
            if (!dispose) {
                if (dbgPanel != null) {
                    if (this.Controls != null) {
                        this.Controls.Remove(dbgPanel);
                    }
                }
                DisposeDisposable(dbgPanel);
                dbgPanel = null;
            }
            DisposeDisposable(txtBrush);
            txtBrush = null;
            DisposeDisposable(bdPen);
            bdPen = null;
            DisposeDisposable(bdPen2);
            bdPen2 = null;
            DisposeDisposable(rPen);
            rPen = null;
            DisposeDisposable(bPen);
            bPen = null;
        }

        /// <summary>
        /// Null-safe dispose helper.
        /// </summary>
        private void DisposeDisposable(IDisposable item) {
            if (item != null) {
                item.Dispose();
            }
            item = null;
        }
        #endregion

        #region BeginUpdateメソッド
        /// <summary>
        /// A full update cycle: on the outermost level it runs the engine, turns redraw back on and
        /// invalidates the bay and its children.
        /// </summary>
        private void DoUpdate() {
            BeginUpdate();
            EndUpdate();
        }
        /// <summary>
        /// Always runs the engine; invalidation is optional.
        /// </summary>
        internal void DoUpdate(bool raiseInvalidate) {
            BeginUpdate();
            EndUpdate(raiseInvalidate, true);
        }


        /// <summary>
        /// 子ペインの追加などによるレイアウトを無効化。
        /// 子ペインはSuspendLayout後変更してResumeLayout（Endupdate）すると有効化されるので
        /// <see cref="BeginUpdate"/>を行う場合は<see cref="SDockPane"/>もあわせて行う。
        /// </summary>
        public override void BeginUpdate() {
            // Post-increment compares the old count, so only the outermost call sends message 11
            // with wParam 0; SuspendLayout runs on every call and is matched by the ResumeLayout
            // in each EndUpdate.
            if (this._updateCount++ == 0) {
                SendMessageA(Handle, 11, 0, 0);
            }
            this.SuspendLayout();
        }

        /// <summary>
        /// 子ペインの追加などによるレイアウトを有効化。
        /// レイアウトイベントが走査されフォームが再レイアウトされる
        /// </summary>
        public override void EndUpdate() {
            // Defaults to invalidating and running a layout pass.
            EndUpdate(true, true);
        }
        /// <summary>
        /// Throws when called more often than BeginUpdate; example Begin, Begin, End only resumes
        /// layout, and the second End runs the engine, sends message 11 with wParam 1 and
        /// invalidates.
        /// </summary>
        internal void EndUpdate(bool doInvalidate, bool doLayout) {
            if (this._updateCount == 0) {
                throw new InvalidOperationException("BeginUpdate,EndUpdateは同じ回数だけ呼び出す必要があります。");
            }
            if (--this._updateCount == 0) {
                // The engine runs before ResumeLayout(false), which starts no layout of its own,
                // so this engine call is the only layout pass.
                if (doLayout) {
                    this._le.Layout(this, EmptyLayout);
                }
                this.ResumeLayout(false);
                // Sent only when the count reaches zero, pairing with the message in BeginUpdate.
                SendMessageA(Handle, 11, 1, 0);
                if (doInvalidate) {
                    this.Invalidate(true);
                }
            } else {
                // Inner levels only balance their SuspendLayout.
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Same pairing rules, but invalidates only the given rectangle, including children.
        /// </summary>
        internal void EndUpdate(bool doLayout, Rectangle invalidateRect) {
            if (this._updateCount == 0) {
                throw new InvalidOperationException("BeginUpdate,EndUpdateは同じ回数だけ呼び出す必要があります。");
            }
            if (--this._updateCount == 0) {
                if (doLayout) {
                    this._le.Layout(this, EmptyLayout);
                }
                this.ResumeLayout(false);
                SendMessageA(Handle, 11, 1, 0);
                this.Invalidate(invalidateRect, true);
            } else {
                this.ResumeLayout(false);
            }
        }

        #region アップデートと再描写のためのAPI関連
        /// <summary>
        /// 更新のDepth、再描写ロックのために使用
        /// </summary>
        [Browsable(false)]
        public override int UpdateDepth {
            // Exposes the BeginUpdate nesting depth.
            get {
                return _updateCount;
            }
        }
        /// <summary>
        /// Raw user32 SendMessageA import used only by BeginUpdate and EndUpdate.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint SendMessageA(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);

        #endregion
        #endregion

        #region オーバーライド
        #region 互換規定値
        [Category("SDFaceOther")]
        [Description("バー及び自動表示字の文字色を取得・設定します。\nこの場合、ForeColorは通常タブタイトル文字色のみに使用されます。")]
        public override Color ForeColor2 {
            get { return b_ForeColor2; }
            set {
                // Pushes the value when it differs from the stored value or from the base
                // ForeColor; example with ForeColor2 Red and ForeColor Black, setting Red again
                // still pushes it to every pane.
                if (!b_ForeColor2.Equals(value) || !base.ForeColor.Equals(value)) {
                    b_ForeColor2 = value;
                    foreach (SDockPane pn in _items) {
                        pn.ForeColor2 = value;
                    }
                    foreach (SDockForm fm in _items.Forms) {
                        fm.Pane.ForeColor2 = value;
                    }
                }
            }
        }
        [Category("SDFaceOther")]
        public override Font Font {
            get {
                return base.Font;
            }
            // The font goes to the base control first, then to every managed pane and floating
            // pane.
            set {
                base.Font = value;
                foreach (SDockPane pn in _items) {
                    pn.Font = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.Font = value;
                }
            }
        }

        [Category("SDBehaviorDock")]
        [DefaultValue(true)]
        public override bool AllowDrop {
            get {
                return base.AllowDrop;
            }
            // Applies to both button lists as well as the panes, so disabling drop on the bay also
            // stops the helper buttons from accepting drags.
            set {
                base.AllowDrop = value;
                foreach (Button btn in _btnItems) {
                    btn.AllowDrop = value;
                }
                foreach (Button btn in _btnItems2) {
                    btn.AllowDrop = value;
                }
                foreach (SDockPane pn in _items) {
                    pn.AllowDrop = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.AllowDrop = value;
                }
            }
        }

        [Category("SDFaceOther")]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Editor(typeof(UIEditorColor), typeof(UITypeEditor))]
        public override Color BackColor {
            get {
                return base.BackColor;
            }
            set {
                // Helper buttons take the new background, which DockRequestHideHelper and the
                // leave handler also restore to; _activeColorDum is not recomputed here and keeps
                // the BackColor in effect when TabActiveColor was last set.
                base.BackColor = value;
                foreach (Button btn in _btnItems) {
                    btn.BackColor = value;
                }
                foreach (Button btn in _btnItems2) {
                    btn.BackColor = value;
                }
                foreach (SDockPane pn in _items) {
                    pn.BackColor = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.BackColor = value;
                }
                // The bar background follows the bay background.
                BarColor = value;
            }
        }
        [Category("SDFaceOther")]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Editor(typeof(UIEditorColor), typeof(UITypeEditor))]
        public override Color ForeColor {
            get {
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
                foreach (SDockPane pn in _items) {
                    pn.ForeColor = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.ForeColor = value;
                }
            }
        }




        #endregion
        #region ドッキング操作の可否

        [Description("ドラッグアンドドロップ操作時に、対象オブジェクトをフォームのようなスタイルで表示するか取得・設定します")]
        [Category("SDBehaviorDock")]
        [DefaultValue(true)]
        public override bool UseDockHelpWindow {
            get {
                return b_UseVisualDragStyle;
            }
            // Stored in b_UseVisualDragStyle and copied to every pane.
            set {
                b_UseVisualDragStyle = value;
                foreach (SDockPane pn in _items) {
                    pn.UseDockHelpWindow = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.UseDockHelpWindow = value;
                }
            }
        }

        [Category("SDFaceDock")]
        [Description("UseVisualDragStyleがtrueの場合のヘルプウィンドウの透明度を取得・設定します。")]
        [DefaultValue(.2d)]
        public override double OpacityDockHelpWindow {
            get {
                return b_OpacityDockHelpWindow;
            }
            set {
                // Clamped to the range 0 to 1; example -0.5 becomes 0 and 1.7 becomes 1.
                double setV = value < 0 ? 0 : value > 1 ? 1 : value;
                b_OpacityDockHelpWindow = setV;
                foreach (SDockPane pn in _items) {
                    pn.OpacityDockHelpWindow = setV;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.OpacityDockHelpWindow = setV;
                }
            }
        }

        #endregion

        #region ボタン設定
        /// <summary>
        /// コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。
        /// </summary>
        [Category("SDBehaviorButton")]
        [DefaultValue(true)]
        [Description("コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。")]
        public override bool UseCloseButton {
            get {
                return this.b_UseCloseButton;
            }
            // Stored here and copied to every tiled and floating pane.
            set {
                this.b_UseCloseButton = value;
                foreach (SDockPane pn in _items) {
                    pn.UseCloseButton = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.UseCloseButton = value;
                }
            }
        }


        [Category("SDFaceButton")]
        [Description("ボタンの色その１を取得・設定します。")]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public override Color ButtonColor1 {
            get {
                return b_ButtonColor1;
            }
            set {
                // The helper buttons are cast to ILinearGradientButton, so their gradient face
                // follows the pane buttons.
                b_ButtonColor1 = value;
                foreach (Button btn in _btnItems) {
                    (btn as ILinearGradientButton).ColorFace1 = value;
                }
                foreach (Button btn in _btnItems2) {
                    (btn as ILinearGradientButton).ColorFace1 = value;
                }
                foreach (SDockPane pn in _items) {
                    pn.ButtonColor1 = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.ButtonColor1 = value;
                }
            }
        }
        /// <summary>
        /// Second gradient colour, applied like ButtonColor1.
        /// </summary>
        [Description("ボタンの色その２を取得・設定します。")]
        [Category("SDFaceButton")]
        [DefaultValue(typeof(Color), "DarkSlateBlue")]
        public override Color ButtonColor2 {
            get {
                return b_ButtonColor2;
            }
            set {
                b_ButtonColor2 = value;
                foreach (Button btn in _btnItems) {
                    (btn as ILinearGradientButton).ColorFace2 = value;
                }
                foreach (Button btn in _btnItems2) {
                    (btn as ILinearGradientButton).ColorFace2 = value;
                }
                foreach (SDockPane pn in _items) {
                    pn.ButtonColor2 = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.ButtonColor2 = value;
                }
            }
        }


        [Category("SDFaceButton")]
        [Description("ボタンの影色を取得・設定します。")]
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        public override Color ButtonColorShadow {
            get {
                return b_ButtonColorShadow;
            }
            set {
                b_ButtonColorShadow = value;
                foreach (Button btn in _btnItems) {
                    (btn as ILinearGradientButton).ColorShadow = value;
                    // The shadow colour is also used as the flat border colour of every helper
                    // button.
                    btn.FlatAppearance.BorderColor = value;
                }
                foreach (Button btn in _btnItems2) {
                    (btn as ILinearGradientButton).ColorShadow = value;
                    btn.FlatAppearance.BorderColor = value;
                }
                foreach (SDockPane pn in _items) {
                    pn.ButtonColorShadow = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.ButtonColorShadow = value;
                }
            }
        }
        [Description("ボタンに影を使用するかどうかを取得・設定します。")]
        [Category("SDFaceButton")]
        [DefaultValue(true)]
        public override bool ButtonShowShadow {
            get {
                return b_ButtonShowShadow;
            }
            set {
                b_ButtonShowShadow = value;
                // Shadow depth is 0.5 by 0.5 when enabled and 0 by 0 when disabled.
                SizeF newVal = new SizeF(0, 0);
                if (value) {
                    newVal.Width = .5f;
                    newVal.Height = .5f;
                }
                foreach (Button btn in _btnItems) {
                    (btn as ILinearGradientButton).ShadowDepth = newVal;
                }
                foreach (Button btn in _btnItems2) {
                    (btn as ILinearGradientButton).ShadowDepth = newVal;
                }
                foreach (SDockPane pn in _items) {
                    pn.ButtonShowShadow = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.ButtonShowShadow = value;
                }
            }
        }

        /// <summary>
        /// Gradient direction for the helper buttons and every pane's buttons.
        /// </summary>
        [Category("SDFaceButton")]
        [Description("ボタンのグラデーションのモードを取得・設定します。")]
        [DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "ForwardDiagonal")]
        public override System.Drawing.Drawing2D.LinearGradientMode ButtonGradientMode {
            get {
                return b_ButtonGradientMode;
            }
            set {
                b_ButtonGradientMode = value;
                foreach (Button btn in _btnItems) {
                    (btn as ILinearGradientButton).GradientMode = value;
                }
                foreach (Button btn in _btnItems2) {
                    (btn as ILinearGradientButton).GradientMode = value;
                }
                foreach (SDockPane pn in _items) {
                    pn.ButtonGradientMode = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.ButtonGradientMode = value;
                }
            }
        }
        #endregion

        #region タブタイトル設定
        /// <summary>
        /// タブタイトルの内部余白を取得・設定します。
        /// </summary>
        [Description("タブタイトルの内部余白を取得・設定します。")]
        [DefaultValue(typeof(Padding), "5,2,5,2")]
        [Category("SDFaceTab")]
        public override Padding TabPadding {
            // Copied to every tiled and floating pane.
            get {
                return b_TabPadding;
            }
            set {
                this.b_TabPadding = value;
                foreach (SDockPane pn in _items) {
                    pn.TabPadding = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TabPadding = value;
                }
            }
        }

        /// <summary>
        /// タブタイトルに使用する最大幅をピクセル単位で取得・設定します。
        /// </summary>
        [Description("タブタイトルに使用する最大幅をピクセル単位で取得・設定します。")]
        [DefaultValue(0)]
        [Category("SDFaceTab")]
        public override int TabTitleMaxWidth {
            get {
                return b_TabTitleMaxWidth;
            }
            set {
                int newer;
                // Values below 1 become 0, values 1 to 9 become 10, and 10 or more are kept;
                // example -3 gives 0, 4 gives 10, 120 gives 120.
                if (value < 1) {
                    newer = 0;
                } else if (value < 10) {
                    newer = 10;
                } else {
                    newer= value;
                }
                b_TabTitleMaxWidth = newer;
                foreach (SDockPane pn in _items) {
                    pn.TabTitleMaxWidth = newer;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TabTitleMaxWidth = newer;
                }
            }
        }

        /// <summary>
        /// タブタイトルの配置を取得・設定します。
        /// </summary>
        [Description("タブタイトルの配置を取得・設定します。")]
        [Category("SDFaceTab")]
        [DefaultValue(typeof(SDockDirection), "Top")]
        public override SDockDirection TabAlignment {
            // Copied to every tiled and floating pane.
            get {
                return b_TabAlignment;
            }
            set {
                b_TabAlignment = value;
                foreach (SDockPane pn in _items) {
                    pn.TabAlignment = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TabAlignment = value;
                }
            }
        }

        /// <summary>
        /// 境界線の前景色を取得・設定します。
        /// </summary>
        [DefaultValue(typeof(Color), "ControlDark")]
        [Category("SDFaceTab")]
        [Description("境界線の基本色を取得・設定します。")]
        public override Color TabLineColor {
            // Copied to every tiled and floating pane.
            get { return b_TabLineColor; }
            set {
                this.b_TabLineColor = value;
                foreach (SDockPane pn in _items) {
                    pn.TabLineColor = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TabLineColor = value;
                }
            }
        }
        /// <summary>
        /// 選択されているタブの境界色を取得・設定します
        /// </summary>
        [DefaultValue(typeof(Color), "HotTrack")]
        [Description("選択されているタブの境界色を取得・設定します。")]
        [Category("SDFaceTab")]
        public override Color TabActiveColor {
            get { return b_TabActiveColor; }
            set {
                this.b_TabActiveColor = value;
                // Blends the active colour with the current BackColor at factor 0.5 to get the
                // helper highlight colour.
                _activeColorDum = SDockDummyForm.MargeColor(value, this.BackColor, .5);
                foreach (SDockPane pn in _items) {
                    pn.TabActiveColor = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TabActiveColor = value;
                }
            }
        }




        #endregion
        #region ペインの設定


        /// <summary>
        /// タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。
        /// </summary>
        [Description("タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。")]
        [Category("SDBehaviorTab")]
        [DefaultValue(true)]
        public override bool UseSinglePanelStyle {
            get {
                return this.b_UseSinglePanelStyle;
            }
            set {
                // While the bay is hidden the value is applied without an update pair; when
                // visible it is applied only on change and inside BeginUpdate and EndUpdate, so
                // all panes restyle with one redraw.
                if (!this.Visible) {
                    b_UseSinglePanelStyle = value;
                    foreach (SDockPane pn in _items) {
                        pn.UseSinglePanelStyle = value;
                    }
                    foreach (SDockForm fm in _items.Forms) {
                        fm.Pane.UseSinglePanelStyle = value;
                    }
                } else if (b_UseSinglePanelStyle != value) {
                    BeginUpdate();
                    b_UseSinglePanelStyle = value;
                    foreach (SDockPane pn in _items) {
                        pn.UseSinglePanelStyle = value;
                    }
                    foreach (SDockForm fm in _items.Forms) {
                        fm.Pane.UseSinglePanelStyle = value;
                    }
                    EndUpdate();
                }
            }
        }
        /// <summary>
        /// タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定する
        /// </summary>
        [Description("タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定します。")]
        [DefaultValue(true)]
        [Category("SDBehaviorOther")]
        public override bool UseToolTip {
            // Copied to every tiled and floating pane.
            get {
                return b_UseToolTip;
            }
            set {
                this.b_UseToolTip = value;
                foreach (SDockPane pn in _items) {
                    pn.UseToolTip = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.UseToolTip = value;
                }
            }
        }

        #endregion
        #region バー
        /// <summary>
        /// コントロールの上部のタブタイトルを囲む領域にツールストリップを表示するか取得・設定します
        /// </summary>
        [Category("SDBehaviorBar")]
        [DefaultValue(true)]
        [Description("コントロール上部に、ツールバーを表示するか取得・設定します。")]
        public override bool UseBar {
            // Copied to every tiled and floating pane.
            get {
                return this.b_UseBar;
            }
            set {
                b_UseBar = value;
                foreach (SDockPane pn in _items) {
                    pn.UseBar = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.UseBar = value;
                }
            }
        }

        [Category("SDFaceBar")]
        [Description("コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。")]
        public override Color BarColor {
            get {
                return b_BarColor;
            }
            set {
                // Only a changed value is pushed to the panes; an equal value is simply stored
                // again.
                if (!b_BarColor.Equals(value)) {
                    this.b_BarColor = value;
                    foreach (SDockPane pn in _items) {
                        pn.BarColor = value;
                    }
                    foreach (SDockForm fm in _items.Forms) {
                        fm.Pane.BarColor = value;
                    }
                } else {
                    this.b_BarColor = value;
                }
            }
        }

        /// <summary>
        /// Stored in the base field and copied to every pane.
        /// </summary>
        [Category("SDFaceBar")]
        [Description("コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。\nこのグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。")]
        public override bool UseGradientBar {
            get {
                return base.b_useGradientBar;
            }
            set {
                b_useGradientBar = value;
                foreach (SDockPane pn in _items) {
                    pn.UseGradientBar = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.UseGradientBar = value;
                }
            }
        }


        /// <summary>
        /// Maps a ProfessionalColorTable onto the bay inside one update pair: gradient bar on,
        /// button colours from the toolstrip gradient, shadow from SeparatorDark, tab border from
        /// ToolStripBorder and active tab from CheckBackground, which also recomputes the helper
        /// highlight.
        /// </summary>
        public static void SetToolStripAppearance(SDockBay bay, ProfessionalColorTable table) {
            bay.BeginUpdate();
            bay.UseGradientBar = true;
            bay.ButtonColor1 = table.ToolStripGradientBegin;
            bay.ButtonColor2 = table.ToolStripGradientEnd;
            bay.ButtonColorShadow = table.SeparatorDark;

            bay.TabLineColor = table.ToolStripBorder;
            bay.TabActiveColor = table.CheckBackground;
            bay.EndUpdate();
        }
        #endregion
        #region AutoShow
        /// <summary>
        /// 四隅に隠している状態でマウスをタブの上に静止したときに自動で表示するか取得・設定します
        /// </summary>
        [Category("SDBehaviorAutoShow")]
        [Description("四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。")]
        [DefaultValue(false)]
        public override bool AlwaysHoverAutoShow {
            // Copied to every tiled and floating pane.
            get {
                return this.b_UseAutoShowOnMouseHover;
            }
            set {
                b_UseAutoShowOnMouseHover = value;
                foreach (SDockPane pn in _items) {
                    pn.AlwaysHoverAutoShow = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.AlwaysHoverAutoShow = value;
                }
            }
        }
        /// <summary>
        /// 自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。
        /// </summary>
        [Category("SDBehaviorAutoShow")]
        [DefaultValue(500)]
        [Description("自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。")]
        public override int AutoShowInterval {
            // No range check; the value is copied as is to every pane.
            get {
                return this.b_AutoShowInterval;
            }
            set {
                this.b_AutoShowInterval = value;
                foreach (SDockPane pn in _items) {
                    pn.AutoShowInterval = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.AutoShowInterval = value;
                }
            }
        }
        /// <summary>
        /// メニュー「フローティング」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("フローティング(&F)")]
        [Description("メニュー「フローティング」に表示するテキストを取得・設定します。")]
        public override string TextOnFloating {
            // The menu text properties follow one pattern: store, then copy to every tiled pane
            // and every floating form's pane.
            get {
                return this.b_TextOnFloating;
            }
            set {
                b_TextOnFloating = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnFloating = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnFloating = value;
                }
            }
        }

        /// <summary>
        /// メニュー「固定ペイン」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("固定ペイン(&N)")]
        [Description("メニュー「固定ペイン」に表示するテキストを取得・設定します。")]
        public override string TextOnFixedPane {
            // Backed by b_TextOnNoFloating.
            get {
                return this.b_TextOnNoFloating;
            }
            set {
                this.b_TextOnNoFloating = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnFixedPane = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnFixedPane = value;
                }
            }
        }

        /// <summary>
        /// メニュー「ドッキング可能」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("ドッキング可能(&D)")]
        [Description("メニュー「ドッキング可能」に表示するテキストを取得・設定します。")]
        public override string TextOnDocking {
            // Copied to every tiled and floating pane.
            get {
                return this.b_TextOnDocking;
            }
            set {
                this.b_TextOnDocking = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnDocking = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnDocking = value;
                }
            }
        }

        /// <summary>
        /// メニュー「自動的に隠す」に表示するテキストを取得・設定します。
        /// </summary>

        [Category("SDFaceMenu")]
        [DefaultValue("自動的に隠す(&A)")]
        [Description("メニュー「自動的に隠す」に表示するテキストを取得・設定します。")]
        public override string TextOnAutoShow {
            // Copied to every tiled and floating pane.
            get {
                return this.b_TextOnAutoShow;
            }
            set {
                this.b_TextOnAutoShow = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnAutoShow = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnAutoShow = value;
                }
            }
        }

        /// <summary>
        /// メニュー「閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("閉じる(&C)")]
        [Description("メニュー「閉じる」に表示するテキストを取得・設定します。")]
        public override string TextOnClose {
            // Copied to every tiled and floating pane.
            get {
                return this.b_TextOnClose;
            }
            set {
                this.b_TextOnClose = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnClose = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnClose = value;
                }
            }
        }


        /// <summary>
        /// メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("右側を全て閉じる(&R)")]
        [Description("メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。")]
        public override string TextOnCloseRightSide {
            // Copied to every tiled and floating pane.
            get {
                return this.b_TextOnCloseRightSide;
            }
            set {
                this.b_TextOnCloseRightSide = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnCloseRightSide = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnCloseRightSide = value;
                }
            }
        }

        /// <summary>
        /// メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("左側を全て閉じる(&L)")]
        [Description("メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。")]
        public override string TextOnCloseLeftSide {
            // Copied to every tiled and floating pane.
            get {
                return this.b_TextOnCloseLeftSide;
            }
            set {
                this.b_TextOnCloseLeftSide = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnCloseLeftSide = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnCloseLeftSide = value;
                }
            }
        }

        /// <summary>
        /// メニュー「全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("全て閉じる(&A)")]
        [Description("メニュー「全て閉じる」に表示するテキストを取得・設定します。")]
        public override string TextOnCloseAll {
            // Copied to every tiled and floating pane.
            get {
                return this.b_TextOnCloseAll;
            }
            set {
                this.b_TextOnCloseAll = value;
                foreach (SDockPane pn in _items) {
                    pn.TextOnCloseAll = value;
                }
                foreach (SDockForm fm in _items.Forms) {
                    fm.Pane.TextOnCloseAll = value;
                }
            }
        }
        #endregion
        #endregion



        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのBeforeCloseTabPageハンドラをadd・removeします。")]
        public event BeforeCloseTabPageEventHandler BeforeCloseTabPageAll {
            // The handler attaches to the bay's own event field and to the panes and forms present
            // at the moment of subscription; panes or forms added later are not subscribed from
            // here.
            add {
                this.e_beforeCloseTabPage += value;
                foreach (SDockPane pane in this._items) {
                    pane.BeforeCloseTabPage += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.BeforeCloseTabPage += value;
                }
            }
            // Detaches only from the panes and forms present at the moment of removal.
            remove {
                this.e_beforeCloseTabPage -= value;
                foreach (SDockPane pane in this._items) {
                    pane.BeforeCloseTabPage -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.BeforeCloseTabPage -= value;
                }
            }
        }

        /// <summary>
        /// Same fan-out as BeforeCloseTabPageAll, limited to panes and forms present when the
        /// handler is added or removed.
        /// </summary>
        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのAfterCloseTabPageハンドラをadd・removeします。")]
        public event AfterCloseTabPageEventHandler AfterCloseTabPageAll {
            add {
                this.e_afterCloseTabPage += value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterCloseTabPage += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterCloseTabPage += value;
                }
            }
            remove {
                this.e_afterCloseTabPage -= value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterCloseTabPage -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterCloseTabPage -= value;
                }
            }
        }
        /// <summary>
        /// Same fan-out to the bay, current panes and current floating forms.
        /// </summary>
        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのBeforeClosePaneハンドラをadd・removeします。")]
        public event CancelAndDisposeEventHandler BeforeClosePaneAll {
            add {
                this.e_beforeClosePane += value;
                foreach (SDockPane pane in this._items) {
                    pane.BeforeClosePane += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.BeforeClosePane += value;
                }
            }
            remove {
                this.e_beforeClosePane -= value;
                foreach (SDockPane pane in this._items) {
                    pane.BeforeClosePane -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.BeforeClosePane -= value;
                }
            }
        }

        /// <summary>
        /// Same fan-out to the bay, current panes and current floating forms.
        /// </summary>
        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのChangedSelectedIndexハンドラをadd・removeします。")]
        public event EventHandler ChangedSelectedIndexAll {
            add {
                this.e_changedSelectedIndex += value;
                foreach (SDockPane pane in this._items) {
                    pane.ChangedSelectedIndex += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.ChangedSelectedIndex += value;
                }
            }
            remove {
                this.e_changedSelectedIndex -= value;
                foreach (SDockPane pane in this._items) {
                    pane.ChangedSelectedIndex -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.ChangedSelectedIndex -= value;
                }
            }
        }

        /// <summary>
        /// Same fan-out to the bay, current panes and current floating forms.
        /// </summary>
        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのAfterCreatePaneハンドラをadd・removeします。")]
        public event ChangedPaneCompositionEventHandler AfterCreatePaneAll {
            add {
                this.e_afterCreatePane += value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterCreatePane += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterCreatePane += value;
                }
            }
            remove {
                this.e_afterCreatePane -= value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterCreatePane -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterCreatePane -= value;
                }
            }
        }

        /// <summary>
        /// Same fan-out to the bay, current panes and current floating forms.
        /// </summary>
        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのAfterMergedPaneハンドラをadd・removeします。")]
        public event ChangedPaneCompositionEventHandler AfterMergedPaneAll {
            add {
                this.e_afterMergedPane += value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterMergedPane += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterMergedPane += value;
                }
            }
            remove {
                this.e_afterMergedPane -= value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterMergedPane -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterMergedPane -= value;
                }
            }
        }
        /// <summary>
        /// Same fan-out to the bay, current panes and current floating forms.
        /// </summary>
        [Category("SDEvent")]
        [Description("このBay及び、管理する全てのSDockPaneのAfterDockedPaneハンドラをadd・removeします。")]
        public event ChangedPaneCompositionEventHandler AfterDockedPaneAll {
            add {
                this.e_afterDockedPane += value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterDockedPane += value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterDockedPane += value;
                }
            }
            remove {
                this.e_afterDockedPane -= value;
                foreach (SDockPane pane in this._items) {
                    pane.AfterDockedPane -= value;
                }
                foreach (SDockForm form in this._items.Forms) {
                    form.AfterDockedPane -= value;
                }
            }
        }
        #region SDockFormイベントリレー
        [Description("このBayの管理するSDockForm上で発生するPreviewKeyDownイベントをハンドリングします。")]
        [Category("SDEvent")]
        public event SDockFormPreviewKeyDownEventHandler SDockFormPreviewKeyDown {
            // Synchronized accessors lock on the bay instance while the delegate is combined or
            // removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _sdockFormPreviewKeyDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _sdockFormPreviewKeyDown -= value; }
        }

        [Description("このBayの管理するSDockForm上で発生するKeyPressイベントをハンドリングします。")]
        [Category("SDEvent")]
        public event SDockFormKeyPressEventHandler SDockFormKeyPress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _sdockFormKeyPress += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _sdockFormKeyPress -= value; }
        }

        [Category("SDEvent")]
        [Description("このBayの管理するSDockForm上で発生するKeyDownイベントをハンドリングします。")]
        public event SDockFormKeyEventHandler SDockFormKeyDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _sdockFormKeyDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _sdockFormKeyDown -= value; }
        }
        [Description("このBayの管理するSDockForm上で発生するKeyUpイベントをハンドリングします。")]
        [Category("SDEvent")]
        public event SDockFormKeyEventHandler SDockFormKeyUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _sdockFormKeyUp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _sdockFormKeyUp -= value; }
        }

        [Category("SDEvent")]
        [Description("このBayの管理するSDockForm上で発生するProcessDialogKeyメソッドをハンドリングします。")]
        public event SDockFormKeyEventHandler SDockProcessDialogKey {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _sdockProcessDialogKey += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _sdockProcessDialogKey -= value; }
        }
        [Description("このBayの管理するSDockForm上で発生するProcessCmdKeyメソッドをハンドリングします。")]
        [Category("SDEvent")]
        public event SDockFormKeyEventHandler SDockProcessCmdKey {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _sdockProcessCmdKey += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _sdockProcessCmdKey -= value; }
        }



        /// <summary>
        /// Delegate fields behind the relay events; the Do methods below invoke them with the bay
        /// as sender.
        /// </summary>
        private SDockFormPreviewKeyDownEventHandler _sdockFormPreviewKeyDown;
        private SDockFormKeyPressEventHandler _sdockFormKeyPress;
        private SDockFormKeyEventHandler _sdockFormKeyDown;
        private SDockFormKeyEventHandler _sdockFormKeyUp;
        private SDockFormKeyEventHandler _sdockProcessDialogKey;
        private SDockFormKeyEventHandler _sdockProcessCmdKey;


        /// <summary>
        /// Raises the relay only when at least one handler is attached.
        /// </summary>
        internal void DoSDockFormPreviewKeyDown(SDockFormPreviewKeyDownEventArgs e) {
            if (_sdockFormPreviewKeyDown != null) {
                _sdockFormPreviewKeyDown(this, e);
            }
        }
        internal void DoSDockFormKeyPress(SDockFormKeyPressEventArgs e) {
            if (_sdockFormKeyPress != null) {
                _sdockFormKeyPress(this, e);
            }
        }

        internal void DoSDockFormKeyDown(SDockFormKeyEventArgs e) {
            if (_sdockFormKeyDown != null) {
                _sdockFormKeyDown(this, e);
            }
        }
        internal void DoSDockFormKeyUp(SDockFormKeyEventArgs e) {
            if (_sdockFormKeyUp != null) {
                _sdockFormKeyUp(this, e);
            }
        }

        internal void DoProcessDialogKey(SDockFormKeyEventArgs e) {
            if (_sdockProcessDialogKey != null) {
                _sdockProcessDialogKey(this, e);
            }
        }
        internal void DoProcessCmdKey(SDockFormKeyEventArgs e) {
            if (_sdockProcessCmdKey != null) {
                _sdockProcessCmdKey(this, e);
            }
        }

        #endregion

        #region アクティブNaviItem
        /// <summary>
        /// ユーザーにより最後に選択されたSDockPaneを取得します
        /// </summary>
        public SDockPane GetActivePane() {
            // Finds the pane that holds focus: inside the bay when its own window, or no window of
            // the application, is active, or the floating pane when one of this bay's floating
            // forms is active.
            Form fm = Form.ActiveForm;
            if (fm == null || fm.Equals(TopLevelControl)) {
                // Starts at the bay's active control and walks up the Parent chain until a managed
                // pane is found or the bay itself is reached.
                Control currentControl = ActiveControl;
                if (currentControl == null) {
                    return null;
                }
                do {
                    if (currentControl is SDockPane && _items.Contains(currentControl as SDockPane)) {
                        return currentControl as SDockPane;
                    }
                    currentControl = currentControl.Parent;
                    if (currentControl == null) {
                        break;
                    }
                } while (!currentControl.Equals(this));
            } else if (fm is SDockForm && _items.Forms.Contains(fm as SDockForm)) {
                // A floating form counts only when it has an active control; its single pane is
                // then returned.
                Control currentControl = fm.ActiveControl;
                if (currentControl == null) {
                    return null;
                }
                return (fm as SDockForm).Pane;
            }
            return null;
        }
        /// <summary>
        /// ユーザーにより最後に選択されたSDockTabPageを取得します
        /// </summary>
        public SDockTabPage GetActiveTabPage() {
            // Returns the selected tab of the active pane, or null when no pane is active.
            SDockPane pane = GetActivePane();
            if (pane == null) {
                return null;
            }
            return pane.SelectedTab;
        }

        /// <summary>
        /// スクリーン座標上の位置からポイント上にあるSDockPaneを取得します。
        /// </summary>
        public SDockPane GetPaneFromScreenPoint(Point scrPoint) {

            // Walks windows from the end of the activation list, so the most recently activated
            // window that contains the point wins.
            List<Form> fms = _items.Forms.ItemsAll;
            for (int i = fms.Count - 1; i >= 0; i--) {
                Form fm = fms[i];
                // A floating form is hit-tested by its window bounds and answers with its pane.
                if (fm is SDockForm) {
                    //子ならパネルのBoundsを返す
                    Rectangle rct = fm.Bounds;
                    if (rct.Contains(scrPoint)) {
                        return (fm as SDockForm).Pane;
                    }
                } else {
                    // The non-SDockForm entry stands for the bay's top-level form; the point is
                    // converted to bay coordinates and tested against the panes.
                    Point point = this.PointToClient(scrPoint);
                    // Hidden panes are tested before tiled ones, so a hidden pane's area takes
                    // precedence over tiled panes at the same point.
                    foreach (SDockPane pn in _items.Hiding.Keys) { 
                        //子ならパネルのBoundsを返す
                        Rectangle rct = pn.Bounds;
                        if (rct.Contains(point)) {
                            return pn;
                        }
                    }
                    // Tiled panes are tested in collection order; the first containing the point
                    // is returned.
                    foreach (SDockPane pane in _items) {
                        if (pane.HideStatus == SDockHideStatus.None) {
                            //子ならパネルのBoundsを返す
                            if (pane.Bounds.Contains(point)) {
                                return pane;
                            }
                        }
                    }
                }
            }
            // Null when no registered window or pane contains the point.
            return null;
        }

        /// <summary>
        /// ポイント上にあるSDockPaneを取得します
        /// </summary>
        public SDockPane GetPaneFromClientPoint(Point cliPoint) {
            // Converts to screen coordinates so floating forms are considered too.
            return GetPaneFromScreenPoint(this.PointToScreen(cliPoint));
        }

        /// <summary>
        /// スクリーン座標上の位置からポイント上にあるSDockTabPageを取得します。
        /// </summary>
        public SDockTabPage GetTabPageFromScreenPoint(Point scrPoint) {
            // Returns the selected tab of the pane under the point, or null.
            SDockPane pane=GetPaneFromScreenPoint(scrPoint);
            if (pane != null) {
                return pane.SelectedTab;
            } else {
                return null;
            }
        }

        /// <summary>
        /// ポイント上にあるSDockTabPageを取得します
        /// </summary>
        public SDockTabPage GetTabPageFromClientPoint(Point cliPoint) {
            return GetTabPageFromScreenPoint(this.PointToScreen(cliPoint));
        }

        #endregion

        #region 保存と復元のメソッド群 
        /// <summary>
        /// SDockBayConfigからこのインスタンスにコピーを行います
        /// コンテナのみのエラーチェックのみを行い論理的チェックは行いません。
        /// 成功した場合はtrue、途中でエラーがあった場合はfalseを返す。
        /// エラーがあった場合その時点でLoadFromを抜け再度走らせるにはこのメソッドのオーバーロードを使用。
        /// </summary>
        /// <param name="conf"></param>
        public bool LoadFrom(SDockBayConfig conf) {
            //defaultは引数true
            return LoadFrom(conf, true);
        }

        /// <summary>
        /// SDockBayConfigからこのインスタンスにコピーを行います。
        /// コンテナのみのエラーチェックのみを行い論理的チェックは行いません。
        /// 成功した場合はtrue、途中でエラーがあった場合はfalseを返す。
        /// エラーがあった場合その時点でLoadFromを抜け再度走らせるにはこのメソッドのオーバーロードを使用。
        /// </summary>
        /// <param name="conf"></param>
        /// <param name="visible">Formのコントロールが可視かどうか</param>
        public bool LoadFrom(SDockBayConfig conf, bool visible) {
            // A configuration flagged with errors is rejected before anything changes.
            if (conf.HasError) {
                return false;
            }
            #region ロードの前に必要な情報
            // The whole rebuild runs inside one update; the final EndUpdate lays out and redraws
            // once.
            BeginUpdate();
            //プロパティの発行
            InitalizeMainProperties(conf);
            // Bay-level settings are applied first; UseIWin32Window also re-owns or releases the
            // floating forms present at this point.
            this.DockSplitWidth = conf.DockSplitWidth;
            this.DockInsertMaxRate = conf.DockInsertMaxRate;
            this.AllowRemoveFiller = conf.AllowRemoveFiller;
            this.CanMergeWithoutHelper = conf.CanMergeWithoutHelper;
            this.UseIWin32Window = conf.UseIWin32Window;

            //Bayの子、Formの子のPaneの合計を求める
            int paneCount = conf.Panes.Count + 1;

            //すべてのSDockFormをクリア
            int formCount = _items.Forms.Count;
            // Always takes index 0, because removing each form shifts the rest forward; each pane
            // is pulled back into the list before its form closes.
            for (int i = 0; i < formCount; i++) {
                SDockForm fm = _items.Forms[0];
                _items.Forms.Remove(fm);
                SDockPane pn = fm.Pane;
                fm.DoDisposeSDockPane = false;
                fm.Controls.Remove(pn);
                this._items.Add(pn, true);
                fm.Close();
            }
            SDockPane _mainPane = this._mainPane;
            // The main pane leaves the list and Controls so it can be placed first in the rebuilt
            // order.
            _items.Remove(_mainPane, true);

            //パネルの再生成
            List<SDockPane> lst = new List<SDockPane>();
            List<SDockPane> trash = new List<SDockPane>();
            lst.Add(_mainPane);
            lst.AddRange(_items);
            // Reuses existing panes and creates new ones up to the saved count; example with the
            // main pane and two others and a configuration of four panes, paneCount is 5 and two
            // new panes are created.
            if (lst.Count < paneCount) {
                for (int i = lst.Count; i < paneCount; i++) {
                    lst.Add(new SDockPane(this));
                }
            }
            // Clearing also removes the panes from Controls; the first paneCount panes are added
            // back, and any surplus goes to trash.
            _items.Clear();
            for (int i = 0; i < paneCount; i++) {
                _items.Add(lst[i], true);
            }
            // Example with three panes in lst and one saved pane, paneCount is 2, so the third
            // pane is trashed.
            for (int i = paneCount; i < lst.Count; i++) {
                trash.Add(lst[i]);
            }

            //ドックを再初期化
            _items.ClearHidingAndForms();

            int topLeftIndex = conf.TopLeftIndex;
            Rectangle rect = conf.ClientRectangle;

            // Index 0 always reads the saved main-pane entry; index i reads Panes[i - 1], so list
            // positions match the saved indices.
            for (int i = 0; i < paneCount; i++) {
                SDockPaneConfig pnconf = null;
                if (i > 0) {
                    pnconf = conf.Panes[i - 1];
                } else {
                    pnconf = conf.MainPane;
                }
                SDockPane pn = lst[i];

                #region TabPageの設定
                pn.LoadFrom(pnconf,this);
                #endregion
                
                #region ドック位置の設定
                pn.DockRect=pnconf.DockRect;
                if (pnconf.PaneLocation == SDockPaneLocation.InBay) {
                    // Saved link indices refer to positions in the rebuilt list; -1 means no link.
                    SDockPane root = (pnconf.RootIndex > -1) ? _items[pnconf.RootIndex] : null;
                    SDockPane pRight = (pnconf.RightPaneIndex > -1) ? _items[pnconf.RightPaneIndex] : null;
                    SDockPane pBottom = (pnconf.BottomPaneIndex > -1) ? _items[pnconf.BottomPaneIndex] : null;
                    // Only the saved top-left index becomes the root.
                    if (i == topLeftIndex) {
                        this._items.SetTopLeftItem(pn, true);
                        pn.DockRect = pnconf.DockRect;
                    }
                    pn.DockRoot = root;
                    pn.DockPaneRight = pRight;
                    pn.DockPaneBottom = pBottom;
                    pn.DockPaneLastDirection = pnconf.LastChildDirection;
                    pn.DockRootDirection = pnconf.RootDirection;
                    // Bounds are taken from the saved dock rectangle; the engine rescales them to
                    // the current body below.
                    pn.Bounds = pn.DockRect;
                } else if (pnconf.PaneLocation == SDockPaneLocation.Hiding) {
                    //Hiddingにドッキングしてた場合
                    _items.AddHiding(pn, pnconf.HideDirection, true);
                    // Registered as hidden without detaching, because links are not set for hidden
                    // panes.
                    pn.SetHideStatus(SDockHideStatus.Hiding, pnconf.HideDirection);
                    pn.HideLastSize = pnconf.LastHideSize;
                    pn.Bounds = pn.DockRect;
                    // rect starts as the saved client rectangle and loses each strip, becoming the
                    // body the saved tiled layout was measured against; example client 0,0,800,600
                    // with a 24-pixel top strip gives 0,24,800,576.
                    switch (pnconf.HideDirection) {
                        default:
                            break;
                        case SDockDirection.Top:
                            rect.Y = rect.Y + pnconf.DockRect.Height;
                            rect.Height = rect.Height - pnconf.DockRect.Height;
                            break;
                        case SDockDirection.Left:
                            rect.X = rect.X + pnconf.DockRect.Width;
                            rect.Width = rect.Width - pnconf.DockRect.Width;
                            break;
                        case SDockDirection.Bottom:
                            rect.Height = rect.Height - pnconf.DockRect.Height;
                            break;
                        case SDockDirection.Right:
                            rect.Width = rect.Width - pnconf.DockRect.Width;
                            break;
                    }
                } else if (pnconf.PaneLocation == SDockPaneLocation.InForm) {
                    //あえてRemove
                    _items.Remove(pn, true);
                    //位置取込
                    pn.Bounds = pnconf.DockRect;
                    // A floating pane gets a new form only if it has tab pages; an empty one stays
                    // out of the bay.
                    if (pn.TabPages.Count > 0) {
                        SDockForm fm = new SDockForm(pn);
                        fm.StartPosition = FormStartPosition.Manual;
                        // The saved form location is stored relative to the bay and converted to
                        // screen coordinates here.
                        fm.Location = this.PointToScreen(pnconf.FormLocation);
                        fm.RootBay = this;
                    }
                }
                #endregion
            }

            _items.Forms.SetOwnerForm(this);
            
            // The engine takes the saved body as reference, so DoLayoutOnResize scales the saved
            // layout to the current body; example saved 800 by 576 and current 400 by 288 halve
            // every edge.
            _le.SetBounds(rect);
            _items.ResetBodyBounds();
            _le.DoLayoutOnResize();
            //Paneの有無確認。ない場合は消す。
            for (int i = 1, n = _items.Count; i < n; i++) {
                // Panes without tab pages other than the main pane are trashed and detached after
                // the layout pass.
                if (lst[i].TabPages.Count == 0 && !_mainPane.Equals(lst[i])) {
                    trash.Add(lst[i]);
                    lst[i].RemoveThis();
                }
            }

            // Discarded panes and their pages are handed back through the configuration, together
            // with each saved pane's own discarded pages.
            conf.TrashPanes.AddRange(trash);

            //ごみのタブページコレクションを結合
            for (int i = 0; i < conf.AllPanes.Count; i++) {
                SDockPaneConfig pnconf = conf.AllPanes[i];
                conf.TrashAllTabPages.AddRange(pnconf.TrashPages);
            }
            for (int i = 0; i < trash.Count; i++) {
                conf.TrashAllTabPages.AddRange(trash[i].TabPages);
            }
            #endregion


            Form thisFm = this.TopLevelControl as Form;
            //ブートタイムの作成時と同じ
            for (int i = 0; i < _items.Forms.Count; i++) {
                // Each form is moved back onto the display that contains it before being shown.
                Rectangle wsRct = Screen.GetBounds(_items.Forms[i]);
                ResetRect(wsRct, _items.Forms[i]);
                SDockForm fm = _items.Forms[i];
                //親のIWin32Windowを実装していることを確認
                if (_useIWin32Window) {
                    //Formとの親子化を図る
                    //親Formがまだ生成されていないとここで必要なHandle取得で落ちるが
                    //親Formがまだ生成されていないタイミングでFormを生成するのはエラーと捉え落とす
                    //親Formが生成後でない場合は落ちる
                    if (visible) {
                        // With ownership the form is shown through the bay-owned overload.
                        fm.Show(this, false);
                    } else {
                        // A hidden restore shows the form fully transparent, hides it, and then
                        // restores opacity to 1.
                        double op = fm.Opacity;
                        fm.Opacity = 0;
                        fm.Show(this, false);
                        fm.Visible = false;
                        fm.Opacity = 1;
                    }
                } else {
                    // Without ownership the form borrows the main form's icon when there is one.
                    if (visible) {
                        if (thisFm != null) {
                            fm.Icon = thisFm.Icon;
                        }
                        fm.Show();
                    } else {
                        double op = fm.Opacity;
                        fm.Opacity = 0;
                        if (thisFm != null) {
                            fm.Icon = thisFm.Icon;
                        }
                        fm.Show();
                        fm.Visible = false;
                        fm.Opacity = 1;
                    }
                }
            }
            // Closes the update opened at the start, running the layout pass and invalidating.
            this.EndUpdate();
            return true;
        }

        /// <summary>
        /// Ignores forms not managed by this bay; otherwise shows the form owned by the bay, or
        /// standalone with the main form's icon, like LoadFrom.
        /// </summary>
        public void ShowForm(SDockForm fm) {
            if (!_items.Forms.Contains(fm)) {
                return;
            }
            //親のIWin32Windowを実装していることを確認
            if (_useIWin32Window) {
                fm.Show(this, false);
            } else {
                Form thisFm = this.TopLevelControl as Form;
                if (thisFm != null) {
                    fm.Icon = thisFm.Icon;
                }
                fm.Show();
            }
        }

        /// <summary>
        /// Moves a form so its top-left corner lies inside the screen rectangle; example screen
        /// 0,0,1920,1080 and form 1800,100,300,200 moves to left 1620. A form wider than the screen
        /// is aligned to the screen's left edge through Math.Max.
        /// </summary>
        private void ResetRect(Rectangle scrRect, Form fm) {
            Rectangle rct = fm.Bounds;
            int top = rct.Top;
            int left = rct.Left;
            if (scrRect.Left > left) {
                left = scrRect.Left;
            } else if (scrRect.Right < rct.Right) {
                left = Math.Max(scrRect.Left, left - rct.Right + scrRect.Right);
            }
            if (scrRect.Top > top) {
                top = scrRect.Top;
            } else if (scrRect.Bottom < rct.Bottom) {
                top = Math.Max(scrRect.Top, top - rct.Bottom + scrRect.Bottom);
            }
            fm.Location = new Point(left, top);
        }
        #endregion

    }
}
