/*
 * A ToolStrip that raises BeforeLayout ahead of every layout pass, so handlers can adjust items
 * before base.OnLayout arranges them.
 */
using System;
using System.Windows.Forms;

namespace SDockMMB
{
    /// <summary>
    /// レイアウトの前に BeforeLayout を発生させる ToolStrip
    /// </summary>
    public class ToolStripEx : ToolStrip
    {
        public event EventHandler BeforeLayout;

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (BeforeLayout != null)
            {
                BeforeLayout(this, EventArgs.Empty);
            }
            base.OnLayout(e);
        }
    }
}
