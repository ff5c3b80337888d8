namespace Plantilla.Dialogs.Options
{
    partial class AppConfigPanel
    {
        /// <summary>必要なデザイナ変数です。</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>デザイナ サポートに必要なメソッドです。</summary>
        private void InitializeComponent()
        {
            this.perspectiveList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkSilverAndCiolet = new System.Windows.Forms.RadioButton();
            this.chkBlackAndBlack = new System.Windows.Forms.RadioButton();
            this.chkDefault = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // perspectiveList
            // 
            this.perspectiveList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.perspectiveList.FullRowSelect = true;
            this.perspectiveList.GridLines = true;
            this.perspectiveList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.perspectiveList.LabelEdit = true;
            this.perspectiveList.Location = new System.Drawing.Point(34, 26);
            this.perspectiveList.MultiSelect = false;
            this.perspectiveList.Name = "perspectiveList";
            this.perspectiveList.Size = new System.Drawing.Size(231, 91);
            this.perspectiveList.TabIndex = 0;
            this.toolTip.SetToolTip(this.perspectiveList, "パースペクティブ名を入力して下さい。最大５つまで設定できます。");
            this.perspectiveList.UseCompatibleStateImageBehavior = false;
            this.perspectiveList.View = System.Windows.Forms.View.Details;
            this.perspectiveList.Validating += new System.ComponentModel.CancelEventHandler(this.perspectiveList_Validating);
            this.perspectiveList.Enter += new System.EventHandler(this.perspectiveList_Enter);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "パースペクティブ名";
            this.columnHeader1.Width = 224;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "パースペクティブを最大５つまで設定できます";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkSilverAndCiolet);
            this.groupBox1.Controls.Add(this.chkBlackAndBlack);
            this.groupBox1.Controls.Add(this.chkDefault);
            this.groupBox1.Location = new System.Drawing.Point(22, 132);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(243, 85);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "デザインの変更";
            // 
            // chkSilverAndCiolet
            // 
            this.chkSilverAndCiolet.AutoSize = true;
            this.chkSilverAndCiolet.Location = new System.Drawing.Point(13, 62);
            this.chkSilverAndCiolet.Name = "chkSilverAndCiolet";
            this.chkSilverAndCiolet.Size = new System.Drawing.Size(102, 16);
            this.chkSilverAndCiolet.TabIndex = 2;
            this.chkSilverAndCiolet.Text = "SilverAndViolet";
            this.toolTip.SetToolTip(this.chkSilverAndCiolet, "画面のスタイルを変更します。");
            this.chkSilverAndCiolet.UseVisualStyleBackColor = true;
            this.chkSilverAndCiolet.CheckedChanged += new System.EventHandler(this.common_CheckedChanged);
            // 
            // chkBlackAndBlack
            // 
            this.chkBlackAndBlack.AutoSize = true;
            this.chkBlackAndBlack.Location = new System.Drawing.Point(13, 40);
            this.chkBlackAndBlack.Name = "chkBlackAndBlack";
            this.chkBlackAndBlack.Size = new System.Drawing.Size(101, 16);
            this.chkBlackAndBlack.TabIndex = 1;
            this.chkBlackAndBlack.Text = "BlackAndBlack";
            this.toolTip.SetToolTip(this.chkBlackAndBlack, "画面のスタイルを変更します。");
            this.chkBlackAndBlack.UseVisualStyleBackColor = true;
            this.chkBlackAndBlack.CheckedChanged += new System.EventHandler(this.common_CheckedChanged);
            // 
            // chkDefault
            // 
            this.chkDefault.AutoSize = true;
            this.chkDefault.Location = new System.Drawing.Point(13, 18);
            this.chkDefault.Name = "chkDefault";
            this.chkDefault.Size = new System.Drawing.Size(60, 16);
            this.chkDefault.TabIndex = 0;
            this.chkDefault.Text = "Default";
            this.toolTip.SetToolTip(this.chkDefault, "画面のスタイルを変更します。");
            this.chkDefault.UseVisualStyleBackColor = true;
            this.chkDefault.CheckedChanged += new System.EventHandler(this.common_CheckedChanged);
            // 
            // AppConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.perspectiveList);
            this.Name = "AppConfigPanel";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView perspectiveList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton chkBlackAndBlack;
        private System.Windows.Forms.RadioButton chkDefault;
        private System.Windows.Forms.RadioButton chkSilverAndCiolet;
    }
}
