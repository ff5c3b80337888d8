/*
 * Shows a small fixed-size window, centered on screen, with one centered line of status text. The
 * first assignment to StatusText builds and shows the form. Later assignments only change the
 * label and repaint it. Close disposes the form and clears both fields, so the next assignment
 * builds a new form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDockMMB
{
    /// <summary>
    /// 起動中に表示するスプラッシュウインドウ。StatusText を設定すると表示され、Close で閉じます。
    /// </summary>
    public static class SplashWindow
    {
        private static Form sForm;
        private static Label sLabel;

        public static string StatusText
        {
            get { return sLabel == null ? "" : sLabel.Text; }
            set
            {
                if (sForm == null)
                {
                    sForm = new Form();
                    sForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    sForm.ControlBox = false;
                    sForm.ShowInTaskbar = false;
                    sForm.StartPosition = FormStartPosition.CenterScreen;
                    sForm.ClientSize = new Size(300, 60);
                    sForm.Text = "SDock.MMB";
                    sLabel = new Label();
                    sLabel.Dock = DockStyle.Fill;
                    sLabel.TextAlign = ContentAlignment.MiddleCenter;
                    sForm.Controls.Add(sLabel);
                    sForm.Show();
                }
                sLabel.Text = value;
                // Refresh repaints right away instead of waiting for a queued paint message, so
                // each new status text appears at once.
                sForm.Refresh();
            }
        }

        public static void Close()
        {
            if (sForm != null)
            {
                sForm.Dispose();
                sForm = null;
                sLabel = null;
            }
        }
    }
}
