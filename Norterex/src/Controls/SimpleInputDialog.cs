/*
 * Shows a fixed-size dialog with one limited text box, OK and Cancel. OK closes the dialog only
 * when the box's checker accepts the text and otherwise puts focus back in the box; Cancel, or
 * Escape through CancelButton, closes it with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// 一行の文字を入力させるダイアログ。OKはBoxのチェックを通ったときだけ閉じる
    /// </summary>
    public class SimpleInputDialog : Form
    {
        private TextBoxWithValueLimit _box;
        private Button _ok;
        private Button _cancel;

        public SimpleInputDialog()
        {
            _box = new TextBoxWithValueLimit();
            _box.SetBounds(8, 8, 200, 19);
            _ok = new Button();
            _ok.Text = "OK";
            // OK has no DialogResult of its own, so pressing it does not close the form; _ok_Click
            // decides.
            _ok.SetBounds(52, 36, 75, 23);
            _ok.Click += new EventHandler(_ok_Click);
            _cancel = new Button();
            _cancel.Text = "キャンセル";
            _cancel.SetBounds(133, 36, 75, 23);
            _cancel.DialogResult = DialogResult.Cancel;
            // Escape presses the Cancel button.
            this.CancelButton = _cancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(216, 67);
            this.Controls.AddRange(new Control[] { _box, _ok, _cancel });
        }

        /// <summary>入力欄</summary>
        public TextBoxWithValueLimit Box
        {
            get { return _box; }
        }

        /// <summary>入力された文字</summary>
        public string TextValue
        {
            get { return _box.Text; }
        }

        public void SetInitText(string text)
        {
            _box.SetInitText(text);
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            if (_box.Checker.CheckText())
            {
                // Setting DialogResult closes a modal form with that result.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // The dialog stays open so the text can be corrected.
                _box.Focus();
            }
        }
    }
}
