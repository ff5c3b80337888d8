/*
 * Draws an 8-by-7 grid of swatches and reports the color of the clicked one. Row 0 is a gray ramp.
 * Rows 1 to 6 take eight hues 45 degrees apart, with saturation and value chosen per row from _sat
 * and _val. Cell sizes are recomputed from the client size on every paint and click, and the
 * clicked index is remembered only to draw a black border around it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// 色の升目。一行目は白から黒、以下は色相8列を淡い色から濃い色まで。升目を押すとColorChangedを出す
    /// </summary>
    public class ColorSelectGrid : UserControl
    {
        private const int _cols = 8;
        private const int _rows = 7;
        /// <summary>
        /// Indexed by row minus 1. Rows 1 to 3 raise saturation at full value; rows 4 to 6 keep
        /// full saturation and lower the value, going from pale through pure to dark.
        /// </summary>
        private static readonly double[] _sat = { 0.25, 0.5, 1, 1, 1, 1 };
        private static readonly double[] _val = { 1, 1, 1, 0.75, 0.5, 0.25 };
        /// <summary>
        /// -1 means nothing is selected; no shown code sets it back to -1 after a click.
        /// </summary>
        private int _selected = -1;

        public event ColorChangedEventHandler ColorChanged;

        public ColorSelectGrid()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>升目 index (行*8+列) の色</summary>
        public static Color GetCellColor(int index)
        {
            int r = index / _cols, c = index % _cols;
            if (r == 0)
            {
                // Gray goes from 255 in column 0 down to 0 in column 7. With integer division,
                // column 3 gives 255 - 765/7 = 255 - 109 = 146.
                int v = 255 - c * 255 / (_cols - 1);
                return Color.FromArgb(v, v, v);
            }
            // Example: index 10 is row 1, column 2, so hue 90, saturation 0.25 and value 1.
            return FromHsv(c * 360.0 / _cols, _sat[r - 1], _val[r - 1]);
        }

        private static Color FromHsv(double h, double s, double v)
        {
            // i is the 60-degree sector and f the position within it. Example: h = 90, s = 0.25
            // and v = 1 give i = 1, f = 0.5, a = 255, p = 191 and q = 223, so case 1 returns (223,
            // 255, 191).
            int i = (int)(h / 60) % 6;
            double f = h / 60 - Math.Floor(h / 60);
            int a = (int)(v * 255), p = (int)(v * (1 - s) * 255), q = (int)(v * (1 - f * s) * 255), t = (int)(v * (1 - (1 - f) * s) * 255);
            switch (i)
            {
                case 0: return Color.FromArgb(a, t, p);
                case 1: return Color.FromArgb(q, a, p);
                case 2: return Color.FromArgb(p, a, t);
                case 3: return Color.FromArgb(p, q, a);
                case 4: return Color.FromArgb(t, p, a);
                default: return Color.FromArgb(a, p, q);
            }
        }

        private Rectangle CellRect(int index)
        {
            // Integer division leaves unused strips at the right and bottom. Example: a 170-by-150
            // client gives 21-by-21 cells that cover only 168 by 147.
            int w = ClientSize.Width / _cols, h = ClientSize.Height / _rows;
            return new Rectangle(index % _cols * w, index / _cols * h, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < _cols * _rows; i++)
            {
                Rectangle r = CellRect(i);
                // Shrinks each cell by one pixel on every side, leaving a visible gap between
                // neighbors.
                r.Inflate(-1, -1);
                using (SolidBrush b = new SolidBrush(GetCellColor(i)))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                e.Graphics.DrawRectangle(i == _selected ? Pens.Black : SystemPens.ControlDark, r);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
            for (int i = 0; i < _cols * _rows; i++)
            {
                // A click in the leftover strips matches no cell and changes nothing.
                if (CellRect(i).Contains(e.Location))
                {
                    _selected = i;
                    Invalidate();
                    if (ColorChanged != null)
                    {
                        ColorChanged(this, new ColorChangedEventArgs(GetCellColor(i)));
                    }
                    return;
                }
            }
        }
    }
}
