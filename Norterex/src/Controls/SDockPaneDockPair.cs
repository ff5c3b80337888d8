/*
 * Pairs one dock pane with a dock direction in a plain mutable holder.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Norterex.Controls
{
	internal class SDockPaneDockPair
	{
		private SDockPane _child;
		private SDockDirection _dire;

		/// <summary>
		/// Stores both arguments unchecked through the setters, so Child may be null and either
		/// value can be replaced later.
		/// </summary>
		public SDockPaneDockPair(SDockPane item, SDockDirection dire)
		{
			Child = (item);
			Dire = (dire);
		}

		public SDockPane Child
		{
			get
			{
				return _child;
			}
			set
			{
				_child = value;
			}
		}

		public SDockDirection Dire
		{
			get
			{
				return _dire;
			}
			set
			{
				_dire = value;
			}
		}
	}

}
