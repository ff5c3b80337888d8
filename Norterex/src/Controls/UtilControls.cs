/*
 * Positions a form so that it is centred on the mouse cursor, then shifts it back inside the
 * bounds of the screen that contains that point. SetFormPositionOnCursor works out the target
 * point and switches the form to manual placement, and ResetRect does the centring and clamping
 * before setting Location.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Norterex.Controls
{
    /// <summary>
    /// UI関連処理
    /// </summary>
    public class UtilControls
    {
        /// <summary>
        /// フォームの位置をマウスカーソルの現在位置()に移動させます。
        /// </summary>
        /// <param name="fm"></param>
        public static void SetFormPositionOnCursor(Form fm)
        {
            // Without Manual, a Location set before the form is shown would be overridden by the
            // form's start-position rule.
            fm.StartPosition = FormStartPosition.Manual;
            //カーソルのホットスポットを取得
            System.Drawing.Point size;
            size = Cursor.Current.HotSpot;
            //カーソルの現在位置を取得
            System.Drawing.Point pos = Cursor.Position;
            // The target is the cursor position offset by the hotspot; e.g. cursor at (100,200)
            // with hotspot (8,8) gives (108,208).
            size = new System.Drawing.Point(pos.X + size.X, Cursor.Position.Y + size.Y);
            ResetRect(size, fm);
        }
        /// <summary>
        /// フォームの表示位置を調整する
        /// </summary>
        /// <param name="cPoint"></param>
        /// <param name="fm"></param>
        private static void ResetRect(System.Drawing.Point cPoint, Form fm)
        {
            // GetBounds picks the screen containing the point, so on multiple monitors the
            // clamping uses that monitor's full bounds.
            Rectangle scr = Screen.GetBounds(cPoint);
            Rectangle cRect = new Rectangle(
                cPoint.X - fm.Width / 2,
                cPoint.Y - fm.Height / 2,
                fm.Width, fm.Height);
            //各座標はクライアント領域の中央とする
            int x = cRect.Left;
            int y = cRect.Top;

            //左にはみ出す場合
            if (scr.Left > x)
            {
                x = scr.Left;
            }//右にはみ出す場合
            else if (scr.Right < cRect.Right)
            {
                // This reduces to scr.Right - width; e.g. screen 0..1920, form width 400, point x
                // 1800: x = 1600, right edge 2000 > 1920, so x = max(0, 1920 - 400) = 1520.
                x = Math.Max(scr.Left, x - cRect.Right + scr.Right);                
            }

            //上にはみ出す場合
            if (scr.Top > y)
            {
                y = scr.Top;
            }//下にはみ出す場合
            else if (scr.Bottom < cRect.Bottom)
            {
                // Same vertical clamp; Math.Max keeps the top edge on screen when the form is
                // taller than the screen.
                y = Math.Max(scr.Top, y - cRect.Bottom + scr.Bottom);
            }

            fm.Location = new System.Drawing.Point(x,y);
        }
    }
}
