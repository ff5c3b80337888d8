/*
 * Type converters that control how properties are listed, shown and parsed as text in a property
 * grid. Font and color values get simplified text handling: colors whose ARGB matches a named
 * color are turned into that known color on both read and write, and other colors get a name in
 * parentheses that is stripped again when parsed. FormatTypePair values are offered and accepted
 * only within the FormatTypeFilterAttribute on the property, and can be written out as an
 * InstanceDescriptor for designer serialization. Float and Int32 properties that carry a
 * ListFloatAttribute or ListInt32Attribute get a drop-down of evenly spaced values, either a fixed
 * min..max range or a window around the current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norterex.Controls;
using Norterex.Drawing;

namespace Norterex.Serialization
{
    /// <summary>
    /// Keeps FontConverter's string conversion but reports no sub-properties, so a grid shows a
    /// Font as one value that cannot be expanded.
    /// </summary>
    public sealed class ConverterForFontEx : FontConverter
    {
        /// <summary>
        /// メンバを返さない
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return PropertyDescriptorCollection.Empty;
        }
        /// <summary>
        /// さぽーと しない
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }

    /// <summary>
    /// 色の型コンバータ
    /// </summary>
    public sealed class ConverterForColorEx : ColorConverter
    {

        /// <summary>
        /// 文字列からのみ変換できる。
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are accepted; other source types are refused here instead of being
            // deferred to ColorConverter.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 文字列を色に変換する。
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {

                string s = value as string;

                // Splitting on '(' and ')' drops the name suffix written by ConvertTo: "12, 34, 56
                // (name)" gives val[0] = "12, 34, 56 ".
                string[] val = s.Split("()".ToCharArray());
                if (val != null && val.Length > 0)
                {
                    // ColorConverter parses the text before the parenthesis; its parse errors
                    // reach the caller.
                    Color c = (Color)base.ConvertFrom(context, culture, val[0]);
                    int ca = c.ToArgb();
                    // An unnamed color whose ARGB ColorEditorEx recognizes is swapped for the
                    // matching KnownColor, so equal values always come back in named form.
                    if (!c.IsKnownColor && ColorEditorEx.IsNamedColor(ca))
                    {
                        return Color.FromKnownColor(ColorEditorEx.GetNamedColor(ca));
                    }
                    return c;
                }
            }
            // Reached only for non-string values, which ColorConverter converts or rejects.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// どんな場合でも文字列である。
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            //string型を文字列にして、色ですよー、と表現したい。
            if (destinationType == typeof(string) || destinationType == typeof(Color))
            {
                // Color is accepted as a target as well as string; other targets go to
                // ColorConverter.
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// 色を文字列に変換する。
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {

            // Only unnamed Colors going to string are rewritten; known colors and other targets
            // use ColorConverter's result unchanged.
            if (destinationType == typeof(string) && value is Color)
            {
                Color c = (Color)value;
                if (!c.IsKnownColor)
                {
                    int i = c.ToArgb();
                    if (ColorEditorEx.IsNamedColor(i))
                    {
                        // Same named-color substitution as ConvertFrom, so the text is the name
                        // and reading it back gives the known color.
                        c = Color.FromKnownColor(ColorEditorEx.GetNamedColor(i));
                        return base.ConvertTo(context, culture, c, destinationType);
                    }
                    else
                    {
                        // Other colors keep the base text with DrawingUtility's name appended in
                        // parentheses; ConvertFrom strips that suffix before parsing.
                        string s = base.ConvertTo(context, culture, value, destinationType) as string;
                        return s + " (" + DrawingUtility.ColorToName(c) + ")";
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Drop-down converter for FormatTypePair: the standard values come from the format holders,
    /// restricted by the property's FormatTypeFilterAttribute.
    /// </summary>
    public sealed class ConverterForFormatTypePair : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // The list is offered but not exclusive, since the base default for exclusivity is
            // kept.
            return true;
        }

        /// <summary>
        /// Returns the _filter of the first FormatTypeFilterAttribute on the property, or All when
        /// there is none; context and its PropertyDescriptor must be non-null.
        /// </summary>
        TextDisplayType GetFilter(ITypeDescriptorContext context)
        {
            //アトリビュートの取得
            AttributeCollection fts = context.PropertyDescriptor.Attributes;
            FormatTypeFilterAttribute filter = null;
            foreach (Attribute a in fts)
            {
                if (a is FormatTypeFilterAttribute)
                {
                    filter = a as FormatTypeFilterAttribute;
                    return filter._filter;
                }
            }
            return TextDisplayType.All;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //あきゅいずしょん
            TextDisplayType filter = GetFilter(context);


            //フォーマットに記載されている数値列挙型として解釈する
            List<FormatTypePair> l = new List<FormatTypePair>();
            // Each flag in the filter adds its group: String adds one pair with an empty format,
            // while Number and Date add one pair per registered format in FormatHolderSingleton's
            // order; e.g. String|Date gives the empty pair and then every date format.
            if ((filter & TextDisplayType.String) == TextDisplayType.String)
            {
                l.Add(new FormatTypePair(TextDisplayType.String, ""));
            }
            if ((filter & TextDisplayType.Number) == TextDisplayType.Number)
            {
                Norterex.Text.FormatHolderNumber[] fhn = FormatHolderSingleton.GetListN();
                foreach (Norterex.Text.FormatHolderNumber h in fhn)
                {
                    l.Add(new FormatTypePair(TextDisplayType.Number, h.Format));
                }
            }
            if ((filter & TextDisplayType.Date) == TextDisplayType.Date)
            {
                Norterex.Text.FormatHolderDate[] fhn = FormatHolderSingleton.GetListD();
                foreach (Norterex.Text.FormatHolderDate h in fhn)
                {
                    l.Add(new FormatTypePair(TextDisplayType.Date, h.Format));
                }
            }

            return new StandardValuesCollection(l);
        }

        /// <summary>
        /// 文字列から、この型に変換するかどうか。
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            //文字列の場合変換
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// 文字列をこの場に変換する。
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            //文字だったら
            if (value is string)
            {
                string s = value as string;
                try
                {
                    // A parse error from ToFormatTypePair is caught and passed to the base
                    // converter, which cannot convert from string and throws NotSupportedException
                    // instead.
                    FormatTypePair ft = FormatTypePair.ToFormatTypePair(s);
                    TextDisplayType tf = GetFilter(context);
                    // A pair whose Type is not fully covered by the filter is rejected the same
                    // way, e.g. a Date pair on a Number-only property.
                    if ((ft.Type & tf) == ft.Type)
                    {
                        return ft;
                    }
                    return base.ConvertFrom(context, culture, value);
                }
                catch (Exception)
                {
                    return base.ConvertFrom(context, culture, value);
                }
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }

        }

        /// <summary>
        /// 文字列型ならOK
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor lets designer serialization rebuild the value through the
            // (TextDisplayType, string) constructor.
            if (destinationType == typeof(string) || destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is FormatTypePair)
            {
                if (destinationType == typeof(string))
                {
                    FormatTypePair type = value as FormatTypePair;
                    // ConvertFrom round-trips only if ToFormatTypePair can read this ToString form
                    // back.
                    return type.ToString();
                }
                else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {

                    
                    FormatTypePair type = value as FormatTypePair;
                    // Lookup needs a public constructor taking exactly (TextDisplayType, string);
                    // the arguments are passed in that order.
                    System.Reflection.ConstructorInfo cons = typeof(FormatTypePair).GetConstructor(new Type[] { typeof(TextDisplayType), typeof(string) });
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(cons, new object[] { type.Type, type.Format });
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // Validity is always left to the base; a non-FormatTypePair value is only traced to
            // debug output first.
            if (value is FormatTypePair)
            {
                return base.IsValid(context, value);
            }

            System.Diagnostics.Debug.WriteLine(value == null ? "null" : value.GetType().ToString());
            return base.IsValid(context, value);
        }
   

    }


    /// <summary>
    /// float型の列挙型を導入
    /// </summary>
    public sealed class ConverterForListFloat : SingleConverter
    {
        /// <summary>
        /// Builds the list from the first ListFloatAttribute on the property; without one it falls
        /// back to SingleConverter's values.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //アトリビュートの取得
            AttributeCollection fts = context.PropertyDescriptor.Attributes;
            ListFloatAttribute filter = null;
            foreach (Attribute a in fts)
            {
                if (a is ListFloatAttribute)
                {
                    filter = a as ListFloatAttribute;
                    break;
                }
            }
            if (filter != null)
            {
                List<float> vf = new List<float>();

                // Fixed mode lists min to max inclusive by step; e.g. min 0, max 1, step 0.25
                // gives 0, 0.25, 0.5, 0.75, 1.
                if (!filter._isFlexible)
                {
                    for (float i = filter._min; i <= filter._max; i += filter._step)
                    {
                        vf.Add(i);
                    }
                }
                else
                {
                    // Flexible mode needs an instance to read the current value; without one it
                    // falls back to the base.
                    object instance = context.Instance;
                    if (instance == null)
                    {
                        return base.GetStandardValues(context);
                    }

                    float val = (float)(context.PropertyDescriptor.GetValue(instance));
                    // A window of _range/_step steps on either side of the current value, clipped
                    // to min..max: val 5, range 1, step 0.5 gives 4, 4.5, 5, 5.5, 6.
                    for (float i = val - (filter._range / filter._step) * filter._step; i <= val + (filter._range / filter._step) * filter._step; i += filter._step)
                    {
                        if (i >= filter._min && i <= filter._max)
                        {
                            vf.Add(i);
                        }
                    }
                }
                return new StandardValuesCollection(vf.ToArray());
            }
            else
            {
                return base.GetStandardValues(context);
            }


        }

        /// <summary>
        /// Supported only when the property carries a ListFloatAttribute, so other float properties
        /// keep a plain text box.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //アトリビュートの取得
            AttributeCollection fts = context.PropertyDescriptor.Attributes;
            ListFloatAttribute filter = null;
            foreach (Attribute a in fts)
            {
                if (a is ListFloatAttribute)
                {
                    filter = a as ListFloatAttribute;
                    break;
                }
            }
            if (filter != null)
            {
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// 整数型の列挙型を導入
    /// </summary>
    public sealed class ConverterForListInt32 : Int32Converter
    {
        /// <summary>
        /// Same scheme as the float converter, with integer arithmetic and an optional extra value.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //アトリビュートの取得
            AttributeCollection fts = context.PropertyDescriptor.Attributes;
            ListInt32Attribute filter = null;
            foreach (Attribute a in fts)
            {
                if (a is ListInt32Attribute)
                {
                    filter = a as ListInt32Attribute;
                    break;
                }
            }
            if (filter != null)
            {
                //フォーマットに記載されている数値列挙型として解釈する
                List<int> vf = new List<int>();

                // The exception value comes first, before the range, and is not checked against
                // min..max; e.g. exception -1 with range 0..2 and step 1 gives -1, 0, 1, 2.
                if (filter._hasException)
                {
                    vf.Add(filter._valueException);
                }

                if (!filter._isFlexible)
                {
                    for (int i = filter._min; i <= filter._max; i += filter._step)
                    {
                        vf.Add(i);
                    }
                }
                else
                {
                    object instance = context.Instance;
                    if (instance == null)
                    {
                        return base.GetStandardValues(context);
                    }

                    int val = (int)(context.PropertyDescriptor.GetValue(instance));
                    // Integer division rounds the window down to whole steps: val 10, range 5,
                    // step 2 gives 5/2*2 = 4, so 6, 8, 10, 12, 14, each kept only if inside
                    // min..max.
                    for (int i = val - (filter._range / filter._step) * filter._step; i <= val + (filter._range / filter._step) * filter._step; i += filter._step)
                    {
                        if (i >= filter._min && i <= filter._max)
                        {
                            vf.Add(i);
                        }
                    }
                }
                return new StandardValuesCollection(vf.ToArray());
            }
            else
            {
                return base.GetStandardValues(context);
            }


        }

        /// <summary>
        /// Supported only when a ListInt32Attribute is present on the property.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //アトリビュートの取得
            AttributeCollection fts = context.PropertyDescriptor.Attributes;
            ListInt32Attribute filter = null;
            foreach (Attribute a in fts)
            {
                if (a is ListInt32Attribute)
                {
                    filter = a as ListInt32Attribute;
                    break;
                }
            }
            if (filter != null)
            {
                return true;
            }
            return false;
        }
    }
}
