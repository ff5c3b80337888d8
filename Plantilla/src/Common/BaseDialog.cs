/*
 * Defines a plain dialog base form with a fixed 3D border, no control box, icon or taskbar entry,
 * centered on its parent, so derived dialogs start from that look.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Plantilla.Common
{
    public class BaseDialog : Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        public BaseDialog()
        {
            // Applies those window settings before any derived constructor body runs.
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
            // BaseDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Name = "BaseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "BaseDialog";
            this.ResumeLayout(false);
        }
    }
}
