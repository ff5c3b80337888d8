/*
 * Pairs a display type with a format string and turns the pair into text and back. It also
 * declares attributes that keep their constructor arguments in internal fields for other code to
 * read. ToString writes the type name, a colon and the format, and ToFormatTypePair splits that
 * text at its first colon.
 */
using System;
using System.ComponentModel;

namespace Norterex.Serialization
{
    /// <summary>文字の表示の種類 (フラグとして組み合わせてフィルタにする)</summary>
    [Flags]
    public enum TextDisplayType
    {
        String = 1,
        Number = 2,
        Date = 4,
        /// <summary>
        /// Because the enum has the Flags attribute, the combined value 7 prints as "All" rather
        /// than as a list of names.
        /// </summary>
        All = String | Number | Date
    }

    /// <summary>
    /// 表示の種類と書式の組。文字列では "Number:#,##0" の形
    /// </summary>
    [TypeConverter(typeof(ConverterForFormatTypePair))]
    public class FormatTypePair
    {
        private TextDisplayType _type;
        private string _format;

        public FormatTypePair(TextDisplayType type, string format)
        {
            _type = type;
            _format = format;
        }

        public TextDisplayType Type
        {
            get { return _type; }
        }

        public string Format
        {
            get { return _format; }
        }

        public override string ToString()
        {
            return _type.ToString() + ":" + _format;
        }

        /// <summary>ToStringの形から作る。種類が読めなければ例外</summary>
        public static FormatTypePair ToFormatTypePair(string s)
        {
            // Only the first colon splits, so "Date:HH:mm" gives Date with the format "HH:mm".
            // With no colon the whole string is the type name and the format is empty. Enum.Parse
            // throws ArgumentException for an unknown name, and a null s throws before that.
            int i = s.IndexOf(':');
            string type = i < 0 ? s : s.Substring(0, i);
            return new FormatTypePair((TextDisplayType)Enum.Parse(typeof(TextDisplayType), type.Trim()), i < 0 ? "" : s.Substring(i + 1));
        }
    }

    /// <summary>FormatTypePairのプロパティで選べる表示の種類</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FormatTypeFilterAttribute : Attribute
    {
        internal TextDisplayType _filter;

        public FormatTypeFilterAttribute(TextDisplayType filter)
        {
            _filter = filter;
        }
    }

    /// <summary>
    /// floatのプロパティの選択肢: min～maxをstep刻み。rangeを渡すと現在値の±rangeに絞る
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ListFloatAttribute : Attribute
    {
        internal float _min, _max, _step, _range;
        /// <summary>
        /// In both list attributes _isFlexible is true only when the constructor that takes range
        /// ran; otherwise _range stays 0.
        /// </summary>
        internal bool _isFlexible;

        public ListFloatAttribute(float min, float max, float step)
        {
            _min = min;
            _max = max;
            _step = step;
        }

        public ListFloatAttribute(float min, float max, float step, float range)
            : this(min, max, step)
        {
            _range = range;
            _isFlexible = true;
        }
    }

    /// <summary>
    /// intのプロパティの選択肢: min～maxをstep刻み。rangeを渡すと現在値の±rangeに絞る。
    /// ValueExceptionを指定すると、その値を先頭に加える
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ListInt32Attribute : Attribute
    {
        internal int _min, _max, _step, _range, _valueException;
        /// <summary>
        /// _hasException becomes true whenever ValueException is assigned, so assigning 0 still
        /// counts as set, unlike the field's default 0.
        /// </summary>
        internal bool _isFlexible, _hasException;

        public ListInt32Attribute(int min, int max, int step)
        {
            _min = min;
            _max = max;
            _step = step;
        }

        public ListInt32Attribute(int min, int max, int step, int range)
            : this(min, max, step)
        {
            _range = range;
            _isFlexible = true;
        }

        public int ValueException
        {
            get { return _valueException; }
            set
            {
                _valueException = value;
                _hasException = true;
            }
        }
    }
}
