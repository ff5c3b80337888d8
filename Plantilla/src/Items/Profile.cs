/*
 * Application profile stored as named entries in the base Item class through getKey and setKey,
 * with typed properties layered on top. The constructor seeds defaults: an empty toolstrip list,
 * the default dock style, empty view and perspective maps, window and toolstrip settings under
 * Main, and perspective names plus theme checkbox states under AppConfig. View and perspective
 * settings are plain strings keyed by name, read with get methods that fall back to an empty
 * string and written with set methods that add or replace.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Property.Sirialize;
using Property.Collections;
using System.Drawing;

namespace Plantilla.Items
{
    /// <summary>
    /// プロファイルを管理するクラスです。
    /// XMLシリアライズ化が非常に大変なので、あまり型には拘らないことを前提とします。
    /// </summary>
    class Profile : Item
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public Profile()
        {
            this.ToolStrip = new ArrayList();
            this.Style = PerspectiveForm.SDockBayStyle.Default;

            // The private dictionary properties read back through as, so if their entry ever holds
            // something other than Dictionary<string, string> they yield null and the get and set
            // methods throw NullReferenceException.
            this.ViewConfig = new Dictionary<string, string>();

            this.PerspectiveConfig = new Dictionary<string, string>();

            // Main gets one PropertySettingCollection per control name: tsMain and tsPerspective
            // at Location (3, 24), and PerspectiveForm at 800 by 600.
            PropertySetting ps = new PropertySetting();
            PropertySettingCollection _panelSetting;

            _panelSetting = new PropertySettingCollection();
            _panelSetting.Add("Location", new Point(3, 24));

            ps.Add("tsMain", _panelSetting);

            _panelSetting = new PropertySettingCollection();
            _panelSetting.Add("Location", new Point(3, 24));
            ps.Add("tsPerspective", _panelSetting);

            _panelSetting = new PropertySettingCollection();
            _panelSetting.Add("Height", 600);
            _panelSetting.Add("Width", 800);
            ps.Add("PerspectiveForm", _panelSetting);
            Main = ps;

            // A fresh PropertySetting is made for AppConfig, so the two settings objects share no
            // collections.
            ps = new PropertySetting();

            _panelSetting = new PropertySettingCollection();
            List<string> set = new List<string>();
            set.Add("エディタ");
            set.Add("コンソール");
            // perspectiveList's Tag holds the two perspective names as a List<string>, in that
            // order.
            _panelSetting.Add("Tag", set);

            ps.Add("perspectiveList", _panelSetting);

            _panelSetting = new PropertySettingCollection();
            // Only chkDefault starts checked; chkBlackAndBlack and chkSilverAndCiolet start
            // unchecked.
            _panelSetting.Add("Checked", true);
            ps.Add("chkDefault", _panelSetting);

            _panelSetting = new PropertySettingCollection();
            _panelSetting.Add("Checked", false);
            ps.Add("chkBlackAndBlack", _panelSetting);

            _panelSetting = new PropertySettingCollection();
            _panelSetting.Add("Checked", false);
            ps.Add("chkSilverAndCiolet", _panelSetting);

            AppConfig = ps;
        }
        /// <summary>
        /// メインの設定です。
        /// </summary>
        public PropertySetting Main
        {
            get
            {
                // Returns null when the stored Main value is not a PropertySetting.
                return getKey("Main") as PropertySetting;
            }
            set
            {
                setKey("Main", value);
            }
        }

        /// <summary>
        /// アプリケーション設定です。
        /// </summary>
        public PropertySetting AppConfig
        {
            get
            {
                return getKey("AppConfig") as PropertySetting;
            }
            set
            {
                setKey("AppConfig", value);
            }
        }

        /// <summary>
        /// ビュー設定を保持するプロパティです。
        /// </summary>
        private Dictionary<string, string> ViewConfig
        {
            get
            {
                return getKey("ViewConfig") as Dictionary<string, string>;
            }
            set
            {
                setKey("ViewConfig", value);
            }
        }
        /// <summary>
        /// ビュー設定を取得する為のメソッドです。
        /// </summary>
        /// <param name="viewName">ビュー名を指定します。</param>
        /// <returns>ビューの設定を返却します。</returns>
        public string getViewConfig(string viewName)
        {
            // A null viewName makes ContainsKey throw ArgumentNullException, while an unknown name
            // returns an empty string instead of throwing.
            if (ViewConfig.ContainsKey(viewName))
            {
                return ViewConfig[viewName];
            }
            return "";
        }
        /// <summary>
        /// ビューの設定を記憶する為のメソッドです。
        /// </summary>
        /// <param name="viewName">ビュー名を指定します。</param>
        /// <param name="config">ビューの設定を指定します。</param>
        public void setViewConfig(string viewName, string config)
        {
            // Add-or-replace: setViewConfig("A", "x") followed by setViewConfig("A", "y") leaves
            // one entry, A mapped to y.
            if (ViewConfig.ContainsKey(viewName))
            {
                ViewConfig[viewName] = config;
            }
            else
            {
                ViewConfig.Add(viewName, config);
            }
        }

        /// <summary>
        /// パースペクティブの設定を保持する為の
        /// プロパティです。
        /// </summary>
        private Dictionary<string, string> PerspectiveConfig
        {
            get
            {
                return getKey("PerspectiveConfig") 
                    as Dictionary<string, string>;
            }
            set
            {
                setKey("PerspectiveConfig", value);
            }
        }
        /// <summary>
        /// パースペクティブの設定を取得する為のメソッドです。
        /// </summary>
        /// <param name="perspectiveName"></param>
        /// <returns>パースペクティブの設定を返却します。</returns>
        public string getPerspectiveConfig(string perspectiveName)
        {
            if (PerspectiveConfig.ContainsKey(perspectiveName))
            {
                return PerspectiveConfig[perspectiveName];
            }
            return "";
        }
        /// <summary>
        /// パースペクティブの設定を記憶する為のメソッドです。
        /// </summary>
        /// <param name="perspectiveName">パースペクティブ名を指定します。</param>
        /// <param name="config">パースペクティブの設定を指定します。</param>
        public void setPerspectiveConfig(string perspectiveName, string config)
        {
            // Same add-or-replace rule as setViewConfig, applied to the separate perspective map.
            if (PerspectiveConfig.ContainsKey(perspectiveName))
            {
                PerspectiveConfig[perspectiveName] = config;
            }
            else
            {
                PerspectiveConfig.Add(perspectiveName, config);
            }
        }

        /// <summary>
        /// ツールストリップを保持する為の
        /// プロパティです。
        /// </summary>
        public ArrayList ToolStrip
        {
            get
            {
                // A direct cast, unlike the as casts above, so a stored value of another type
                // throws InvalidCastException instead of yielding null.
                return (ArrayList)getKey("ToolStrip");
            }
            set
            {
                setKey("ToolStrip", value);
            }
        }

        /// <summary>
        /// ドッキングウィンドウのスタイルです。
        /// </summary>
        public PerspectiveForm.SDockBayStyle Style
        {
            get
            {
                try
                {
                    // Any failure while casting, such as a null or mismatched stored value, is
                    // swallowed and Default is returned.
                    return (PerspectiveForm.SDockBayStyle)getKey("Style");
                }
                catch (Exception) { }
                return PerspectiveForm.SDockBayStyle.Default;
            }
            set
            {
                setKey("Style", value);
            }
        }

        protected override string getName()
        {
            // Overrides the base class's getName with a fixed string.
            return "pla";
        }
    }
}
