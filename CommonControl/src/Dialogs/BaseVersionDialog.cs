using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CommonControl.Dialogs
{
    /// <summary>
    /// 実行中のアプリケーションの名前、バージョン、著作権、説明を表示するダイアログです。
    /// </summary>
    public class BaseVersionDialog : Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        protected Label label1;
        protected Label label2;
        protected Label label3;
        protected Label label4;
        protected Button btnOk;

        public BaseVersionDialog()
        {
            InitializeComponent();

            // GetEntryAssembly can return null, for example under a host that was not started from
            // a managed executable; the assembly that called this constructor is used instead.
            Assembly asm = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            object[] copyright = asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            object[] description = asm.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            this.Text = Application.ProductName + " のバージョン情報";
            this.label1.Text = Application.ProductName;
            this.label2.Text = "バージョン " + Application.ProductVersion;
            // A missing attribute leaves the label empty instead of throwing an exception.
            this.label3.Text = copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : "";
            this.label4.Text = description.Length > 0 ? ((AssemblyDescriptionAttribute)description[0]).Description : "";
        }

        /// <summary>親フォームのアイコンを表示します。</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // With no owner, or an owner that has no icon, the picture stays empty.
            if (this.Owner != null && this.Owner.Icon != null)
            {
                this.pictureBox1.Image = this.Owner.Icon.ToBitmap();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.btnOk = new Button();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(100, 100);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font(this.Font, FontStyle.Bold);
            this.label1.Location = new Point(123, 12);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(123, 36);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(123, 58);
            this.label3.Name = "label3";
            this.label3.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.BorderStyle = BorderStyle.Fixed3D;
            this.label4.Location = new Point(123, 84);
            this.label4.Name = "label4";
            this.label4.Size = new Size(291, 150);
            this.label4.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(312, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // BaseVersionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(426, 285);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseVersionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
