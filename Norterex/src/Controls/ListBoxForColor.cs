/*
 * Draws Color items in an owner-drawn list box as a filled swatch with the colour's name, and
 * keeps an application-wide most-recently-used colour list capped at 16 entries.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// Color を項目に持ち、色見本と色名を描くListBox (DrawModeはOwnerDrawFixed)
    /// </summary>
    public class ListBoxForColor : ListBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Indexes outside the item range, and items that are not Color, get only the
            // background and focus rectangle.
            if (e.Index >= 0 && e.Index < Items.Count && Items[e.Index] is Color)
            {
                Color c = (Color)Items[e.Index];
                // The swatch is 20 px wide and inset 2 px from the left and 1 px from the top; the
                // height is reduced by 3 so the black outline stays inside the item.
                Rectangle r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 1, 20, e.Bounds.Height - 3);
                using (SolidBrush b = new SolidBrush(c))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                e.Graphics.DrawRectangle(Pens.Black, r);
                // The name starts 4 px to the right of the swatch outline.
                TextRenderer.DrawText(e.Graphics, c.Name, e.Font, new Point(r.Right + 4, e.Bounds.Y), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// 最近使った色 (新しい順、最大16色、アプリケーション内で共有)
    /// </summary>
    public static class RecentDataForColor
    {
        private const int _max = 16;
        private static List<Color> _colors = new List<Color>();

        public static Color[] GetAll()
        {
            return _colors.ToArray();
        }

        /// <summary>先頭に加える。既にあれば先頭へ移す</summary>
        public static void Add(Color c)
        {
            // Removing first turns a re-add into a move to the front; Color equality also compares
            // the name state, so Color.Red and an unnamed colour with the same ARGB count as
            // different entries.
            _colors.Remove(c);
            _colors.Insert(0, c);
            // Each call adds one colour, so a single RemoveAt at index 16 is enough; with 17
            // entries, the oldest (index 16) is dropped.
            if (_colors.Count > _max)
            {
                _colors.RemoveAt(_max);
            }
        }
    }
}
