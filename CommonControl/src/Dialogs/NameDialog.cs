/*
 * Asks for a single name. The ShowDialog overload sets the prompt and the initial text, selects
 * that text so typing replaces it, and shows the dialog modally.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControl.Dialogs
{
    /// <summary>
    /// 名前を入力させるダイアログです。
    /// </summary>
    public class NameDialog : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox txtName;
        private Button btnOk;
        private Button btnCancel;

        public NameDialog()
        {
            InitializeComponent();
        }

        /// <summary>入力された名前です。</summary>
        public string InputName
        {
            // Returns the text box content even after Cancel, so the ShowDialog result decides
            // whether it counts.
            get { return txtName.Text; }
        }

        /// <summary>message を表示し、name を初期値として名前を入力させます。</summary>
        public DialogResult ShowDialog(IWin32Window owner, string message, string name)
        {
            label1.Text = message;
            txtName.Text = name;
            txtName.SelectAll();
            // Enter maps to OK and Escape to Cancel through AcceptButton and CancelButton; both
            // buttons close the dialog through their DialogResult.
            return ShowDialog(owner);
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
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 12);
            this.label1.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.Location = new Point(12, 32);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(260, 19);
            this.txtName.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(116, 62);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // NameDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 97);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NameDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "名前の入力";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
