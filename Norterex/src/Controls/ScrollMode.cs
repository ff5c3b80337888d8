/*
 * Defines how a scroll range is computed (from the placed controls or from a given rectangle) and
 * the event arguments for a scroll caused by a key, whose ScrollEventType is derived from that key
 * at construction.
 */
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// AutoScrollPanelのスクロール範囲: Realは置いたコントロールから、Virtualは指定した矩形から求める
    /// </summary>
    public enum ScrollMode
    {
        Real,
        Virtual
    }

    /// <summary>
    /// キー操作でスクロールしたときのイベント引数。押されたキーからスクロールの種類を決める
    /// </summary>
    public class ScrollEventArgsWithKey : ScrollEventArgs
    {
        private Keys _keys;

        public ScrollEventArgsWithKey(Keys keys, int newValue, ScrollOrientation scroll)
            : base(TypeOf(keys), newValue, scroll)
        {
            _keys = keys;
        }

        /// <summary>スクロールさせたキー</summary>
        public Keys KeyData
        {
            get { return _keys; }
        }

        private static ScrollEventType TypeOf(Keys keys)
        {
            // Modifier bits are masked off, so Shift+PageDown still maps to LargeIncrement. Up and
            // Left share a type; the orientation is passed separately.
            switch (keys & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Left:
                    return ScrollEventType.SmallDecrement;
                case Keys.Down:
                case Keys.Right:
                    return ScrollEventType.SmallIncrement;
                case Keys.PageUp:
                    return ScrollEventType.LargeDecrement;
                case Keys.PageDown:
                    return ScrollEventType.LargeIncrement;
                case Keys.Home:
                    return ScrollEventType.First;
                case Keys.End:
                    return ScrollEventType.Last;
                default:
                    // Any other key is reported as EndScroll.
                    return ScrollEventType.EndScroll;
            }
        }
    }
}
