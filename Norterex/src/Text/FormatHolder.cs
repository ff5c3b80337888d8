/*
 * Named format strings that serialize as a name and a format. The base class stores the format as
 * given. The number holder splits it into left and right modifiers, a separator flag, a decimal
 * count and fixed or optional digits, and rebuilds the string from those parts. The Format
 * property is the one path in and out, used by the constructor, by deserialization and by
 * serialization.
 */
using System.Text.RegularExpressions;
using Norterex.Serialization;

namespace Norterex.Text
{
    /// <summary>
    /// 名前付きの書式文字列。派生クラスが書式の種類(数値・日付)と検査を決める
    /// </summary>
    public abstract class FormatHolder : IWelnovoSerializable
    {
        private string _name = "";
        private string _format = "";

        protected FormatHolder()
        {
        }

        protected FormatHolder(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public virtual string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        /// <summary>一覧には名前を出す</summary>
        public override string ToString()
        {
            return _name;
        }

        public virtual void DeSerialize(ref QuadatraSerializeNode node)
        {
            _name = node.GetString("name", "");
            // Assigned through the virtual property so that a derived holder parses what is read.
            Format = node.GetString("format", "");
        }

        public virtual void Serialize(ref QuadatraSerializeNode node)
        {
            node.Set(_name, "name");
            // The getter is used, so a number holder writes its rebuilt, normalized string.
            node.Set(Format, "format");
        }
    }

    /// <summary>
    /// 数値の書式。左修飾語・桁区切り・小数桁(固定は0、非固定は#)・右修飾語から書式文字列を作り、
    /// 書式文字列からそれらを読み取る(読み取れない書式は無視する)
    /// </summary>
    [QuadatraSerialize("fmthld_num")]
    public sealed class FormatHolderNumber : FormatHolder
    {
        /// <summary>
        /// A modifier is either quoted (any text without ') or bare (no #, 0, ., comma or '). The
        /// integer part must end in 0. Decimals are 1 to 15 digits, either all 0 or all #.
        /// </summary>
        private static readonly Regex _parser = new Regex("^(?:'(?<l>[^']*)'|(?<l>[^#0.,']*))(?<i>[#,]*0)(?:\\.(?<d>0{1,15}|#{1,15}))?(?:'(?<r>[^']*)'|(?<r>[^#0.,']*))$");
        private string _left = "";
        private string _right = "";
        private bool _separator;
        private bool _fixed = true;
        private int _digit;

        public FormatHolderNumber()
        {
        }

        public FormatHolderNumber(string name, string format)
            : base(name)
        {
            this.Format = format;
        }

        public string ModifierLeft
        {
            get { return _left; }
            set { _left = value; }
        }

        public string ModifierRight
        {
            get { return _right; }
            set { _right = value; }
        }

        public bool ShowSeparator
        {
            get { return _separator; }
            set { _separator = value; }
        }

        public bool IsFixedDigit
        {
            get { return _fixed; }
            set { _fixed = value; }
        }

        /// <summary>小数桁数(0～15)</summary>
        public int CountDigit
        {
            get { return _digit; }
            set { _digit = value; }
        }

        public override string Format
        {
            get
            {
                string s = _separator ? "#,##0" : "0";
                if (_digit > 0)
                {
                    s += "." + new string(_fixed ? '0' : '#', _digit);
                }
                // Example: left "¥", separator on and 2 fixed digits give "'¥'#,##0.00"; with 0
                // digits no decimal point is written.
                return Quote(_left) + s + Quote(_right);
            }
            set
            {
                // Text that does not match leaves every part unchanged. A match is normalized, so
                // "$#0" reads back as "'$'0".
                Match m = _parser.Match(value);
                if (m.Success)
                {
                    _left = m.Groups["l"].Value;
                    _right = m.Groups["r"].Value;
                    _separator = m.Groups["i"].Value.IndexOf(',') >= 0;
                    _digit = m.Groups["d"].Value.Length;
                    // With no decimals, fixed stays true, as in the default.
                    _fixed = _digit == 0 || m.Groups["d"].Value[0] == '0';
                }
            }
        }

        private static string Quote(string s)
        {
            return s.Length == 0 ? "" : "'" + s + "'";
        }
    }
}
