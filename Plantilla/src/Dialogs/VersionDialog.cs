/*
 * Version dialog built on BaseVersionDialog that repositions the inherited OK button, resizes the
 * inherited label4 and sets the client size to 426 by 318.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonControl.Dialogs;

namespace Plantilla.Dialogs
{
    public class VersionDialog : BaseVersionDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        public VersionDialog()
        {
            // Adjusts controls the base constructor has already run for, so the base must create
            // btnOk and label4 before this point.
            InitializeComponent();
        }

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
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(312, 283);
            // 
            // label4
            // 
            this.label4.Size = new Size(291, 176);
            // 
            // VersionDialog
            // 
            this.ClientSize = new Size(426, 318);
            this.Name = "VersionDialog";
            this.ResumeLayout(false);
        }
    }
}
