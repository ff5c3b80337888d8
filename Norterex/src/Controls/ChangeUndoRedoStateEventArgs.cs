using System;

namespace Norterex.Controls
{
  /// <summary>
  /// Arguments for ChangeUndoRedoState event. 
  /// </summary>
  public class ChangeUndoRedoStateEventArgs:EventArgs
  {
    #region member variables

    /// <summary>
    /// current state of undo
    /// </summary>
    private UndoRedoState _canundo;
    
    /// <summary>
    /// current state of redo
    /// </summary>
    private UndoRedoState _canredo;
    
    #endregion
    
    #region constructor
    /// <summary>
    /// Carries both availabilities in one event so listeners update undo and redo controls
    /// together. Note the constructor takes undo first, while properties list Redo first.
    /// </summary>
    public ChangeUndoRedoStateEventArgs(UndoRedoState stateUndo,UndoRedoState stateRedo)
    {
      _canundo = stateUndo;
      _canredo = stateRedo;
    }
    #endregion
    
    #region properties

    public UndoRedoState Redo{
      get{ return _canredo; }
    }
    
    public UndoRedoState Undo{
      get{ return _canundo; }
    }

    #endregion
  }
}
