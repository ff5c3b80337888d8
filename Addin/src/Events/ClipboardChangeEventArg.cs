/*
 * Event data carrying one text value that is fixed at construction and can only be read
 * afterwards.
 */
using System;

namespace Addin.Events
{
    /// <summary>
    /// クリップボード変更時発生のクラス
    /// </summary>
    public class ClipboardChangeEventArg : EventArgs
    {
        private string _text;
        public string Text
        {
            get { return _text; }
        }

        public ClipboardChangeEventArg(string text)
        {
            _text = text;
        }
    }
}
