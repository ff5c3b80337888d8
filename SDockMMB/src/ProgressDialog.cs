/*
 * A small borderless progress window: a bar scaled to 0–200 with a status string drawn under it.
 * Callers show it with Show, then update it through SetProgress, AddProgress and StatusText, each
 * of which repaints at once so changes appear while the caller is still busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SDockMMB
{
	/// <summary>
	/// 進行状況ダイアログ
	/// </summary>
	public class ProgressDialog : Form
	{

		#region メンバコントロール関連

		private System.ComponentModel.IContainer components;
		private ProgressBar progressBar1;
		#endregion


		#region 埋め込みコントロール類の宣言と起動時表示関連
		/// <summary>
		/// 破棄する前に行う後始末
		/// </summary>
		/// <param name="disposing">リソースを破棄する場合は true、破棄しない場合は false。</param>
		/// 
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
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();

			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 12);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(268, 17);
			this.progressBar1.TabIndex = 0;
			// 
			// ProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 61);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressDialog";
			this.ResumeLayout(false);

		}
		#endregion

		string text = "";

		public ProgressDialog()
		{
			InitializeComponent();
			// Null caption leaves the title bar empty.
			this.Text = null;
			// Rates map onto 200 steps rather than the default 100.
			this.progressBar1.Maximum = 200;

		}

		/// <summary>
		/// 進行度とともに表示する文字列
		/// </summary>
		public string StatusText
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				// Refresh repaints at once, since OnPaint draws the text.
				this.Refresh();
			}
		}

		/// <summary>
		/// 進行度とともに表示する文字列を描画する
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Point p = new Point(12, 35);
			// Drawn just below the bar, which ends at y=29.
			e.Graphics.DrawString(text, Font, Brushes.Black, p);

		}



		/// <summary>
		/// 進行度を設定する
		/// </summary>
		/// <param name="rate"></param>
		public void SetProgress(double rate)
		{
			// Rate is clamped to 0..1: 0.37 gives 74 of 200, and 1.5 gives 200.
			double r = Math.Max(0.0, Math.Min(1.0, rate));
			this.progressBar1.Value = (int)(r * this.progressBar1.Maximum);

			progressBar1.Refresh();
		}

		/// <summary>
		///進行度を加える
		/// </summary>
		/// <param name="rate"></param>
		public void AddProgress(double rate)
		{
			double r = Math.Max(0.0, Math.Min(1.0, rate));
			// Each call advances at least one step: 0.001 gives 0.2, truncated to 0, then raised
			// to 1. The total is capped at Maximum.
			int d = Math.Max(1, (int)(r * this.progressBar1.Maximum));
			this.progressBar1.Value = Math.Min(progressBar1.Maximum, this.progressBar1.Value + d);

			progressBar1.Refresh();
		}

		/// <summary>
		/// 画面中央にプログレスダイアログを表示する
		/// </summary>
		/// <param name="owner"></param>
		public void Show(IWin32Window owner)
		{
			// The icon comes from the owner form, or from the top-level form holding the owner
			// control.
			if (owner is Form)
			{
				this.Icon = (owner as Form).Icon;
			}
			else if ((owner as Control).TopLevelControl is Form)
			{
				this.Icon = ((owner as Control).TopLevelControl as Form).Icon;
			}
			this.ShowIcon = false;

			this.ShowInTaskbar = false;

			this.StartPosition = FormStartPosition.CenterScreen;

			this.progressBar1.Value = 0;

			// Called without the owner, so owner is used only for the icon.
			base.Show();

		}

	}

}
