/*
 * A serializable record of one ToolStrip's placement: its name, the docked ToolStripPanel that
 * holds it, its position there and whether it is shown. Every property is a plain get/set over its
 * field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// 保存用の、ひとつのToolStripの置き場所(どのパネルのどこに、見えるかどうか)
    /// </summary>
    [Serializable]
    public class ToolStripPanelSettings
    {
        private string _name;
        private DockStyle _dock;
        private Point _location;
        private bool _visible;

        public ToolStripPanelSettings()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>置かれているToolStripPanel(上下左右)</summary>
        public DockStyle Dock
        {
            get { return _dock; }
            set { _dock = value; }
        }

        /// <summary>
        /// Position inside the panel that Dock selects.
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
    }
}
