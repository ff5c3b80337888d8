/*
 * Records where each toolbar sits (panel side, location, shown or not) and stores that list
 * through the Quadatra serializer under the key sdmmbts. Save rebuilds the list from the live
 * strips. Serialize writes it as a count plus indexed keys (name0, dock0 and so on). DeSerialize
 * reads it back, defaulting to Top and visible. Apply then matches each entry to a strip by Name
 * and joins that strip to the matching panel of the container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norterex.Controls;
using Norterex.Serialization;

namespace SDockMMB
{
    /// <summary>
    /// ツールバーの置き場所（パネル、位置、表示）を保存し、復元します。"sdmmbts" の名前で保存されます。
    /// </summary>
    [Serializable]
    [QuadatraSerializeAttribute("sdmmbts")]
    public class ToolStripManagerEx : IWelnovoSerializable
    {
        private ToolStripPanelSettingsCollection _settings = new ToolStripPanelSettingsCollection();

        public void Save(params ToolStrip[] strips)
        {
            _settings.Clear();
            foreach (ToolStrip ts in strips)
            {
                ToolStripPanel p = ts.Parent as ToolStripPanel;
                ToolStripPanelSettings s = new ToolStripPanelSettings();
                s.Name = ts.Name;
                // A strip that is not inside a ToolStripPanel is recorded as hidden with Dock
                // None, so Apply leaves it where it is.
                s.Dock = p == null ? DockStyle.None : p.Dock;
                s.Location = ts.Location;
                s.Visible = p != null;
                _settings.Add(s);
            }
        }

        /// <summary>保存した置き場所に strips を戻します（名前で対応させます）。</summary>
        public void Apply(ToolStripContainer c, params ToolStrip[] strips)
        {
            foreach (ToolStripPanelSettings s in _settings)
            {
                // Entries whose name matches no strip passed in are skipped; when several strips
                // share a name, the first one wins.
                ToolStrip ts = Array.Find(strips, delegate(ToolStrip t) { return t.Name == s.Name; });
                // Any Dock other than Bottom, Left or Right, including None and Fill, maps to the
                // top panel.
                ToolStripPanel p = s.Dock == DockStyle.Bottom ? c.BottomToolStripPanel : s.Dock == DockStyle.Left ? c.LeftToolStripPanel : s.Dock == DockStyle.Right ? c.RightToolStripPanel : c.TopToolStripPanel;
                if (ts != null && s.Visible)
                {
                    p.Join(ts, s.Location);
                }
            }
        }

        public void Serialize(ref QuadatraSerializeNode node)
        {
            node.Set(_settings.Count, "count");
            for (int i = 0; i < _settings.Count; i++)
            {
                node.Set(_settings[i].Name, "name" + i);
                node.Set(_settings[i].Dock, "dock" + i);
                // The location is stored as a Rectangle with an empty size, and DeSerialize takes
                // back only its Location.
                node.Set(new Rectangle(_settings[i].Location, Size.Empty), "location" + i);
                node.Set(_settings[i].Visible, "visible" + i);
            }
        }

        public void DeSerialize(ref QuadatraSerializeNode node)
        {
            _settings = new ToolStripPanelSettingsCollection();
            for (int i = 0, n = node.GetInt("count", 0); i < n; i++)
            {
                ToolStripPanelSettings s = new ToolStripPanelSettings();
                s.Name = node.GetString("name" + i, "");
                s.Dock = (DockStyle)node.GetInt("dock" + i, (int)DockStyle.Top);
                s.Location = node.GetRectangle("location" + i, Rectangle.Empty).Location;
                s.Visible = node.GetBool("visible" + i, true);
                _settings.Add(s);
            }
        }
    }
}
