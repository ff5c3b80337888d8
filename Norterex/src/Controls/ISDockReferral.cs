#region Using


#endregion

namespace Norterex.Controls {
    /// <summary>
    /// <see cref="Norterex.SDockTabPage"/>, <see cref="Norterex.SDockPane"/> に、  <br/>
    /// 相互参照しているコントロールを参照を返すインターフェース。
    /// </summary>
    public interface ISDockReferral {
        /// <summary>
        /// 参照している<see cref="Norterex.SDockTabPage"/>を返す
        /// </summary>
        SDockTabPage GetTabPage();

        /// <summary>
        /// 参照している<see cref="Norterex.SDockPane"/>を返す
        /// </summary>
        SDockPane GetPane();

    }

}
