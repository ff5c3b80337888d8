/*
 * Holds a bit mask that AddEmphasis passes to the native side; it starts at 0, and AllowAll sets
 * every bit.
 */
using System;

namespace ManagedFooty2
{
	/// <summary>
	/// 他の強調表示がこの強調表示の上に描画できるレベル（ビットごと）
	/// </summary>
	public class PermitLevel
	{
		private int _value;

		internal int Value
		{
			get { return _value; }
		}

		public void AllowAll()
		{
			_value = ~0;
		}
	}
}
