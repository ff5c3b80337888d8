/*
 * Declares two face colors, a shadow color and depth, and the LinearGradientMode of a gradient
 * button.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Norterex.Controls {
    public interface ILinearGradientButton {
        Color ColorFace1 { get; set; }
        Color ColorFace2 { get; set; }
        Color ColorShadow { get; set; }
        SizeF ShadowDepth { get; set; }


        LinearGradientMode GradientMode { get; set; }

    }


}
