/*
 * Sort direction choices; Ascending is explicitly 0, Descending 1.
 */
#region Using

using System;

#endregion

namespace Norterex.Collections {
    #region Enum

    /// <summary>
    /// ソートの順序を指定します。
    /// </summary>
    public enum SortOrder {
        Ascending = 0,
        Descending = 1
    }

    #endregion
}
