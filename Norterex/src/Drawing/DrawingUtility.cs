/*
 * Converts a Color to text and back: known colors go by name, others become uppercase #RRGGBB,
 * with alpha dropped on output and set to opaque on input.
 */
namespace Norterex.Drawing
{
	using System;
	using System.Drawing;
	using System.Text;

	/// <summary>
	/// 色と名前の相互変換を行います。
	/// </summary>
	public sealed class DrawingUtility
	{
		public DrawingUtility()
		{
		}
		public static String ColorToName(Color value)
		{
			if(value.IsKnownColor)
			{
				return value.Name;
			}
			// Writes each channel as two uppercase hex digits: R 10, G 255, B 0 gives #0AFF00.
			StringBuilder sb = new StringBuilder("#");
			sb.Append(Convert.ToString(value.R,16).PadLeft(2,'0').ToUpper());
			sb.Append(Convert.ToString(value.G,16).PadLeft(2,'0').ToUpper());
			sb.Append(Convert.ToString(value.B,16).PadLeft(2,'0').ToUpper());
			return sb.ToString();
		}
		public static Color ColorFromName(String value)
		{
			try
			{
				// Reads only characters 1 to 6 after '#'; a shorter string or a non-hex digit
				// throws, and so does a name that is not a known color.
				if(value.StartsWith("#"))
				{
					int RR = Convert.ToInt32(value.Substring(1,2),16);
					int GG = Convert.ToInt32(value.Substring(3,2),16);
					int BB = Convert.ToInt32(value.Substring(5,2),16);
					return Color.FromArgb(RR,GG,BB);
				}
				else
				{
					Color colorTemp = Color.FromName(value);
					if(colorTemp.IsKnownColor)
					{
						return colorTemp;
					}
					else
					{
						throw new Exception();
					}
				}
			}
			catch(Exception err)
			{
				throw err;
			}
		}
	}
}
