/*
 * Internal enum naming the phases a mouse drag passes through.
 */
#region Using


#endregion

namespace Norterex.Controls {
    internal enum DragState {
        None,
        MouseDown,
        InnerMoving,
        OuterMoving,
        MouseUp,
    }

}
