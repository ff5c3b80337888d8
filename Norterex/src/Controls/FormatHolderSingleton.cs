/*
 * Holds the application-wide lists of number and date formats, with the built-in entries placed
 * first and later additions appended. A separate list remembers exactly which objects were built
 * in, so Remove leaves them in place. Add routes each format to a list by its runtime type, while
 * Remove tries both lists. The getters return new arrays, so a caller's array does not change when
 * formats are added later.
 */
using System.Collections.Generic;
using Norterex.Text;

namespace Norterex.Controls
{
    /// <summary>
    /// アプリケーションで共有する書式の一覧。組み込みの書式に、利用者が加えた書式が続く
    /// </summary>
    public static class FormatHolderSingleton
    {
        private static List<FormatHolderNumber> _numbers = new List<FormatHolderNumber>(new FormatHolderNumber[] {
            new FormatHolderNumber("整数", "0"),
            new FormatHolderNumber("桁区切り", "#,##0"),
            new FormatHolderNumber("小数2桁", "#,##0.00"),
            new FormatHolderNumber("小数4桁以内", "0.####"),
            new FormatHolderNumber("円", "#,##0'円'") });
        private static List<FormatHolderDate> _dates = new List<FormatHolderDate>(new FormatHolderDate[] {
            new FormatHolderDate("日付", "yyyy/MM/dd"),
            new FormatHolderDate("日時", "yyyy/MM/dd HH:mm:ss"),
            new FormatHolderDate("時刻", "HH:mm:ss") });
        /// <summary>
        /// Field initializers run in textual order before the static constructor, so _numbers is
        /// already filled here; the date entries are appended to this list in the static
        /// constructor.
        /// </summary>
        private static List<FormatHolder> _builtin = new List<FormatHolder>(_numbers.ToArray());

        static FormatHolderSingleton()
        {
            _builtin.AddRange(_dates.ToArray());
        }

        public static FormatHolderNumber[] GetListN()
        {
            return _numbers.ToArray();
        }

        public static FormatHolderDate[] GetListD()
        {
            return _dates.ToArray();
        }

        /// <summary>組み込みの書式か(組み込みは変更・削除しない)</summary>
        public static bool IsBuiltin(FormatHolder fh)
        {
            // Contains compares by the format type's Equals, so only the original built-in
            // objects, or objects equal to them, count as built in.
            return _builtin.Contains(fh);
        }

        public static void Add(FormatHolder fh)
        {
            // Anything that is not a FormatHolderDate is treated as a number format.
            if (fh is FormatHolderDate)
            {
                _dates.Add(fh as FormatHolderDate);
            }
            else
            {
                _numbers.Add(fh as FormatHolderNumber);
            }
        }

        public static void Remove(FormatHolder fh)
        {
            if (!IsBuiltin(fh))
            {
                // Both removals are tried so the caller need not know the type; the cast to the
                // other type yields null, which matches nothing in a list that holds no nulls.
                _numbers.Remove(fh as FormatHolderNumber);
                _dates.Remove(fh as FormatHolderDate);
            }
        }
    }
}
