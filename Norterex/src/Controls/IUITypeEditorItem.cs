#region Using

using System.Windows.Forms.Design;
using System.ComponentModel;

#endregion

namespace Norterex.Controls {
    /// <summary>
    /// <b>UITypeEditor</b> 拡張クラスのインターフェース
    /// </summary>
    public interface IUITypeEditorItem {
        /// <summary>
        /// <see cref="System.ComponentModel.ITypeDescriptorContext"/> パラメータの初期化処理
        /// </summary>
        void SetEditorService( IWindowsFormsEditorService svc, ITypeDescriptorContext context );
    }


}
