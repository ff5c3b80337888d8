/*
 * Event data holding one string value for an item click; the value can be replaced after
 * construction.
 */
using System;

namespace Addin.Events
{
    /// <summary>
    /// アイテムクリックイベントで渡すデータオブジェクト
    /// </summary>
    public class ItemClickEventArg : EventArgs
    {
        private String _value;
        public String Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        public ItemClickEventArg(String value)
        {
            this._value = value;
        }
    }
}
