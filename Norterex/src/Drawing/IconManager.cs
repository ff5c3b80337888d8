/*
 * Builds two static icon tables keyed by IconName, one small and one large, when the class is
 * first used. Each table first gets a drawn placeholder under IconName.Null. It then takes entries
 * by position from the array that IconHandler.IconsFromFile returns for a system DLL, and any
 * position that cannot be read falls back to the placeholder. The public properties return the
 * stored dictionaries themselves, so every caller shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Norterex.Drawing
{
    /// <summary>
    /// Icon管理クラス
    /// </summary>
    public class IconManager
    {
        /// <summary>
        /// 小アイコン
        /// </summary>
        public static Dictionary<IconName, Icon> SmallImages
        {
            get { return _smallIcons; }
        }

        /// <summary>
        /// 大アイコン
        /// </summary>
        public static Dictionary<IconName,Icon> LargeImages
        {
            get { return _largeIcons;}
        }
        #region 内部メソッド
        /// <summary>
        /// テーブル生成
        /// </summary>
        /// <param name="sz"></param>
        /// <returns></returns>
        private static Dictionary<IconName, Icon> CreateTables(IconSize sz)
        {
            Dictionary<IconName, Icon> dict = new Dictionary<IconName, Icon>();
            // Small gets a 16x16 placeholder and any other size gets 32x32. Null must be added
            // before the SetImage calls because they read it as their fallback.
            if (sz == IconSize.Small)
            {
                dict.Add(IconName.Null,Icon.FromHandle(GetNullImage(new Size(16, 16))));
            }
            else
            {
                dict.Add(IconName.Null, Icon.FromHandle(GetNullImage(new Size(32, 32))));
            }
            // The numbers below are positions in this array; a null or too short array sends those
            // entries to the placeholder.
            Icon[] all = IconHandler.IconsFromFile("C:\\WINDOWS\\system32\\shell32.dll", sz);
            SetImage(dict, IconName.Document, all, 70);
            SetImage(dict, IconName.ClosedFolder, all, 3);
            SetImage(dict, IconName.OpendFolder, all, 4);
            SetImage(dict, IconName.CompileES, all, 76);
            return dict;
        }
        /// <summary>
        /// すべてのアイコンから、目的のアイコンを指定して
        /// アイコン一覧に追加する
        /// </summary>
        /// <param name="target"></param>
        /// <param name="name"></param>
        /// <param name="src"></param>
        /// <param name="no"></param>
        private static void SetImage(Dictionary<IconName, Icon> target,
            IconName name,
            Icon[] src, int no)
        {
            // E.g. with 50 icons loaded, position 70 fails the length check and the name maps to
            // the Null icon. Add throws on a name already present, so each name may be set only
            // once per table.
            if (src != null && no >= 0 && src.Length > no)
            {
                target.Add(name, src[no]);
            }
            else
            {
                //取得失敗の場合はNullで補正
                target.Add(name, target[IconName.Null]);
            }
        }

        /// <summary>
        /// デフォルトのアイコンを取得する。
        /// </summary>
        /// <param name="sz"></param>
        /// <returns></returns>
        private static IntPtr GetNullImage(Size sz)
        {
            Bitmap bm = new Bitmap(sz.Width, sz.Height);
            using (Graphics gfx = Graphics.FromImage(bm))
            {
                using (Pen pn = new Pen(Color.Red))
                {
                    gfx.Clear(Color.White);
                    // A rectangle of the full width and height reaches one pixel past the bitmap,
                    // so only its top and left edges land on it; the two lines draw an X from
                    // corner to corner.
                    gfx.DrawRectangle(pn, 0, 0, sz.Width, sz.Height);
                    gfx.DrawLine(pn, 0, 0, sz.Width, sz.Height);
                    gfx.DrawLine(pn, 0, sz.Height, sz.Width, 0);
                }
            }
            // Returns a native icon handle, which CreateTables wraps with Icon.FromHandle.
            return bm.GetHicon();
        }

        #endregion

        /// <summary>小さなアイコン</summary>
        private static Dictionary<IconName, Icon> _smallIcons = CreateTables(IconSize.Small);
        /// <summary>大きなアイコン</summary>
        private static Dictionary<IconName, Icon> _largeIcons = CreateTables(IconSize.Large);
    }
}
