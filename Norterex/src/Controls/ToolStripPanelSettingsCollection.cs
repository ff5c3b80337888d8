using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Norterex.Controls
{
	/// <summary>
	/// 保存用のToolStripのPanel風地設定の配列です。
	/// </summary>
	[Serializable]
	public class ToolStripPanelSettingsCollection : List<ToolStripPanelSettings>
	{
		/// <summary>
		/// Empty constructor kept so the serializer can create the list before filling it.
		/// </summary>
		public ToolStripPanelSettingsCollection() {
		}
	}
}
