using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using Norterex.Controls;

namespace SDockMMB
{
    public partial class SDockMMBMainForm : Form, IMessageFilter
    {

        #region InitializeComponent

        /// <summary>
        /// Designer-built layout: every control is created and laid out while layout is suspended;
        /// all three top strips share one double-click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDockMMBMainForm));
            mToolStripWeb = new System.Windows.Forms.ToolStrip();
            mTSBtnFavorites = new System.Windows.Forms.ToolStripButton();
            mTSBtnHome = new System.Windows.Forms.ToolStripButton();
            mTSBtnSrch = new System.Windows.Forms.ToolStripSplitButton();
            mTSComboSrch = new System.Windows.Forms.ToolStripComboBox();
            mTSBtnSrchGoogle = new System.Windows.Forms.ToolStripMenuItem();
            mTSBtnSrchMSN = new System.Windows.Forms.ToolStripMenuItem();
            mTSBtnSrchYahoo = new System.Windows.Forms.ToolStripMenuItem();
            mTSBtnSrchOCN = new System.Windows.Forms.ToolStripMenuItem();
            mTSBtnSrchNifty = new System.Windows.Forms.ToolStripMenuItem();
            mTSSepWeb1 = new System.Windows.Forms.ToolStripSeparator();
            mTSBtnBack = new System.Windows.Forms.ToolStripButton();
            mTSBtnForward = new System.Windows.Forms.ToolStripButton();
            mTSBtnStop = new System.Windows.Forms.ToolStripButton();
            mTSBtnRefresh = new System.Windows.Forms.ToolStripSplitButton();
            mTSDrdMenuRefreshAll = new System.Windows.Forms.ToolStripMenuItem();
            mTSSepWeb2 = new System.Windows.Forms.ToolStripSeparator();
            mTSBtnIEProperty = new System.Windows.Forms.ToolStripButton();
            mTSBtnScript = new System.Windows.Forms.ToolStripSplitButton();
            mTSMenuScriptAll = new System.Windows.Forms.ToolStripMenuItem();
            mTSBtnActiveX = new System.Windows.Forms.ToolStripSplitButton();
            mTSMenuActiveXAll = new System.Windows.Forms.ToolStripMenuItem();
            mTSSepWeb3 = new System.Windows.Forms.ToolStripSeparator();
            mTSDrDBtnAdd = new System.Windows.Forms.ToolStripDropDownButton();
            mTSComboAddress = new System.Windows.Forms.ToolStripComboBox();
            mStatusStrip = new System.Windows.Forms.StatusStrip();
            mTSStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            mTSStatusProgress = new System.Windows.Forms.ToolStripProgressBar();
            mToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            sDockBay = new Norterex.Controls.SDockBay();
            sDockPane1 = new Norterex.Controls.SDockPane();
            _pageProperties = new Norterex.Controls.SDockTabPage();
            _ProperyGrid = new Norterex.Controls.PropertyGridEx();
            sDockPane2 = new Norterex.Controls.SDockPane();
            _pageEventLog = new Norterex.Controls.SDockTabPage();
            _rTextEventLog = new System.Windows.Forms.RichTextBox();
            _pageToolStrip = new Norterex.Controls.SDockTabPage();
            mToolStripInPage = new ToolStripEx();
            _pageTextFirst = new Norterex.Controls.SDockTabPage();
            _rTextFirst = new Norterex.Controls.RichTextBoxEx();
            mMenuStrip = new System.Windows.Forms.MenuStrip();
            mTSMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSFOpenBinary = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            mTSMenuSFSaveBinary = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            mTSMenuSFPrint = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            mTSMenuSFClose = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuContent = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCText = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCCTextToMain = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCPic = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCCPicToMain = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCMedia = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCCMediaToMain = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCWeb = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSCCWebToMain = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuView = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSVPlayList = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSVFavorites = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSVProperty = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSVEventLog = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSVToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSrchPage = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuAppearance = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSABlackAndWhite = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSABlackAndBlack = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSABlackAncBlack2 = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSAPowderBlue = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSADarkSlateBlue = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSASilverAndViolet = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSASimple = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSASystem = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSADefault = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSetting = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSSMHover = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSSSMHoverTime = new System.Windows.Forms.ToolStripComboBox();
            mTSMenuSSSMHoverSize = new System.Windows.Forms.ToolStripComboBox();
            ツールバーのストレッチToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuTSToolStretch = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuTSWebStretch = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuTSMenuStretch = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuResetTS = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuResetTSTool = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuResetTSWeb = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSSMaxPageCount = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSHTips = new System.Windows.Forms.ToolStripMenuItem();
            mTSMenuSHAbout = new System.Windows.Forms.ToolStripMenuItem();
            mToolStripTool = new System.Windows.Forms.ToolStrip();
            mTSBtnOpenBinary = new System.Windows.Forms.ToolStripButton();
            mTSBtnSaveBinary = new System.Windows.Forms.ToolStripButton();
            mTSBtnPrint = new System.Windows.Forms.ToolStripButton();
            mTSSepTool1 = new System.Windows.Forms.ToolStripSeparator();
            mTSBtnText = new System.Windows.Forms.ToolStripButton();
            mTSBtnPicture = new System.Windows.Forms.ToolStripButton();
            mTSBtnMedia = new System.Windows.Forms.ToolStripButton();
            mTSBtnSrchPage = new System.Windows.Forms.ToolStripButton();
            mTSSepTool2 = new System.Windows.Forms.ToolStripSeparator();
            mTSBtnAutoDeserialize = new System.Windows.Forms.ToolStripButton();
            mTSDrDBtnWebRes = new System.Windows.Forms.ToolStripDropDownButton();
            mTSSepTool3 = new System.Windows.Forms.ToolStripSeparator();
            mToolStripWeb.SuspendLayout();
            mStatusStrip.SuspendLayout();
            mToolStripContainer.ContentPanel.SuspendLayout();
            mToolStripContainer.TopToolStripPanel.SuspendLayout();
            mToolStripContainer.SuspendLayout();
            sDockBay.MainPane.SuspendLayout();
            sDockBay.SuspendLayout();
            sDockPane1.SuspendLayout();
            _pageProperties.SuspendLayout();
            sDockPane2.SuspendLayout();
            _pageEventLog.SuspendLayout();
            _pageToolStrip.SuspendLayout();
            _pageTextFirst.SuspendLayout();
            mMenuStrip.SuspendLayout();
            mToolStripTool.SuspendLayout();
            SuspendLayout();
            // 
            // mToolStripWeb
            // 
            mToolStripWeb.AllowItemReorder = true;
            mToolStripWeb.Dock = System.Windows.Forms.DockStyle.None;
            mToolStripWeb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSBtnFavorites, mTSBtnHome, mTSBtnSrch, mTSSepWeb1, mTSBtnBack, mTSBtnForward, mTSBtnStop, mTSBtnRefresh, mTSSepWeb2, mTSBtnIEProperty, mTSBtnScript, mTSBtnActiveX, mTSSepWeb3, mTSDrDBtnAdd });
            mToolStripWeb.Location = new System.Drawing.Point(0, 49);
            mToolStripWeb.Name = "mToolStripWeb";
            mToolStripWeb.Padding = new System.Windows.Forms.Padding(0);
            mToolStripWeb.Size = new System.Drawing.Size(712, 25);
            mToolStripWeb.Stretch = true;
            mToolStripWeb.TabIndex = 4;
            mToolStripWeb.DoubleClick += new System.EventHandler(mToolStrip_DoubleClick);
            // 
            // mTSBtnFavorites
            // 
            mTSBtnFavorites.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnFavorites.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnFavorites.Name = "mTSBtnFavorites";
            mTSBtnFavorites.Size = new System.Drawing.Size(23, 22);
            mTSBtnFavorites.Text = "お気に入り";
            mTSBtnFavorites.Click += new System.EventHandler(EventmTSMenuSVFavorites_Click);
            // 
            // mTSBtnHome
            // 
            mTSBtnHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnHome.Name = "mTSBtnHome";
            mTSBtnHome.Size = new System.Drawing.Size(23, 22);
            mTSBtnHome.Text = "ホーム";
            mTSBtnHome.Click += new System.EventHandler(EventmTSBtnHome_Click);
            // 
            // mTSBtnSrch
            // 
            mTSBtnSrch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnSrch.DropDownButtonWidth = 16;
            mTSBtnSrch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSComboSrch, mTSBtnSrchGoogle, mTSBtnSrchMSN, mTSBtnSrchYahoo, mTSBtnSrchOCN, mTSBtnSrchNifty });
            mTSBtnSrch.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnSrch.Name = "mTSBtnSrch";
            mTSBtnSrch.Size = new System.Drawing.Size(21, 22);
            mTSBtnSrch.Text = "WebSearch";
            mTSBtnSrch.DropDownOpened += new System.EventHandler(mTSBtnSrch_DropDownOpened);
            mTSBtnSrch.ButtonClick += new System.EventHandler(EventmTSMenuSCWeb_Click);
            mTSBtnSrch.DropDownClosed += new System.EventHandler(MenuStrip_DropDownClosed);
            // 
            // mTSComboSrch
            // 
            mTSComboSrch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            mTSComboSrch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            mTSComboSrch.AutoSize = false;
            mTSComboSrch.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            mTSComboSrch.Name = "mTSComboSrch";
            mTSComboSrch.Size = new System.Drawing.Size(300, 23);
            mTSComboSrch.KeyDown += new System.Windows.Forms.KeyEventHandler(EventmTSComboGoogle_KeyDown);
            // 
            // mTSBtnSrchGoogle
            // 
            mTSBtnSrchGoogle.Checked = true;
            mTSBtnSrchGoogle.CheckState = System.Windows.Forms.CheckState.Checked;
            mTSBtnSrchGoogle.Name = "mTSBtnSrchGoogle";
            mTSBtnSrchGoogle.Size = new System.Drawing.Size(360, 22);
            mTSBtnSrchGoogle.Text = "Google";
            mTSBtnSrchGoogle.MouseDown += new System.Windows.Forms.MouseEventHandler(mTSBtnSrchGoogle_MouseDown);
            mTSBtnSrchGoogle.Click += new System.EventHandler(mTSBtnSrchSubMenu_Click);
            // 
            // mTSBtnSrchMSN
            // 
            mTSBtnSrchMSN.Name = "mTSBtnSrchMSN";
            mTSBtnSrchMSN.Size = new System.Drawing.Size(360, 22);
            mTSBtnSrchMSN.Text = "MSN";
            mTSBtnSrchMSN.MouseDown += new System.Windows.Forms.MouseEventHandler(mTSBtnSrchGoogle_MouseDown);
            mTSBtnSrchMSN.Click += new System.EventHandler(mTSBtnSrchSubMenu_Click);
            // 
            // mTSBtnSrchYahoo
            // 
            mTSBtnSrchYahoo.Name = "mTSBtnSrchYahoo";
            mTSBtnSrchYahoo.Size = new System.Drawing.Size(360, 22);
            mTSBtnSrchYahoo.Text = "Yahoo";
            mTSBtnSrchYahoo.MouseDown += new System.Windows.Forms.MouseEventHandler(mTSBtnSrchGoogle_MouseDown);
            mTSBtnSrchYahoo.Click += new System.EventHandler(mTSBtnSrchSubMenu_Click);
            // 
            // mTSBtnSrchOCN
            // 
            mTSBtnSrchOCN.Name = "mTSBtnSrchOCN";
            mTSBtnSrchOCN.Size = new System.Drawing.Size(360, 22);
            mTSBtnSrchOCN.Text = "OCN";
            mTSBtnSrchOCN.MouseDown += new System.Windows.Forms.MouseEventHandler(mTSBtnSrchGoogle_MouseDown);
            mTSBtnSrchOCN.Click += new System.EventHandler(mTSBtnSrchSubMenu_Click);
            // 
            // mTSBtnSrchNifty
            // 
            mTSBtnSrchNifty.Name = "mTSBtnSrchNifty";
            mTSBtnSrchNifty.Size = new System.Drawing.Size(360, 22);
            mTSBtnSrchNifty.Text = "Nifty";
            mTSBtnSrchNifty.MouseDown += new System.Windows.Forms.MouseEventHandler(mTSBtnSrchGoogle_MouseDown);
            mTSBtnSrchNifty.Click += new System.EventHandler(mTSBtnSrchSubMenu_Click);
            // 
            // mTSSepWeb1
            // 
            mTSSepWeb1.Name = "mTSSepWeb1";
            mTSSepWeb1.Size = new System.Drawing.Size(6, 25);
            // 
            // mTSBtnBack
            // 
            mTSBtnBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnBack.Name = "mTSBtnBack";
            mTSBtnBack.Size = new System.Drawing.Size(23, 22);
            mTSBtnBack.Text = "戻る";
            mTSBtnBack.Click += new System.EventHandler(EventmTSBtnBack_Clicked);
            // 
            // mTSBtnForward
            // 
            mTSBtnForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnForward.Name = "mTSBtnForward";
            mTSBtnForward.Size = new System.Drawing.Size(23, 22);
            mTSBtnForward.Text = "進む";
            mTSBtnForward.Click += new System.EventHandler(EventmTSBtnForward_Clicked);
            // 
            // mTSBtnStop
            // 
            mTSBtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnStop.Name = "mTSBtnStop";
            mTSBtnStop.Size = new System.Drawing.Size(23, 22);
            mTSBtnStop.Text = "中止・停止";
            mTSBtnStop.Click += new System.EventHandler(EventmTSBtnStop_Clicked);
            // 
            // mTSBtnRefresh
            // 
            mTSBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnRefresh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSDrdMenuRefreshAll });
            mTSBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnRefresh.Name = "mTSBtnRefresh";
            mTSBtnRefresh.Size = new System.Drawing.Size(16, 22);
            mTSBtnRefresh.Text = "更新";
            mTSBtnRefresh.ButtonClick += new System.EventHandler(EventmTSBtnRefresh_ButtonClicked);
            // 
            // mTSDrdMenuRefreshAll
            // 
            mTSDrdMenuRefreshAll.Name = "mTSDrdMenuRefreshAll";
            mTSDrdMenuRefreshAll.Size = new System.Drawing.Size(123, 22);
            mTSDrdMenuRefreshAll.Text = "すべて更新";
            mTSDrdMenuRefreshAll.Click += new System.EventHandler(EventmTSDrdMenuRefreshAll_Click);
            // 
            // mTSSepWeb2
            // 
            mTSSepWeb2.Name = "mTSSepWeb2";
            mTSSepWeb2.Size = new System.Drawing.Size(6, 25);
            // 
            // mTSBtnIEProperty
            // 
            mTSBtnIEProperty.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnIEProperty.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnIEProperty.Name = "mTSBtnIEProperty";
            mTSBtnIEProperty.Size = new System.Drawing.Size(23, 22);
            mTSBtnIEProperty.Text = "IEの「インターネットオプション」を開く";
            mTSBtnIEProperty.Click += new System.EventHandler(EventmTSBtnIEProperty_Click);
            // 
            // mTSBtnScript
            // 
            mTSBtnScript.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuScriptAll });
            mTSBtnScript.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnScript.Name = "mTSBtnScript";
            mTSBtnScript.Size = new System.Drawing.Size(51, 22);
            mTSBtnScript.Text = "Script";
            mTSBtnScript.ButtonClick += new System.EventHandler(EventmTSBtnScript_ButtonClick);
            // 
            // mTSMenuScriptAll
            // 
            mTSMenuScriptAll.Name = "mTSMenuScriptAll";
            mTSMenuScriptAll.Size = new System.Drawing.Size(198, 22);
            mTSMenuScriptAll.Text = "すべてのページを切り替える";
            mTSMenuScriptAll.Click += new System.EventHandler(EventmTSMenuScriptAll_Click);
            // 
            // mTSBtnActiveX
            // 
            mTSBtnActiveX.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuActiveXAll });
            mTSBtnActiveX.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnActiveX.Name = "mTSBtnActiveX";
            mTSBtnActiveX.Size = new System.Drawing.Size(61, 22);
            mTSBtnActiveX.Text = "ActiveX";
            mTSBtnActiveX.ButtonClick += new System.EventHandler(EventmTSBtnActiveX_ButtonClick);
            // 
            // mTSMenuActiveXAll
            // 
            mTSMenuActiveXAll.Name = "mTSMenuActiveXAll";
            mTSMenuActiveXAll.Size = new System.Drawing.Size(198, 22);
            mTSMenuActiveXAll.Text = "すべてのページを切り替える";
            mTSMenuActiveXAll.Click += new System.EventHandler(EventmTSMenuActiveXAll_Click);
            // 
            // mTSSepWeb3
            // 
            mTSSepWeb3.Name = "mTSSepWeb3";
            mTSSepWeb3.Size = new System.Drawing.Size(6, 25);
            // 
            // mTSDrDBtnAdd
            // 
            mTSDrDBtnAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSComboAddress });
            mTSDrDBtnAdd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            mTSDrDBtnAdd.Name = "mTSDrDBtnAdd";
            mTSDrDBtnAdd.Size = new System.Drawing.Size(54, 22);
            mTSDrDBtnAdd.Text = "アドレス";
            mTSDrDBtnAdd.DropDownOpened += new System.EventHandler(mTSBtnAddress_DropDownOpened);
            // 
            // mTSComboAddress
            // 
            mTSComboAddress.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            mTSComboAddress.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
            mTSComboAddress.AutoSize = false;
            mTSComboAddress.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            mTSComboAddress.Name = "mTSComboAddress";
            mTSComboAddress.Size = new System.Drawing.Size(500, 23);
            mTSComboAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(EventmTSComboAddress_KeyDown);
            // 
            // mStatusStrip
            // 
            mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSStatusLabel, mTSStatusProgress });
            mStatusStrip.Location = new System.Drawing.Point(0, 484);
            mStatusStrip.Name = "mStatusStrip";
            mStatusStrip.Size = new System.Drawing.Size(712, 22);
            mStatusStrip.TabIndex = 2;
            // 
            // mTSStatusLabel
            // 
            mTSStatusLabel.Name = "mTSStatusLabel";
            mTSStatusLabel.Size = new System.Drawing.Size(697, 17);
            mTSStatusLabel.Spring = true;
            mTSStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mTSStatusProgress
            // 
            mTSStatusProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            mTSStatusProgress.Name = "mTSStatusProgress";
            mTSStatusProgress.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            mTSStatusProgress.Size = new System.Drawing.Size(100, 16);
            mTSStatusProgress.Visible = false;
            // 
            // mToolStripContainer
            // 
            // 
            // mToolStripContainer.ContentPanel
            // 
            mToolStripContainer.ContentPanel.Controls.Add(sDockBay);
            mToolStripContainer.ContentPanel.Size = new System.Drawing.Size(712, 410);
            mToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            mToolStripContainer.LeftToolStripPanel.Enabled = false;
            mToolStripContainer.LeftToolStripPanelVisible = false;
            mToolStripContainer.Location = new System.Drawing.Point(0, 0);
            mToolStripContainer.Name = "mToolStripContainer";
            mToolStripContainer.RightToolStripPanel.Enabled = false;
            mToolStripContainer.RightToolStripPanelVisible = false;
            mToolStripContainer.Size = new System.Drawing.Size(712, 484);
            mToolStripContainer.TabIndex = 4;
            mToolStripContainer.Text = "mToolStripContainer";
            // 
            // mToolStripContainer.TopToolStripPanel
            // 
            mToolStripContainer.TopToolStripPanel.Controls.Add(mMenuStrip);
            mToolStripContainer.TopToolStripPanel.Controls.Add(mToolStripTool);
            mToolStripContainer.TopToolStripPanel.Controls.Add(mToolStripWeb);
            // Mono sizes an AutoSize panel as one flowing line; its own layout sets the rows' height
            mToolStripContainer.TopToolStripPanel.AutoSize = false;
            // 
            // sDockBay
            // 
            sDockBay.BackColor = System.Drawing.SystemColors.Control;
            sDockBay.Controls.Add(sDockPane1);
            sDockBay.Controls.Add(sDockPane2);
            sDockBay.Dock = System.Windows.Forms.DockStyle.Fill;
            sDockBay.Location = new System.Drawing.Point(0, 0);
            // 
            // sDockBay.MainPane
            // 
            sDockBay.MainPane.BackColor = System.Drawing.SystemColors.Control;
            sDockBay.MainPane.Controls.Add(_pageTextFirst);
            sDockBay.MainPane.Location = new System.Drawing.Point(0, 0);
            sDockBay.MainPane.Name = "MainPane";
            sDockBay.MainPane.SelectedTab = _pageTextFirst;
            sDockBay.MainPane.Size = new System.Drawing.Size(477, 275);
            sDockBay.MainPane.TabFirstVisibleIndex = 0;
            sDockBay.MainPane.TabIndex = 0;
            sDockBay.Name = "sDockBay";
            sDockBay.Size = new System.Drawing.Size(712, 410);
            sDockBay.TabIndex = 0;
            // 
            // sDockPane1
            // 
            sDockPane1.BackColor = System.Drawing.SystemColors.Control;
            sDockPane1.Controls.Add(_pageProperties);
            sDockPane1.DockDireWithMainPane = Norterex.Controls.SDockDirection.Right;
            sDockPane1.Location = new System.Drawing.Point(477, 0);
            sDockPane1.Name = "sDockPane1";
            sDockPane1.SelectedTab = _pageProperties;
            sDockPane1.Size = new System.Drawing.Size(235, 410);
            sDockPane1.TabFirstVisibleIndex = 0;
            sDockPane1.TabIndex = 9;
            // 
            // _pageProperties
            // 
            _pageProperties.Controls.Add(_ProperyGrid);
            _pageProperties.ForeColor = System.Drawing.Color.White;
            _pageProperties.Keyword = "Property";
            _pageProperties.Location = new System.Drawing.Point(3, 20);
            _pageProperties.Name = "_pageProperties";
            _pageProperties.Size = new System.Drawing.Size(229, 387);
            _pageProperties.Text = "Property";
            _pageProperties.ToolTipText = "SDobkBayのプロパティグリッドです。";
            // 
            // _ProperyGrid
            // 
            _ProperyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _ProperyGrid.LineColor = System.Drawing.Color.Silver;
            _ProperyGrid.Location = new System.Drawing.Point(0, 0);
            _ProperyGrid.Name = "_ProperyGrid";
            _ProperyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            _ProperyGrid.Size = new System.Drawing.Size(229, 387);
            _ProperyGrid.TabIndex = 0;
            // 
            // sDockPane2
            // 
            sDockPane2.BackColor = System.Drawing.SystemColors.Control;
            sDockPane2.Controls.Add(_pageEventLog);
            sDockPane2.Controls.Add(_pageToolStrip);
            sDockPane2.DockDireWithMainPane = Norterex.Controls.SDockDirection.Bottom;
            sDockPane2.Location = new System.Drawing.Point(0, 275);
            sDockPane2.Name = "sDockPane2";
            sDockPane2.SelectedTab = _pageToolStrip;
            sDockPane2.Size = new System.Drawing.Size(477, 135);
            sDockPane2.TabFirstVisibleIndex = 0;
            sDockPane2.TabIndex = 10;
            // 
            // _pageEventLog
            // 
            _pageEventLog.Controls.Add(_rTextEventLog);
            _pageEventLog.ForeColor = System.Drawing.Color.White;
            _pageEventLog.Keyword = "EventLog";
            _pageEventLog.Location = new System.Drawing.Point(0, 25);
            _pageEventLog.Name = "_pageEventLog";
            _pageEventLog.Size = new System.Drawing.Size(200, 175);
            _pageEventLog.Text = "EventLog";
            // 
            // _rTextEventLog
            // 
            _rTextEventLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _rTextEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            _rTextEventLog.Location = new System.Drawing.Point(0, 0);
            _rTextEventLog.Name = "_rTextEventLog";
            _rTextEventLog.ReadOnly = true;
            _rTextEventLog.Size = new System.Drawing.Size(200, 175);
            _rTextEventLog.TabIndex = 0;
            _rTextEventLog.Text = "";
            // 
            // _pageToolStrip
            // 
            _pageToolStrip.Controls.Add(mToolStripInPage);
            _pageToolStrip.Keyword = "ToolStrip";
            _pageToolStrip.Location = new System.Drawing.Point(3, 46);
            _pageToolStrip.Name = "_pageToolStrip";
            _pageToolStrip.Size = new System.Drawing.Size(470, 86);
            _pageToolStrip.Text = "ToolStripPage";
            _pageToolStrip.ToolTipText = "このパネルの中にアイコン（ツールボタン）をドラッグアンドドロップ可能です。Altキーを押しながら、アイコンを移動してください。";
            // 
            // mToolStripInPage
            // 
            mToolStripInPage.AllowItemReorder = true;
            mToolStripInPage.Dock = System.Windows.Forms.DockStyle.Fill;
            mToolStripInPage.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            mToolStripInPage.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            mToolStripInPage.Location = new System.Drawing.Point(0, 0);
            mToolStripInPage.Name = "mToolStripInPage";
            mToolStripInPage.Size = new System.Drawing.Size(470, 86);
            mToolStripInPage.TabIndex = 0;
            mToolStripInPage.Text = "toolStrip1";
            // 
            // _pageTextFirst
            // 
            _pageTextFirst.Controls.Add(_rTextFirst);
            _pageTextFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            _pageTextFirst.Keyword = "Text";
            _pageTextFirst.Location = new System.Drawing.Point(3, 28);
            _pageTextFirst.Name = "_pageTextFirst";
            _pageTextFirst.Size = new System.Drawing.Size(470, 243);
            _pageTextFirst.Text = "TextPage1";
            // 
            // _rTextFirst
            // 
            _rTextFirst.AcceptsTab = true;
            _rTextFirst.AllowDrop = true;
            _rTextFirst.AutoWordSelection = true;
            _rTextFirst.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _rTextFirst.ColorTrack = System.Drawing.SystemColors.HotTrack;
            _rTextFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            _rTextFirst.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            _rTextFirst.Location = new System.Drawing.Point(0, 0);
            _rTextFirst.Name = "_rTextFirst";
            _rTextFirst.Size = new System.Drawing.Size(470, 243);
            _rTextFirst.TabIndex = 0;
            _rTextFirst.Text = "";
            _rTextFirst.WordWrap = false;
            // 
            // mMenuStrip
            // 
            mMenuStrip.Dock = System.Windows.Forms.DockStyle.None;
            mMenuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            mMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuFile, mTSMenuContent, mTSMenuView, mTSMenuAppearance, mTSMenuSetting, mTSMenuHelp });
            mMenuStrip.Location = new System.Drawing.Point(0, 0);
            mMenuStrip.Name = "mMenuStrip";
            mMenuStrip.ShowItemToolTips = true;
            mMenuStrip.Size = new System.Drawing.Size(712, 24);
            mMenuStrip.TabIndex = 2;
            mMenuStrip.Text = "mMenuStrip";
            mMenuStrip.DoubleClick += new System.EventHandler(mToolStrip_DoubleClick);
            // 
            // mTSMenuFile
            // 
            mTSMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mTSMenuSFOpenBinary,
            toolStripSeparator8,
            mTSMenuSFSaveBinary,
            toolStripSeparator10,
            mTSMenuSFPrint,
            toolStripSeparator1,
            mTSMenuSFClose});
            mTSMenuFile.Name = "mTSMenuFile";
            mTSMenuFile.Size = new System.Drawing.Size(66, 20);
            mTSMenuFile.Text = "ファイル(&F)";
            // 
            // mTSMenuSFOpenBinary
            // 
            mTSMenuSFOpenBinary.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSMenuSFOpenBinary.Name = "mTSMenuSFOpenBinary";
            mTSMenuSFOpenBinary.Size = new System.Drawing.Size(176, 22);
            mTSMenuSFOpenBinary.Text = "設定ファイルを開く(&O)";
            mTSMenuSFOpenBinary.Click += new System.EventHandler(EventmTSMenuSFOpenBinary_Click);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(173, 6);
            // 
            // mTSMenuSFSaveBinary
            // 
            mTSMenuSFSaveBinary.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSMenuSFSaveBinary.Name = "mTSMenuSFSaveBinary";
            mTSMenuSFSaveBinary.Size = new System.Drawing.Size(176, 22);
            mTSMenuSFSaveBinary.Text = "設定ファイルを保存(&S)";
            mTSMenuSFSaveBinary.Click += new System.EventHandler(EventmTSMenuSFSaveBinary_Click);
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(173, 6);
            // 
            // mTSMenuSFPrint
            // 
            mTSMenuSFPrint.Name = "mTSMenuSFPrint";
            mTSMenuSFPrint.Size = new System.Drawing.Size(176, 22);
            mTSMenuSFPrint.Text = "印刷(&P)";
            mTSMenuSFPrint.ToolTipText = "印刷プレビューを開きます";
            mTSMenuSFPrint.Click += new System.EventHandler(mTSMenuSFPrint_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(173, 6);
            // 
            // mTSMenuSFClose
            // 
            mTSMenuSFClose.Name = "mTSMenuSFClose";
            mTSMenuSFClose.Size = new System.Drawing.Size(176, 22);
            mTSMenuSFClose.Text = "終了(&X)";
            mTSMenuSFClose.Click += new System.EventHandler(EventmTSMenuSFClose);
            // 
            // mTSMenuContent
            // 
            mTSMenuContent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSCText, mTSMenuSCPic, mTSMenuSCMedia, mTSMenuSCWeb });
            mTSMenuContent.Name = "mTSMenuContent";
            mTSMenuContent.Size = new System.Drawing.Size(77, 20);
            mTSMenuContent.Text = "コンテンツ(&C)";
            // 
            // mTSMenuSCText
            // 
            mTSMenuSCText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSCCTextToMain });
            mTSMenuSCText.Name = "mTSMenuSCText";
            mTSMenuSCText.Size = new System.Drawing.Size(168, 22);
            mTSMenuSCText.Text = "テキストエディタ(&T)";
            mTSMenuSCText.DropDownOpening += new System.EventHandler(EventmTSMenuText_DropDownOpening);
            mTSMenuSCText.Click += new System.EventHandler(EventmTSMenuSCText_Click);
            // 
            // mTSMenuSCCTextToMain
            // 
            mTSMenuSCCTextToMain.Name = "mTSMenuSCCTextToMain";
            mTSMenuSCCTextToMain.Size = new System.Drawing.Size(152, 22);
            mTSMenuSCCTextToMain.Text = "Mainへ追加";
            mTSMenuSCCTextToMain.Click += new System.EventHandler(EventmTSMenuSCText_Click);
            // 
            // mTSMenuSCPic
            // 
            mTSMenuSCPic.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSCCPicToMain });
            mTSMenuSCPic.Name = "mTSMenuSCPic";
            mTSMenuSCPic.Size = new System.Drawing.Size(168, 22);
            mTSMenuSCPic.Text = "イメージローダー(&I)";
            mTSMenuSCPic.DropDownOpening += new System.EventHandler(EventmTSMenuText_DropDownOpening);
            mTSMenuSCPic.Click += new System.EventHandler(EventmTSMenuSCPic_Click);
            // 
            // mTSMenuSCCPicToMain
            // 
            mTSMenuSCCPicToMain.Name = "mTSMenuSCCPicToMain";
            mTSMenuSCCPicToMain.Size = new System.Drawing.Size(152, 22);
            mTSMenuSCCPicToMain.Text = "Mainへ追加";
            mTSMenuSCCPicToMain.Click += new System.EventHandler(EventmTSMenuSCPic_Click);
            // 
            // mTSMenuSCMedia
            // 
            mTSMenuSCMedia.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSCCMediaToMain });
            mTSMenuSCMedia.Name = "mTSMenuSCMedia";
            mTSMenuSCMedia.Size = new System.Drawing.Size(168, 22);
            mTSMenuSCMedia.Text = "メディアプレイヤー(&M)";
            mTSMenuSCMedia.DropDownOpening += new System.EventHandler(EventmTSMenuText_DropDownOpening);
            mTSMenuSCMedia.Click += new System.EventHandler(EventmTSMenuSCMedia_Click);
            // 
            // mTSMenuSCCMediaToMain
            // 
            mTSMenuSCCMediaToMain.Name = "mTSMenuSCCMediaToMain";
            mTSMenuSCCMediaToMain.Size = new System.Drawing.Size(152, 22);
            mTSMenuSCCMediaToMain.Text = "Mainへ追加";
            mTSMenuSCCMediaToMain.Click += new System.EventHandler(EventmTSMenuSCMedia_Click);
            // 
            // mTSMenuSCWeb
            // 
            mTSMenuSCWeb.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSCCWebToMain });
            mTSMenuSCWeb.Name = "mTSMenuSCWeb";
            mTSMenuSCWeb.Size = new System.Drawing.Size(168, 22);
            mTSMenuSCWeb.Text = "Webページ(&W)";
            mTSMenuSCWeb.DropDownOpening += new System.EventHandler(EventmTSMenuText_DropDownOpening);
            mTSMenuSCWeb.Click += new System.EventHandler(EventmTSMenuSCWeb_Click);
            // 
            // mTSMenuSCCWebToMain
            // 
            mTSMenuSCCWebToMain.Name = "mTSMenuSCCWebToMain";
            mTSMenuSCCWebToMain.Size = new System.Drawing.Size(152, 22);
            mTSMenuSCCWebToMain.Text = "Mainへ追加";
            mTSMenuSCCWebToMain.Click += new System.EventHandler(EventmTSMenuSCWeb_Click);
            // 
            // mTSMenuView
            // 
            mTSMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSVPlayList, mTSMenuSVFavorites, mTSMenuSVProperty, mTSMenuSVEventLog, mTSMenuSVToolStrip, mTSMenuSrchPage });
            mTSMenuView.Name = "mTSMenuView";
            mTSMenuView.Size = new System.Drawing.Size(57, 20);
            mTSMenuView.Text = "表示(&V)";
            // 
            // mTSMenuSVPlayList
            // 
            mTSMenuSVPlayList.Name = "mTSMenuSVPlayList";
            mTSMenuSVPlayList.Size = new System.Drawing.Size(201, 22);
            mTSMenuSVPlayList.Text = "プレイリスト(&P)";
            mTSMenuSVPlayList.ToolTipText = "メディアコンテンツのプレイリストを表示します";
            mTSMenuSVPlayList.Click += new System.EventHandler(EventmTSMenuPlayList_Click);
            // 
            // mTSMenuSVFavorites
            // 
            mTSMenuSVFavorites.Name = "mTSMenuSVFavorites";
            mTSMenuSVFavorites.Size = new System.Drawing.Size(201, 22);
            mTSMenuSVFavorites.Text = "お気に入り(&F)";
            mTSMenuSVFavorites.ToolTipText = "Webページのお気に入りを開きます";
            mTSMenuSVFavorites.Click += new System.EventHandler(EventmTSMenuSVFavorites_Click);
            // 
            // mTSMenuSVProperty
            // 
            mTSMenuSVProperty.Name = "mTSMenuSVProperty";
            mTSMenuSVProperty.Size = new System.Drawing.Size(201, 22);
            mTSMenuSVProperty.Text = "プロパティグリッド(&G)";
            mTSMenuSVProperty.ToolTipText = "SDockBayの詳細設定を行うページを開きます";
            mTSMenuSVProperty.Click += new System.EventHandler(EventmTSMenuSVProperty_Click);
            // 
            // mTSMenuSVEventLog
            // 
            mTSMenuSVEventLog.Name = "mTSMenuSVEventLog";
            mTSMenuSVEventLog.Size = new System.Drawing.Size(201, 22);
            mTSMenuSVEventLog.Text = "イベントログ(&L)";
            mTSMenuSVEventLog.ToolTipText = "開発者向けのイベントログを表示するページです";
            mTSMenuSVEventLog.Click += new System.EventHandler(EventmTSMenuSVEventLog_Click);
            // 
            // mTSMenuSVToolStrip
            // 
            mTSMenuSVToolStrip.Name = "mTSMenuSVToolStrip";
            mTSMenuSVToolStrip.Size = new System.Drawing.Size(201, 22);
            mTSMenuSVToolStrip.Text = "ツールストリップページ(&T)";
            mTSMenuSVToolStrip.ToolTipText = "ツールバーのアイコンを移動できるタブページを表示します";
            mTSMenuSVToolStrip.Click += new System.EventHandler(mTSMenuSVToolStrip_Click);
            // 
            // mTSMenuSrchPage
            // 
            mTSMenuSrchPage.Name = "mTSMenuSrchPage";
            mTSMenuSrchPage.Size = new System.Drawing.Size(201, 22);
            mTSMenuSrchPage.Text = "タブページ検索ダイアログ(&F)";
            mTSMenuSrchPage.ToolTipText = "タブページの位置を探すためのダイアログを表示します";
            mTSMenuSrchPage.Click += new System.EventHandler(mTSBtnSrchPage_Click);
            // 
            // mTSMenuAppearance
            // 
            mTSMenuAppearance.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSABlackAndWhite, mTSMenuSABlackAndBlack, mTSMenuSABlackAncBlack2, mTSMenuSAPowderBlue, mTSMenuSADarkSlateBlue, mTSMenuSASilverAndViolet, mTSMenuSASimple, mTSMenuSASystem, mTSMenuSADefault });
            mTSMenuAppearance.Name = "mTSMenuAppearance";
            mTSMenuAppearance.Size = new System.Drawing.Size(57, 20);
            mTSMenuAppearance.Text = "配色(&A)";
            // 
            // mTSMenuSABlackAndWhite
            // 
            mTSMenuSABlackAndWhite.Name = "mTSMenuSABlackAndWhite";
            mTSMenuSABlackAndWhite.Size = new System.Drawing.Size(154, 22);
            mTSMenuSABlackAndWhite.Text = "BlackAndWhite";
            mTSMenuSABlackAndWhite.Click += new System.EventHandler(EventAppBlackAndWhite_Click);
            // 
            // mTSMenuSABlackAndBlack
            // 
            mTSMenuSABlackAndBlack.Name = "mTSMenuSABlackAndBlack";
            mTSMenuSABlackAndBlack.Size = new System.Drawing.Size(154, 22);
            mTSMenuSABlackAndBlack.Text = "BlackAndBlack";
            mTSMenuSABlackAndBlack.Click += new System.EventHandler(EventAppBlackAndBlack_Click);
            // 
            // mTSMenuSABlackAncBlack2
            // 
            mTSMenuSABlackAncBlack2.Name = "mTSMenuSABlackAncBlack2";
            mTSMenuSABlackAncBlack2.Size = new System.Drawing.Size(154, 22);
            mTSMenuSABlackAncBlack2.Text = "BlackAndBlack2";
            mTSMenuSABlackAncBlack2.Click += new System.EventHandler(EventAppBlackAndBlack2_Click);
            // 
            // mTSMenuSAPowderBlue
            // 
            mTSMenuSAPowderBlue.Name = "mTSMenuSAPowderBlue";
            mTSMenuSAPowderBlue.Size = new System.Drawing.Size(154, 22);
            mTSMenuSAPowderBlue.Text = "PowderBlue";
            mTSMenuSAPowderBlue.Click += new System.EventHandler(EventAppPowderBlue_Click);
            // 
            // mTSMenuSADarkSlateBlue
            // 
            mTSMenuSADarkSlateBlue.Name = "mTSMenuSADarkSlateBlue";
            mTSMenuSADarkSlateBlue.Size = new System.Drawing.Size(154, 22);
            mTSMenuSADarkSlateBlue.Text = "DarkSlateBlue";
            mTSMenuSADarkSlateBlue.Click += new System.EventHandler(EventAppDarkSlateBlue_Click);
            // 
            // mTSMenuSASilverAndViolet
            // 
            mTSMenuSASilverAndViolet.Name = "mTSMenuSASilverAndViolet";
            mTSMenuSASilverAndViolet.Size = new System.Drawing.Size(154, 22);
            mTSMenuSASilverAndViolet.Text = "SilverAndViolet";
            mTSMenuSASilverAndViolet.Click += new System.EventHandler(EventAppSilverAndViolet_Click);
            // 
            // mTSMenuSASimple
            // 
            mTSMenuSASimple.Name = "mTSMenuSASimple";
            mTSMenuSASimple.Size = new System.Drawing.Size(154, 22);
            mTSMenuSASimple.Text = "Simple";
            mTSMenuSASimple.Click += new System.EventHandler(EventAppSimple_Click);
            // 
            // mTSMenuSASystem
            // 
            mTSMenuSASystem.Name = "mTSMenuSASystem";
            mTSMenuSASystem.Size = new System.Drawing.Size(154, 22);
            mTSMenuSASystem.Text = "System";
            mTSMenuSASystem.Click += new System.EventHandler(EventAppSystem_Click);
            // 
            // mTSMenuSADefault
            // 
            mTSMenuSADefault.Name = "mTSMenuSADefault";
            mTSMenuSADefault.Size = new System.Drawing.Size(154, 22);
            mTSMenuSADefault.Text = "Default";
            mTSMenuSADefault.Click += new System.EventHandler(EventAppDefault_Click);
            // 
            // mTSMenuSetting
            // 
            mTSMenuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSSMHover, ツールバーのストレッチToolStripMenuItem, mTSMenuResetTS, mTSMenuSSMaxPageCount });
            mTSMenuSetting.Name = "mTSMenuSetting";
            mTSMenuSetting.Size = new System.Drawing.Size(56, 20);
            mTSMenuSetting.Text = "設定(&S)";
            // 
            // mTSMenuSSMHover
            // 
            mTSMenuSSMHover.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSSSMHoverTime, mTSMenuSSSMHoverSize });
            mTSMenuSSMHover.Name = "mTSMenuSSMHover";
            mTSMenuSSMHover.Size = new System.Drawing.Size(176, 22);
            mTSMenuSSMHover.Text = "Webのホーバーセレクト";
            mTSMenuSSMHover.Click += new System.EventHandler(mTSMenuSSMHover_Click);
            // 
            // mTSMenuSSSMHoverTime
            // 
            mTSMenuSSSMHoverTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            mTSMenuSSSMHoverTime.Items.AddRange(new object[] { "時間最短 (0.3sec)", "短く (0.7sec)", "時間通常 (1.2sec)", "長く (2.5sec)", "時間最長 (5sec)" });
            mTSMenuSSSMHoverTime.Name = "mTSMenuSSSMHoverTime";
            mTSMenuSSSMHoverTime.Size = new System.Drawing.Size(121, 20);
            // 
            // mTSMenuSSSMHoverSize
            // 
            mTSMenuSSSMHoverSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            mTSMenuSSSMHoverSize.Items.AddRange(new object[] { "範囲最小 (半径2)", "狭く (半径8)", "範囲通常 (半径16)", "広く (半径32）", "範囲最大 (半径64）" });
            mTSMenuSSSMHoverSize.Name = "mTSMenuSSSMHoverSize";
            mTSMenuSSSMHoverSize.Size = new System.Drawing.Size(121, 20);
            // 
            // ツールバーのストレッチToolStripMenuItem
            // 
            ツールバーのストレッチToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuTSToolStretch, mTSMenuTSWebStretch, mTSMenuTSMenuStretch });
            ツールバーのストレッチToolStripMenuItem.Name = "ツールバーのストレッチToolStripMenuItem";
            ツールバーのストレッチToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            ツールバーのストレッチToolStripMenuItem.Text = "ツールバーのストレッチ";
            // 
            // mTSMenuTSToolStretch
            // 
            mTSMenuTSToolStretch.Name = "mTSMenuTSToolStretch";
            mTSMenuTSToolStretch.Size = new System.Drawing.Size(143, 22);
            mTSMenuTSToolStretch.Text = "標準ツールバー";
            mTSMenuTSToolStretch.Click += new System.EventHandler(mTSMenuTSToolStretch_Click);
            // 
            // mTSMenuTSWebStretch
            // 
            mTSMenuTSWebStretch.Name = "mTSMenuTSWebStretch";
            mTSMenuTSWebStretch.Size = new System.Drawing.Size(143, 22);
            mTSMenuTSWebStretch.Text = "Webツールバー";
            mTSMenuTSWebStretch.Click += new System.EventHandler(mTSMenuTSToolStretch_Click);
            // 
            // mTSMenuTSMenuStretch
            // 
            mTSMenuTSMenuStretch.Name = "mTSMenuTSMenuStretch";
            mTSMenuTSMenuStretch.Size = new System.Drawing.Size(143, 22);
            mTSMenuTSMenuStretch.Text = "メニューバー";
            mTSMenuTSMenuStretch.Click += new System.EventHandler(mTSMenuTSToolStretch_Click);
            // 
            // mTSMenuResetTS
            // 
            mTSMenuResetTS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuResetTSTool, mTSMenuResetTSWeb });
            mTSMenuResetTS.Name = "mTSMenuResetTS";
            mTSMenuResetTS.Size = new System.Drawing.Size(176, 22);
            mTSMenuResetTS.Text = "ツールバーのリセット";
            // 
            // mTSMenuResetTSTool
            // 
            mTSMenuResetTSTool.Name = "mTSMenuResetTSTool";
            mTSMenuResetTSTool.Size = new System.Drawing.Size(143, 22);
            mTSMenuResetTSTool.Text = "標準ツールバー";
            mTSMenuResetTSTool.Click += new System.EventHandler(mTSMenuResetTSTool_Click);
            // 
            // mTSMenuResetTSWeb
            // 
            mTSMenuResetTSWeb.Name = "mTSMenuResetTSWeb";
            mTSMenuResetTSWeb.Size = new System.Drawing.Size(143, 22);
            mTSMenuResetTSWeb.Text = "Webツールバー";
            mTSMenuResetTSWeb.Click += new System.EventHandler(mTSMenuResetTSWeb_Click);
            // 
            // mTSMenuSSMaxPageCount
            // 
            mTSMenuSSMaxPageCount.Name = "mTSMenuSSMaxPageCount";
            mTSMenuSSMaxPageCount.Size = new System.Drawing.Size(176, 22);
            mTSMenuSSMaxPageCount.Text = "最大タブページ数";
            mTSMenuSSMaxPageCount.ToolTipText = "Webページ、テキストエディタ、イメージローダー、メディアローダー\r\nの合計ページ数を制限します。\r\n";
            mTSMenuSSMaxPageCount.Click += new System.EventHandler(mTSMenuSSMaxPageCount_Click);
            // 
            // mTSMenuHelp
            // 
            mTSMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSMenuSHTips, mTSMenuSHAbout });
            mTSMenuHelp.Name = "mTSMenuHelp";
            mTSMenuHelp.Size = new System.Drawing.Size(62, 20);
            mTSMenuHelp.Text = "ヘルプ(&H)";
            // 
            // mTSMenuSHTips
            // 
            mTSMenuSHTips.Name = "mTSMenuSHTips";
            mTSMenuSHTips.Size = new System.Drawing.Size(161, 22);
            mTSMenuSHTips.Text = "簡易Tips(&T)";
            mTSMenuSHTips.Click += new System.EventHandler(mTSMenuSHTips_Click);
            // 
            // mTSMenuSHAbout
            // 
            mTSMenuSHAbout.Name = "mTSMenuSHAbout";
            mTSMenuSHAbout.Size = new System.Drawing.Size(161, 22);
            mTSMenuSHAbout.Text = "バージョン情報(&A)...";
            mTSMenuSHAbout.Click += new System.EventHandler(mTSMenuSHAbout_Click);
            // 
            // mToolStripTool
            // 
            mToolStripTool.AllowItemReorder = true;
            mToolStripTool.Dock = System.Windows.Forms.DockStyle.None;
            mToolStripTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mTSBtnOpenBinary, mTSBtnSaveBinary, mTSBtnPrint, mTSSepTool1, mTSBtnText, mTSBtnPicture, mTSBtnMedia, mTSBtnSrchPage, mTSSepTool2, mTSBtnAutoDeserialize, mTSDrDBtnWebRes, mTSSepTool3 });
            mToolStripTool.Location = new System.Drawing.Point(0, 24);
            mToolStripTool.Name = "mToolStripTool";
            mToolStripTool.Size = new System.Drawing.Size(712, 25);
            mToolStripTool.Stretch = true;
            mToolStripTool.TabIndex = 3;
            mToolStripTool.DoubleClick += new System.EventHandler(mToolStrip_DoubleClick);
            // 
            // mTSBtnOpenBinary
            // 
            mTSBtnOpenBinary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnOpenBinary.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnOpenBinary.Name = "mTSBtnOpenBinary";
            mTSBtnOpenBinary.Size = new System.Drawing.Size(23, 22);
            mTSBtnOpenBinary.Text = "設定ファイルを開く";
            mTSBtnOpenBinary.Click += new System.EventHandler(EventmTSMenuSFOpenBinary_Click);
            // 
            // mTSBtnSaveBinary
            // 
            mTSBtnSaveBinary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnSaveBinary.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnSaveBinary.Name = "mTSBtnSaveBinary";
            mTSBtnSaveBinary.Size = new System.Drawing.Size(23, 22);
            mTSBtnSaveBinary.Text = "設定ファイルを保存";
            mTSBtnSaveBinary.Click += new System.EventHandler(EventmTSMenuSFSaveBinary_Click);
            // 
            // mTSBtnPrint
            // 
            mTSBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnPrint.Name = "mTSBtnPrint";
            mTSBtnPrint.Size = new System.Drawing.Size(23, 22);
            mTSBtnPrint.Text = "印刷";
            mTSBtnPrint.ToolTipText = "印刷プレビューを開きます";
            mTSBtnPrint.Click += new System.EventHandler(mTSMenuSFPrint_Click);
            // 
            // mTSSepTool1
            // 
            mTSSepTool1.Name = "mTSSepTool1";
            mTSSepTool1.Size = new System.Drawing.Size(6, 25);
            // 
            // mTSBtnText
            // 
            mTSBtnText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnText.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnText.Name = "mTSBtnText";
            mTSBtnText.Size = new System.Drawing.Size(23, 22);
            mTSBtnText.Text = "新規テキストエディタ";
            mTSBtnText.Click += new System.EventHandler(EventmTSMenuSCText_Click);
            // 
            // mTSBtnPicture
            // 
            mTSBtnPicture.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnPicture.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnPicture.Name = "mTSBtnPicture";
            mTSBtnPicture.Size = new System.Drawing.Size(23, 22);
            mTSBtnPicture.Text = "新規イメージローダー";
            mTSBtnPicture.Click += new System.EventHandler(EventmTSMenuSCPic_Click);
            // 
            // mTSBtnMedia
            // 
            mTSBtnMedia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnMedia.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnMedia.Name = "mTSBtnMedia";
            mTSBtnMedia.Size = new System.Drawing.Size(23, 22);
            mTSBtnMedia.Text = "新規メディアプレイヤー";
            mTSBtnMedia.Click += new System.EventHandler(EventmTSMenuSCMedia_Click);
            // 
            // mTSBtnSrchPage
            // 
            mTSBtnSrchPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            mTSBtnSrchPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnSrchPage.Name = "mTSBtnSrchPage";
            mTSBtnSrchPage.Size = new System.Drawing.Size(23, 22);
            mTSBtnSrchPage.Text = "タブページを探す";
            mTSBtnSrchPage.ToolTipText = "タブページの位置を探すためのダイアログを起動します。";
            mTSBtnSrchPage.Click += new System.EventHandler(mTSBtnSrchPage_Click);
            // 
            // mTSSepTool2
            // 
            mTSSepTool2.Name = "mTSSepTool2";
            mTSSepTool2.Size = new System.Drawing.Size(6, 25);
            // 
            // mTSBtnAutoDeserialize
            // 
            mTSBtnAutoDeserialize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            mTSBtnAutoDeserialize.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSBtnAutoDeserialize.Name = "mTSBtnAutoDeserialize";
            mTSBtnAutoDeserialize.Size = new System.Drawing.Size(89, 22);
            mTSBtnAutoDeserialize.Text = "AutoDeserialize";
            mTSBtnAutoDeserialize.ToolTipText = "このボタンが押されているとき、自動的にアプリケーションの設定・状態を保存、復元します。";
            mTSBtnAutoDeserialize.Click += new System.EventHandler(mTSBtnAutoDeserialize_Click);
            // 
            // mTSDrDBtnWebRes
            // 
            mTSDrDBtnWebRes.ImageTransparentColor = System.Drawing.Color.Magenta;
            mTSDrDBtnWebRes.Name = "mTSDrDBtnWebRes";
            mTSDrDBtnWebRes.Size = new System.Drawing.Size(98, 22);
            mTSDrDBtnWebRes.Text = "WebRestoration";
            mTSDrDBtnWebRes.ToolTipText = "前回終了時にWebコンテンツが展開されていた場合に表示されます。\r\nこのボタンをクリックして、どのWebPageを再ロードするか、選択可能です。";
            mTSDrDBtnWebRes.Visible = false;
            // 
            // mTSSepTool3
            // 
            mTSSepTool3.Name = "mTSSepTool3";
            mTSSepTool3.Size = new System.Drawing.Size(6, 25);
            // 
            // SDockMMBMainForm
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(712, 506);
            Controls.Add(mToolStripContainer);
            Controls.Add(mStatusStrip);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "SDockMMBMainForm";
            Text = "SDock.MMB 1.0";
            mToolStripWeb.ResumeLayout(false);
            mToolStripWeb.PerformLayout();
            mStatusStrip.ResumeLayout(false);
            mStatusStrip.PerformLayout();
            mToolStripContainer.ContentPanel.ResumeLayout(false);
            mToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            mToolStripContainer.TopToolStripPanel.PerformLayout();
            mToolStripContainer.ResumeLayout(false);
            mToolStripContainer.PerformLayout();
            sDockBay.MainPane.ResumeLayout(false);
            sDockBay.ResumeLayout(false);
            sDockPane1.ResumeLayout(false);
            _pageProperties.ResumeLayout(false);
            sDockPane2.ResumeLayout(false);
            _pageEventLog.ResumeLayout(false);
            _pageToolStrip.ResumeLayout(false);
            _pageToolStrip.PerformLayout();
            _pageTextFirst.ResumeLayout(false);
            mMenuStrip.ResumeLayout(false);
            mMenuStrip.PerformLayout();
            mToolStripTool.ResumeLayout(false);
            mToolStripTool.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
