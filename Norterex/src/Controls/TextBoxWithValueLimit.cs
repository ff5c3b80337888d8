/*
 * A text box that validates its text when Enter or Tab is pressed: valid text is remembered and
 * focus moves on, and invalid text is replaced by the last accepted value.
 */
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// 入力チェック付きのTextBox。Enter/Tabで、正しければ次へ移り、誤りなら最後に受け付けた文字に戻す
    /// </summary>
    public class TextBoxWithValueLimit : TextBox, ICorrectTextChecker
    {
        private string _lastText = "";
        private CorrectTextCheker _checker;

        public TextBoxWithValueLimit()
        {
            _checker = new CorrectTextCheker(this);
        }

        public string InitText
        {
            get { return _lastText; }
            set { _lastText = value; }
        }

        public string CurrentText
        {
            get { return base.Text; }
        }

        public CorrectTextCheker Checker
        {
            get { return _checker; }
        }

        public Control ControlForToolTip
        {
            get { return this; }
        }

        public void SetInitText(string text)
        {
            base.Text = text;
            _lastText = text;
        }

        /// <summary>
        /// Accepts whatever is currently shown as the fallback value, without changing the text.
        /// </summary>
        public void SetInitText()
        {
            _lastText = base.Text;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            if (k != Keys.Enter && k != Keys.Tab)
            {
                return base.ProcessDialogKey(keyData);
            }
            // On failure the base handler is skipped and false is returned, so focus stays here
            // with the restored text selected.
            if (!_checker.CheckText())
            {
                base.Text = _lastText;
                SelectAll();
                return false;
            }
            _lastText = base.Text;
            // Enter is turned into Tab with only Shift kept, so Shift+Enter moves backward like
            // Shift+Tab, and Ctrl or Alt are dropped.
            return base.ProcessDialogKey((keyData & Keys.Shift) | Keys.Tab);
        }
    }
}
