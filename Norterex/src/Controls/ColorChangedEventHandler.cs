#region Using

using System;
using System.Drawing;

#endregion

namespace Norterex.Controls {
    #region Delegates

    /// <summary>
    /// ColorChanged イベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している ColorChangedEventArgs</param>
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);

    /// <summary>
    /// ColorCommit イベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している ColorChangedEventArgs</param>
    public delegate void ColorCommitEventHandler(object sender, ColorChangedEventArgs e);

    #endregion

    #region EventArgs

    /// <summary>
    /// 単一の ColorChangedEventHandler イベントに関連付けられているデータを提供します。
    /// </summary>
    /// <remarks>このクラスは色相・彩度・色値の変化双方に対応したイベントです</remarks>
    public class ColorChangedEventArgs : EventArgs {
        /// <summary>
        /// Either the RGB triple or the HSL triple is set. The other three fields hold -1 to mark
        /// them unused.
        /// </summary>
        int _red;
        int _green;
        int _blue;
        int _hue;
        int _saturation;
        int _luminance;
        Color _color;

        /// <summary>
        /// 色の変化時 (RGB値も入る)
        /// </summary>
        public ColorChangedEventArgs(Color color) : this(color.R, color.G, color.B) {
            _color = color;
        }

        /// <summary>
        /// 色 (Color を渡したときのみ、それ以外は Color.Empty)
        /// </summary>
        public Color Color {
            get { return _color; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public ColorChangedEventArgs() {
            // With this constructor all six values are -1, meaning no colour component is given.
            _red = _green = _blue = -1;
            _hue = _saturation = _luminance = -1;
        }

        /// <summary>
        /// RGB値の変化時
        /// </summary>
        /// <param name="red">R</param>
        /// <param name="green">G</param>
        /// <param name="blue">B</param>
        public ColorChangedEventArgs(int red, int green, int blue) {
            _red = red;
            _green = green;
            _blue = blue;
            // An RGB change leaves the HSL values at -1.
            _hue = _saturation = _luminance = -1;
        }

        /// <summary>
        /// HVL値の変化時
        /// </summary>
        /// <param name="hue">H</param>
        /// <param name="saturation">S</param>
        /// <param name="luminance">L</param>
        public ColorChangedEventArgs(int hue, int saturation, int luminance, int dummy) {
            // An HSL change leaves the RGB values at -1.
            _red = _green = _blue = -1;
            _hue = hue;
            _saturation = saturation;
            _luminance = luminance;
        }

        /// <summary>
        /// RGB値
        /// </summary>
        public int Red {
            // Returns -1 when the event carries HSL values.
            get { return _red; }
        }

        /// <summary>
        /// RGB値
        /// </summary>
        public int Green {
            get { return _green; }
        }

        /// <summary>
        /// RGB値
        /// </summary>
        public int Blue {
            get { return _blue; }
        }

        /// <summary>
        /// HVL値
        /// </summary>
        public int Hue {
            // Returns -1 when the event carries RGB values.
            get { return _hue; }
        }

        /// <summary>
        /// HVL値
        /// </summary>
        public int Saturation {
            get { return _saturation; }
        }

        /// <summary>
        /// HVL値
        /// </summary>
        public int Luminance {
            get { return _luminance; }
        }

    }

    #endregion

}
