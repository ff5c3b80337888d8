/*
 * Serializable bundle of highlighting options: the list of user EmphasisEntry rules, the editor
 * font, and colors for syntax groups, whitespace, line ends, background, caret underline and EOF.
 * Category and Description attributes group the properties for a property grid, and the entry list
 * is hidden from it. Reading EmphasisCollection sorts the list in place. Clone copies every
 * property, but the list and the font stay shared with the original.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;

namespace Addin.Utilitys
{
    /// <summary>
    /// 強調表示の設定を保持するクラス
    /// </summary>
    [SerializableAttribute]
    public class EmphasisSetting : ICloneable
    {
        /// <summary>
        /// An untyped ArrayList; FormatBox's foreach casts each item to EmphasisEntry when it
        /// builds the highlight rules.
        /// </summary>
        private ArrayList _emphasisCollection = new ArrayList();

        /// <summary>
        /// 強調するテキストをもつクラスのリスト
        /// </summary>
        [Browsable(false)]
        public ArrayList EmphasisCollection
        {
            get
            {

                // Sorting happens on every read and reorders the stored list itself, so anyone
                // holding the list sees the new order; a null list is returned as null without
                // sorting.
                if (_emphasisCollection != null)
                {
                    _emphasisCollection.Sort(new EmphasisCollectionComparer());
                }
                return _emphasisCollection;
            }
            set
            {
                _emphasisCollection = value;
            }
        }

        /// <summary>
        /// FormatBox passes only this font's name and its truncated size to the editor.
        /// </summary>
        private Font _font = new Font("ＭＳ ゴシック", 11);
        /// <summary>
        /// フォント
        /// </summary>
        [
        CategoryAttribute("フォント"),
        DescriptionAttribute("フォントを指定します。"),
        ]
        public Font Font
        {
            get
            {
                return this._font;
            }
            set
            {
                this._font = value;
            }
        }

        /// <summary>
        /// Color FormatBox uses for the VTL directive keywords such as #set and #foreach.
        /// </summary>
        private Color _VTL = Color.DarkViolet;
        /// <summary>
        /// VTL言語の強調色
        /// </summary>
        [
        CategoryAttribute("強調表示"),
        DescriptionAttribute("VTL言語の文字色を指定します。\n #if,#foreach,#set…")
        ]
        public Color VTL
        {
            get
            {
                return this._VTL;
            }
            set
            {
                this._VTL = value;
            }
        }

        /// <summary>
        /// Used for both ## line comments and #* *# blocks.
        /// </summary>
        private Color _coment = Color.Green;
        /// <summary>
        /// コメントの強調色
        /// </summary>
        [
        CategoryAttribute("強調表示"),
        DescriptionAttribute("コメントの文字色を指定します。\n ##,#* ～ *#")
        ]
        public Color Coment
        {
            get
            {
                return this._coment;
            }
            set
            {
                this._coment = value;
            }
        }

        /// <summary>
        /// Used for spans from ${ to the next }.
        /// </summary>
        private Color _variable = Color.DarkSlateBlue;
        /// <summary>
        /// 変数の強調色
        /// </summary>
        [
        CategoryAttribute("強調表示"),
        DescriptionAttribute("変数の文字色を指定します。\n ${xxxx}")
        ]
        public Color Variable
        {
            get
            {
                return this._variable;
            }
            set
            {
                this._variable = value;
            }
        }

        /// <summary>
        /// Stored, serialized and cloned like the other colors.
        /// </summary>
        private Color _item = Color.Tomato;
        /// <summary>
        /// アイテムの強調色
        /// </summary>
        [
        CategoryAttribute("強調表示"),
        DescriptionAttribute("アイテムの文字色を指定します。\n cell.xxxx …")
        ]
        public Color Item
        {
            get
            {
                return this._item;
            }
            set
            {
                this._item = value;
            }
        }

        /// <summary>
        /// Stored, serialized and cloned like the other colors.
        /// </summary>
        private Color _function = Color.Tan;
        /// <summary>
        /// ツールの強調色
        /// </summary>
        [
        CategoryAttribute("強調表示"),
        DescriptionAttribute("関数の文字色を指定します。\n SUtil.ToLower() …")
        ]
        public Color Function
        {
            get
            {
                return this._function;
            }
            set
            {
                this._function = value;
            }
        }

        /// <summary>
        /// Passed to the editor's EOF color slot.
        /// </summary>
        private Color _EOF = Color.LightBlue;
        /// <summary>
        /// EOFの色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("EOFの色を指定します。")
        ]
        public Color EOF
        {
            get
            {
                return this._EOF;
            }
            set
            {
                this._EOF = value;
            }
        }
		
        /// <summary>
        /// Passed to the editor's SPACE color slot; NomalSpace goes to ISPACE.
        /// </summary>
        private Color _halfSpace = Color.LightBlue;
        /// <summary>
        /// 半角スペースの色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("半角スペースの色を指定します。")
        ]
		public Color HalfSpace
		{
			get
			{
				return this._halfSpace;
			}
			set
			{
				this._halfSpace = value;
			}
		}


		/// <summary>
		/// Passed to the editor's TEXT slot and, together with BackGround, sets the base look of
		/// the editor.
		/// </summary>
		private Color _text = Color.Black;
        /// <summary>
        /// 通常テキストの色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("通常テキストの色を指定します。")
        ]
		public Color Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
			}

		}
		
		private Color _backGround = Color.White;
        /// <summary>
        /// 背景の色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("背景の色を指定します。")
        ]
		public Color BackGround
		{
			get
			{
				return this._backGround;
			}
			set
			{
				this._backGround = value;
			}
		}
		
		private Color _nomalSpace = Color.LightBlue;
        /// <summary>
        /// 全角スペースの色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("全角スペースの色を指定します。")
        ]
		public Color NomalSpace
		{
			get
			{
				return this._nomalSpace;
			}
			set
			{
				this._nomalSpace = value;
			}
		}
		
		private Color _tab = Color.LightBlue;
        /// <summary>
        /// タブ文字の色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("タブ文字の色を指定します。")
        ]
		public Color Tab
		{
			get
			{
				return this._tab;
			}
			set
			{
				this._tab = value;
			}
		}
		
		/// <summary>
		/// Passed to the editor's CURSOR_UNDER color slot.
		/// </summary>
		private Color _underline = Color.LightBlue;
        /// <summary>
        /// キャレット位置下線の色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("キャレット位置下線の色を指定します。")
        ]
		public Color UnderLine
		{
			get
			{
				return this._underline;
			}
			set
			{
				this._underline = value;
			}
		}
		
		/// <summary>
		/// Passed to the editor's EOL color slot.
		/// </summary>
		private Color _CRLF = Color.LightBlue;
        /// <summary>
        /// 改行コードの色
        /// </summary>
        [
        CategoryAttribute("表示色"),
        DescriptionAttribute("改行コードの色を指定します。")
        ]
        public Color CRLF
		{
			get
			{
				return _CRLF;
			}
			set
			{
                _CRLF = value;
			}
		}

        #region ICloneable メンバ

        public object Clone()
        {
            EmphasisSetting result = new EmphasisSetting();
            result.BackGround = this.BackGround;
            result.Coment = this.Coment;
            // Reading EmphasisCollection here sorts the source list, and the same list object is
            // handed to the clone, so adding or removing entries through either setting changes
            // both.
            result.EmphasisCollection = this.EmphasisCollection;
            result.EOF = this.EOF;
            result.Function = this.Function;
            result.HalfSpace = this.HalfSpace;            
            result.Item = this.Item;
            result.NomalSpace = this.NomalSpace;
            result.Tab = this.Tab;
            result.Text = this.Text;
            result.UnderLine = this.UnderLine;
            result.Variable = this.Variable;
            result.VTL = this.VTL;
            result.CRLF = this.CRLF;
            // The font is shared by reference as well; Color is a struct, so each color is copied
            // by value.
            result.Font = this.Font;
            return result;

        }

        #endregion
    }
}
