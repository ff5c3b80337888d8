/*
 * A modal dialog around a ColorEditorEx. Set Color before showing it and read Color after an OK
 * result; the property passes straight through to the editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norterex.Controls;

namespace SDockMMB
{
    /// <summary>
    /// ColorEditorEx で色を選ぶダイアログ
    /// </summary>
    public class ColorPickerEx : Form
    {
        private ColorEditorEx _editor;

        public ColorPickerEx()
        {
            Text = "色の選択";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            _editor = new ColorEditorEx();
            _editor.Location = new Point(8, 8);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = "キャンセル";
            cancel.DialogResult = DialogResult.Cancel;
            // The size follows the editor: an 8-pixel margin on each side, and 47 = 8 above + 8
            // gap + 23 button + 8 below. Cancel ends 8 pixels from the right, with OK 8 pixels to
            // its left.
            ClientSize = new Size(_editor.Width + 16, _editor.Height + 47);
            ok.SetBounds(ClientSize.Width - 166, _editor.Bottom + 8, 75, 23);
            cancel.SetBounds(ClientSize.Width - 83, _editor.Bottom + 8, 75, 23);
            Controls.AddRange(new Control[] { _editor, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Color Color
        {
            get { return _editor.Color; }
            set { _editor.Color = value; }
        }
    }
}
