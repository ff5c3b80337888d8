/*
 * Exposes string helpers to the add-in host under the function name "SUtil": case conversion,
 * space padding to a fixed width, and joining one column across a list of rows. Padding methods
 * share addSpace, and the title-case methods reuse ToLower first.
 */
using System;
using Addin.Interfaces;
using System.Collections;
using System.Text;
using System.Globalization;
using CommonLibrary.Attrbutes;

namespace FunctionAddin
{
	public class StringFnc : IFunction
	{
		#region IFunction メンバ

		string IFunction.FncName
		{
			get { return "SUtil"; }
		}

		string IFunction.Description
		{
			get { return "文字列操作に関する関数です。"; }
		}

		[FunctionAttribute("string", "大文字に変換します。")]
		public string ToUpper(string code)
		{
			return code.ToUpper();
		}
		[FunctionAttribute("string", "小文字に変換します。")]
		public string ToLower(string code)
		{
			return code.ToLower();
		}
		[FunctionAttribute("string", "頭文字を大文字に変換します。")]
		public string ToTitleCase(string code)
		{
			CultureInfo ci = CultureInfo.CurrentCulture;
			TextInfo ti = ci.TextInfo;
			// Lowercasing first matters because ToTitleCase leaves all-uppercase words as they
			// are: "ABC DEF" becomes "abc def", then "Abc Def".
			return 	ti.ToTitleCase(ToLower(code));
		}

		[FunctionAttribute("string", "頭文字を大文字に変換します。_の後も文字も大文字にします。")]
		public string ToTitleCaseE(string code)
		{
			CultureInfo ci = CultureInfo.CurrentCulture;
			TextInfo ti = ci.TextInfo;
			// Underscores are removed only after casing, so the result is the title-cased text
			// with every "_" deleted.
			return 	ti.ToTitleCase(ToLower(code)).Replace("_", "");
		}

		[FunctionAttribute("string, int", "左側に指定された桁数までスペースを付加します。")]
		public string LSpace(string code , int len)
		{
			if (code == null)
			{
				return addSpace(len);
			}
			// When code is already longer than len, addSpace gets a negative count and adds
			// nothing; the text is never cut.
			return addSpace(len - code.Length) + code ;
		}

		[FunctionAttribute("string, int", "右側に指定された桁数までスペースを付加します。")]
		public string RSpace(string code , int len)
		{
			if (code == null)
			{
				return addSpace(len);
			}
			return code + addSpace(len - code.Length);
		}

		[FunctionAttribute("list, string, separator", "複数の文字列を、指定した区切り文字を付けて繋げます。（List、カラム名、区切り文字）")]
		public string Join(IList list, string filedName, string separator)
		{
			if (list == null || list.Count <= 0)
			{
				return "";
			}

			StringBuilder rtn = new StringBuilder();

			// Each element must be a SortedDictionary<string,string>, or the cast in the loop
			// throws; a missing filedName key also throws.
			foreach (System.Collections.Generic.SortedDictionary<string, string> row in list)
			{
				rtn.Append(row[filedName]);
				rtn.Append(separator);
			}

			// A separator is added after every value, so the last one is cut off: values "a","b"
			// with "," build "a,b," and return "a,b".
			return rtn.ToString().Substring(0, rtn.Length - separator.Length);
		}

		private string addSpace(int len)
		{
			StringBuilder sb = new StringBuilder();

			// A zero or negative len skips the loop and yields an empty string.
			for (int i = 0; i < len; i++)
			{
				sb.Append(" ");
			}

			return sb.ToString();
		}

		#endregion
	}
}
