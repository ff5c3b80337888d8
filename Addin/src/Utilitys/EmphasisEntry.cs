/*
 * One user-defined highlight rule: a string and the color it is drawn in. A new entry starts with
 * placeholder prompt text and red, and FormatBox registers it as a keyword like any other entry.
 */
using System;
using System.Drawing;

namespace Addin.Utilitys
{
    /// <summary>
    /// 強調表示設定オブジェクト
    /// </summary>
    [SerializableAttribute]
    public class EmphasisEntry
    {
        #region プロパティ
        private String _moji = "ここに強調表示したい文字を入力";
        /// <summary>
        /// 強調表示する文字列
        /// </summary>
        public String Moji
        {
            get
            {
                return this._moji;
            }
            set
            {
                this._moji = value;
            }
        }

        private Color _cherColor = Color.Red;
        /// <summary>
        /// 文字の色
        /// </summary>
        public Color CharColor
        {
            get
            {
                return this._cherColor;
            }
            set
            {
                this._cherColor = value;
            }
        }


        #endregion 
    }
}
