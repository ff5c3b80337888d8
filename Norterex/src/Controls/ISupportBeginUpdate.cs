using System.Windows.Forms;

namespace Norterex.Controls {
    /// <summary>
    /// <see cref="Norterex.SDockDocument"/> の親コントロールとして利用されるキャンバス。
    /// </summary>
    public interface ISupportBeginUpdate {
        /// <summary>
        /// 更新の開始
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// 更新処理の終了
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// <see cref="Norterex.Controls.ISupportBeginUpdate.BeginUpdate()"/>
        /// の呼び出し回数を返す
        /// </summary>
        int UpdateDepth { get; }

    }


}
