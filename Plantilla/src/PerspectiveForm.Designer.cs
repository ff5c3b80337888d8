namespace Plantilla
{
    partial class PerspectiveForm
    {
        /// <summary>
        /// 必要なコンサイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip ssBar;
        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem msVersion;
        private System.Windows.Forms.ToolStrip tsPerspective;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsiShowView;
        private System.Windows.Forms.ContextMenuStrip cmShowView;
        public System.Windows.Forms.ToolStripContainer tsContainer;
        private System.Windows.Forms.ToolStripMenuItem msFile;
        private System.Windows.Forms.ToolStripMenuItem msNew;
        private System.Windows.Forms.ToolStripMenuItem msOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem msSave;
        private System.Windows.Forms.ToolStripMenuItem msSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem msExit;
        private System.Windows.Forms.ToolStripMenuItem msTool;
        private System.Windows.Forms.ToolStripMenuItem msOption;
        private System.Windows.Forms.ToolStripMenuItem msHelp;
        private System.Windows.Forms.ToolStripMenuItem msContents;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbNew;
        private System.Windows.Forms.ToolStripButton tsbOpen;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.ToolStripMenuItem プロジェクト形式で保存テストToolStripMenuItem;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true。それ以外の場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerspectiveForm));
            this.ssBar = new System.Windows.Forms.StatusStrip();
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.msFile = new System.Windows.Forms.ToolStripMenuItem();
            this.msNew = new System.Windows.Forms.ToolStripMenuItem();
            this.msOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.msSave = new System.Windows.Forms.ToolStripMenuItem();
            this.msSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.msExit = new System.Windows.Forms.ToolStripMenuItem();
            this.プロジェクト形式で保存テストToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiShowView = new System.Windows.Forms.ToolStripMenuItem();
            this.msTool = new System.Windows.Forms.ToolStripMenuItem();
            this.msOption = new System.Windows.Forms.ToolStripMenuItem();
            this.msHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.msContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.msVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsContainer = new System.Windows.Forms.ToolStripContainer();
            this.cmShowView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsPerspective = new System.Windows.Forms.ToolStrip();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.msMain.SuspendLayout();
            this.tsContainer.TopToolStripPanel.SuspendLayout();
            this.tsContainer.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // ssBar
            // 
            this.ssBar.Location = new System.Drawing.Point(0, 372);
            this.ssBar.Name = "ssBar";
            this.ssBar.Size = new System.Drawing.Size(532, 22);
            this.ssBar.TabIndex = 0;
            this.ssBar.Text = "statusStrip1";
            // 
            // msMain
            // 
            this.msMain.Dock = System.Windows.Forms.DockStyle.None;
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msFile,
            this.toolStripMenuItem1,
            this.msTool,
            this.msHelp});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(532, 24);
            this.msMain.TabIndex = 1;
            this.msMain.Text = "menuStrip1";
            // 
            // msFile
            // 
            this.msFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msNew,
            this.msOpen,
            this.toolStripSeparator3,
            this.msSave,
            this.msSaveAs,
            this.toolStripSeparator4,
            this.msExit,
            this.プロジェクト形式で保存テストToolStripMenuItem});
            this.msFile.Name = "msFile";
            this.msFile.Size = new System.Drawing.Size(66, 20);
            this.msFile.Text = "ファイル(&F)";
            // 
            // msNew
            // 
            this.msNew.Image = ((System.Drawing.Image)(resources.GetObject("msNew.Image")));
            this.msNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.msNew.Name = "msNew";
            this.msNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.msNew.Size = new System.Drawing.Size(217, 22);
            this.msNew.Text = "新規作成(&N)";
            this.msNew.Click += new System.EventHandler(this.msNew_Click);
            // 
            // msOpen
            // 
            this.msOpen.Image = ((System.Drawing.Image)(resources.GetObject("msOpen.Image")));
            this.msOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.msOpen.Name = "msOpen";
            this.msOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.msOpen.Size = new System.Drawing.Size(217, 22);
            this.msOpen.Text = "開く(&O)";
            this.msOpen.Click += new System.EventHandler(this.msOpen_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(214, 6);
            // 
            // msSave
            // 
            this.msSave.Image = ((System.Drawing.Image)(resources.GetObject("msSave.Image")));
            this.msSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.msSave.Name = "msSave";
            this.msSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.msSave.Size = new System.Drawing.Size(217, 22);
            this.msSave.Text = "上書き保存(&S)";
            this.msSave.Click += new System.EventHandler(this.msSave_Click);
            // 
            // msSaveAs
            // 
            this.msSaveAs.Name = "msSaveAs";
            this.msSaveAs.Size = new System.Drawing.Size(217, 22);
            this.msSaveAs.Text = "名前を付けて保存(&A)";
            this.msSaveAs.Click += new System.EventHandler(this.msSaveAs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(214, 6);
            // 
            // msExit
            // 
            this.msExit.Name = "msExit";
            this.msExit.Size = new System.Drawing.Size(217, 22);
            this.msExit.Text = "終了(&X)";
            this.msExit.Click += new System.EventHandler(this.msExit_Click);
            // 
            // プロジェクト形式で保存テストToolStripMenuItem
            // 
            this.プロジェクト形式で保存テストToolStripMenuItem.Name = "プロジェクト形式で保存テストToolStripMenuItem";
            this.プロジェクト形式で保存テストToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.プロジェクト形式で保存テストToolStripMenuItem.Text = "プロジェクト形式で保存（テスト）";
            this.プロジェクト形式で保存テストToolStripMenuItem.Visible = false;
            this.プロジェクト形式で保存テストToolStripMenuItem.Click += new System.EventHandler(this.プロジェクト形式で保存テストToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiShowView});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(57, 20);
            this.toolStripMenuItem1.Text = "表示(&V)";
            // 
            // tsiShowView
            // 
            this.tsiShowView.Name = "tsiShowView";
            this.tsiShowView.Size = new System.Drawing.Size(129, 22);
            this.tsiShowView.Text = "ビューを表示";
            // 
            // msTool
            // 
            this.msTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msOption});
            this.msTool.Name = "msTool";
            this.msTool.Size = new System.Drawing.Size(61, 20);
            this.msTool.Text = "ツール(&T)";
            // 
            // msOption
            // 
            this.msOption.Name = "msOption";
            this.msOption.Size = new System.Drawing.Size(129, 22);
            this.msOption.Text = "オプション(&O)";
            this.msOption.Click += new System.EventHandler(this.msOption_Click);
            // 
            // msHelp
            // 
            this.msHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msContents,
            this.toolStripSeparator10,
            this.msVersion});
            this.msHelp.Name = "msHelp";
            this.msHelp.Size = new System.Drawing.Size(62, 20);
            this.msHelp.Text = "ヘルプ(&H)";
            // 
            // msContents
            // 
            this.msContents.Name = "msContents";
            this.msContents.Size = new System.Drawing.Size(161, 22);
            this.msContents.Text = "ヘルプ表示(&H)";
            this.msContents.Click += new System.EventHandler(this.msContents_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(158, 6);
            // 
            // msVersion
            // 
            this.msVersion.Name = "msVersion";
            this.msVersion.Size = new System.Drawing.Size(161, 22);
            this.msVersion.Text = "バージョン情報(&A)...";
            this.msVersion.Click += new System.EventHandler(this.msVersion_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(171, 6);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(158, 6);
            // 
            // tsContainer
            // 
            // 
            // tsContainer.ContentPanel
            // 
            this.tsContainer.ContentPanel.ContextMenuStrip = this.cmShowView;
            this.tsContainer.ContentPanel.Size = new System.Drawing.Size(532, 323);
            this.tsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsContainer.Location = new System.Drawing.Point(0, 0);
            this.tsContainer.Name = "tsContainer";
            this.tsContainer.Size = new System.Drawing.Size(532, 372);
            this.tsContainer.TabIndex = 2;
            this.tsContainer.Text = "toolStripContainer1";
            // 
            // tsContainer.TopToolStripPanel
            // 
            this.tsContainer.TopToolStripPanel.AutoSize = false;
            this.tsContainer.TopToolStripPanel.Controls.Add(this.msMain);
            this.tsContainer.TopToolStripPanel.Controls.Add(this.tsMain);
            this.tsContainer.TopToolStripPanel.Controls.Add(this.tsPerspective);
            // 
            // cmShowView
            // 
            this.cmShowView.Name = "cmShowView";
            this.cmShowView.Size = new System.Drawing.Size(61, 4);
            // 
            // tsMain
            // 
            this.tsMain.Dock = System.Windows.Forms.DockStyle.None;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.tsbSave,
            this.toolStripSeparator2,
            this.tsbHelp});
            this.tsMain.Location = new System.Drawing.Point(3, 24);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(110, 25);
            this.tsMain.TabIndex = 4;
            // 
            // tsbNew
            // 
            this.tsbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNew.Image = ((System.Drawing.Image)(resources.GetObject("tsbNew.Image")));
            this.tsbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Size = new System.Drawing.Size(23, 22);
            this.tsbNew.Text = "新規作成(&N)";
            this.tsbNew.Click += new System.EventHandler(this.msNew_Click);
            // 
            // tsbOpen
            // 
            this.tsbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbOpen.Image")));
            this.tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new System.Drawing.Size(23, 22);
            this.tsbOpen.Text = "開く(&O)";
            this.tsbOpen.Click += new System.EventHandler(this.msOpen_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "上書き保存(&S)";
            this.tsbSave.Click += new System.EventHandler(this.msSave_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbHelp
            // 
            this.tsbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tsbHelp.Image")));
            this.tsbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Size = new System.Drawing.Size(23, 22);
            this.tsbHelp.Text = "ヘルプ(&L)";
            this.tsbHelp.Click += new System.EventHandler(this.msContents_Click);
            // 
            // tsPerspective
            // 
            this.tsPerspective.Dock = System.Windows.Forms.DockStyle.None;
            this.tsPerspective.Location = new System.Drawing.Point(113, 24);
            this.tsPerspective.Name = "tsPerspective";
            this.tsPerspective.Size = new System.Drawing.Size(111, 25);
            this.tsPerspective.TabIndex = 3;
            // 
            // PerspectiveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 394);
            this.Controls.Add(this.tsContainer);
            this.Controls.Add(this.ssBar);
            this.MainMenuStrip = this.msMain;
            this.Name = "PerspectiveForm";
            this.Text = "IL";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PerspectiveForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PerspectiveForm_FormClosing);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.tsContainer.TopToolStripPanel.ResumeLayout(false);
            this.tsContainer.TopToolStripPanel.PerformLayout();
            this.tsContainer.ResumeLayout(false);
            this.tsContainer.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
