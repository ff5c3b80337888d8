namespace SDockMMB
{
	partial class PictureLoader
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolPrev;
		private System.Windows.Forms.ToolStripButton toolNext;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolAutoSize;
		private Norterex.Controls.AutoScrollPanel autoScrollPanel1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// コントロールのレイアウトを行います。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureLoader));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolOpen = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolPrev = new System.Windows.Forms.ToolStripButton();
			this.toolNext = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolAutoSize = new System.Windows.Forms.ToolStripButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.autoScrollPanel1 = new Norterex.Controls.AutoScrollPanel();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabel1,
			this.toolOpen,
			this.toolStripSeparator1,
			this.toolPrev,
			this.toolNext,
			this.toolStripSeparator2,
			this.toolAutoSize});
			this.toolStrip1.Location = new System.Drawing.Point(0, 275);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(300, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolOpen
			// 
			this.toolOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolOpen.Image")));
			this.toolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOpen.Name = "toolOpen";
			this.toolOpen.Size = new System.Drawing.Size(89, 22);
			this.toolOpen.Text = "画像の読み込み";
			this.toolOpen.Click += new System.EventHandler(this.toolOpen_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolPrev
			// 
			this.toolPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolPrev.Image = ((System.Drawing.Image)(resources.GetObject("toolPrev.Image")));
			this.toolPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolPrev.Name = "toolPrev";
			this.toolPrev.Size = new System.Drawing.Size(31, 22);
			this.toolPrev.Text = "前へ";
			this.toolPrev.Click += new System.EventHandler(this.toolPrev_Click);
			// 
			// toolNext
			// 
			this.toolNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
			this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolNext.Name = "toolNext";
			this.toolNext.Size = new System.Drawing.Size(31, 22);
			this.toolNext.Text = "次へ";
			this.toolNext.Click += new System.EventHandler(this.toolNext_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolAutoSize
			// 
			this.toolAutoSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolAutoSize.Image = ((System.Drawing.Image)(resources.GetObject("toolAutoSize.Image")));
			this.toolAutoSize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolAutoSize.Name = "toolAutoSize";
			this.toolAutoSize.Size = new System.Drawing.Size(54, 22);
			this.toolAutoSize.Text = "AutoSize";
			this.toolAutoSize.Click += new System.EventHandler(this.toolAutoSize_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Black;
			this.pictureBox1.Location = new System.Drawing.Point(0, 28);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(85, 49);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// autoScrollPanel1
			// 
			this.autoScrollPanel1.BackColor = System.Drawing.Color.Black;
			this.autoScrollPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoScrollPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.autoScrollPanel1.Location = new System.Drawing.Point(0, 0);
			this.autoScrollPanel1.Name = "autoScrollPanel1";
			this.autoScrollPanel1.Size = new System.Drawing.Size(300, 275);
			this.autoScrollPanel1.SuspendParent = null;
			this.autoScrollPanel1.TabIndex = 3;
			this.autoScrollPanel1.UseArrowInputDialog = false;
			this.autoScrollPanel1.UseArrowKeyScroll = true;
			this.autoScrollPanel1.UsePageKeyScroll = true;
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.AutoSize = false;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(9, 22);
			this.toolStripLabel1.Text = " ";
			// 
			// PictureLoader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.autoScrollPanel1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "PictureLoader";
			this.Size = new System.Drawing.Size(300, 300);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
