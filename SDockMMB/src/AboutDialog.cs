/*
 * A fixed-size modal dialog that shows the product line and the version of the assembly containing
 * this class.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SDockMMB
{
    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public class AboutDialog : Form
    {
        public AboutDialog()
        {
            Text = "バージョン情報";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 110);
            Label lbl = new Label();
            lbl.SetBounds(12, 12, 256, 50);
            lbl.Text = "SDock.MMB 1.0" + Environment.NewLine + "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(193, 75, 75, 23);
            Controls.AddRange(new Control[] { lbl, ok });
            // OK serves as both the accept and the cancel button, so Enter and Esc each close the
            // dialog with DialogResult.OK.
            AcceptButton = CancelButton = ok;
        }
    }
}
