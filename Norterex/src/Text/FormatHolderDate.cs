/*
 * Holds a named date format string and is serialized under the "fmthld_date" tag. A format is
 * accepted only if formatting the current time with it succeeds. The setter drops anything else,
 * and the constructors fall back to an empty format. Deserialization lets the base read the node,
 * then puts a new instance, built from the name and any stored "format", into the node.
 */
using System;
using Norterex.Serialization;

namespace Norterex.Text
{
    [QuadatraSerialize("fmthld_date")]
    public sealed class FormatHolderDate : FormatHolder
    {
        public FormatHolderDate()
        {

        }


        public FormatHolderDate(string name)
            : base(name)
        {
            this.Format = "";
        }

        public FormatHolderDate(string name, string format)
            : base(name)
        {
            // A rejected format becomes an empty format instead of throwing.
            if (IsDateFormat(format))
            {
                this.Format = format;
            }
            else
            {
                this.Format = "";
            }
        }

        public override string Format
        {
            get
            {
                return base.Format;
            }
            set
            {
                // A rejected value is ignored, so the previous format stays.
                if (IsDateFormat(value))
                {
                    base.Format = value;
                }
            }
        }

        public bool IsDateFormat(string format)
        {
            try
            {
                // A pattern that DateTime cannot format throws here, for example a lone "%", and
                // the catch turns that into false.
                DateTime.Now.ToString(format);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region IQuadatraSerialize
        public override void DeSerialize(ref QuadatraSerializeNode node)
        {
            base.DeSerialize(ref node);

            // The name comes from the instance the base deserialization left in the node.
            string name = (node.Instance as FormatHolder).Name;
            FormatHolderDate fh = null;

            if (node.Contains("format"))
            {
                string format = node.GetString("format");
                // Building through the constructor checks the stored format again before it is
                // kept.
                fh = new FormatHolderDate(name, format);
                // The node's instance is replaced so the caller gets a FormatHolderDate, not the
                // object the base placed there.
                node.Instance = fh;
            }
            else
            {
                fh = new FormatHolderDate(name);
                node.Instance = fh;
            }
        }

        public override void Serialize(ref QuadatraSerializeNode node)
        {
            base.Serialize(ref node);
        }
        #endregion
    }
}
