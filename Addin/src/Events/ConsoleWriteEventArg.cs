/*
 * Event data carrying a tab name and a text, both fixed when the object is constructed.
 */
using System;

namespace Addin.Events
{
    public class ConsoleWriteEventArg : EventArgs
    {
        private String _text;
        private String _tabName;

        public String Text
        {
            get
            {
                return this._text;
            }
        }
        public String TabName
        {
            get
            {
                return this._tabName;
            }
        }
        /// <summary>
        /// Takes the tab name first and the text second.
        /// </summary>
        public ConsoleWriteEventArg(String name,String text)
        {
            this._text = text;
            this._tabName = name;
        }

    }
}
