/*
 * Comparer that orders EmphasisEntry objects by the length of their Moji text, putting the longest
 * first.
 */
using System;
using System.Collections;

namespace Addin.Utilitys
{
    #region EmphasisCollectionComparerクラス
    /// <summary>
    /// EmphasisCollectionクラスオブジェクトを文字列の長さで比較する。
    /// </summary>
    class EmphasisCollectionComparer : IComparer
    {
        #region int Compare(object x, object y)
        /// <summary>
        /// EmphasisCollectionクラスオブジェクトの文字列の長さで比較する。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            int lenX = 0;
            int lenY = 0;
            // A null entry counts as length zero, so nulls sort after every non-empty entry.
            if (x != null)
            {
                // The cast throws InvalidCastException if anything other than an EmphasisEntry is
                // compared.
                lenX = ((EmphasisEntry)x).Moji.Length;
            }
            if (y != null)
            {
                lenY = ((EmphasisEntry)y).Moji.Length;
            }
            // y,xで比較すると、長い順に並び変わる。
            return lenY.CompareTo(lenX);
        }
        #endregion
    }
    #endregion
}
