using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing;
using System.Runtime;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Remoting;
using Microsoft.Win32;
using Norterex.Serialization;

namespace Norterex.Controls
{
	[Designer(typeof(SDockPaneDesigner))]
	[ToolboxBitmap(typeof(TabControl))]
	public sealed partial class SDockPane : SDockBase, ISupportBeginUpdate, IEnumerable<SDockTabPage>, IEnumerable
	{
	}
}
