/*
 * Public enum with four paint routine names; values run 0 to 3.
 */
#region Using


#endregion

namespace Norterex.Controls {
    public enum OnPaintMethod {
        DrawLine,
        DrawPie,
        FillPie,
        DrawLine2,
    }

}
