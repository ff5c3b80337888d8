/*
 * Validates the owner's current text with an empty-text rule and a table of listed strings, each
 * marked allowed or forbidden and compared with or without case. CheckText returns true for valid
 * text. Otherwise it shows the error for two seconds under the owner's ControlForToolTip, using a
 * single ToolTip created on first use.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// ICorrectTextCheckerの入力文字を調べる。空文字の可否と、許す/許さない文字列の一覧で判定し、
    /// 誤りはControlForToolTipにツールチップで知らせる
    /// </summary>
    public class CorrectTextCheker
    {
        private ICorrectTextChecker _owner;
        private Dictionary<string, bool> _allow = new Dictionary<string, bool>();
        private Dictionary<string, bool> _ignoreCase = new Dictionary<string, bool>();
        private bool _acceptEmpty = true;
        private ToolTip _tip;

        public CorrectTextCheker(ICorrectTextChecker owner)
        {
            _owner = owner;
        }

        /// <summary>空文字を受け付けるか</summary>
        public bool AcceptEmpty
        {
            get { return _acceptEmpty; }
            set { _acceptEmpty = value; }
        }

        /// <summary>
        /// textを許す(allow)か許さないかを登録する。許す文字列が一つでもあれば、入力はそのどれかでなければならない
        /// </summary>
        public void SetLimit(string text, bool allow, bool ignoreCase)
        {
            // Registering the same text again replaces both its allow flag and its case flag.
            _allow[text] = allow;
            _ignoreCase[text] = ignoreCase;
        }

        /// <summary>現在の文字が正しければtrue。誤りならツールチップを出してfalse</summary>
        public bool CheckText()
        {
            string s = _owner.CurrentText ?? "";
            string error = null;
            bool hasAllow = false, allowed = false;
            foreach (KeyValuePair<string, bool> l in _allow)
            {
                // Example: input "ABC" matches the listed "abc" only if that entry was registered
                // with ignoreCase true.
                bool same = string.Compare(s, l.Key, _ignoreCase[l.Key]) == 0;
                hasAllow |= l.Value;
                allowed |= l.Value && same;
                // A forbidden match sets the error but the loop keeps going, so hasAllow still
                // sees every allowed entry.
                if (!l.Value && same)
                {
                    error = "「" + s + "」は使えません";
                }
            }
            // Empty input is judged only by AcceptEmpty: it overrides any forbidden-match error
            // and skips the allow-list rule.
            if (s.Length == 0)
            {
                error = _acceptEmpty ? null : "空にはできません";
            }
            else if (error == null && hasAllow && !allowed)
            {
                // Example: with only "yes" allowed, "no" fails here; with no allowed entries, any
                // text that is not forbidden passes.
                error = "「" + s + "」は使えません";
            }
            if (error == null)
            {
                return true;
            }
            if (_tip == null)
            {
                _tip = new ToolTip();
            }
            Control c = _owner.ControlForToolTip;
            // Shows the tip at the control's left edge just below it, for 2000 milliseconds.
            _tip.Show(error, c, 0, c.Height, 2000);
            return false;
        }
    }
}
