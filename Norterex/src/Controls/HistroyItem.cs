namespace Norterex.Controls
{
  /// <summary>
  /// Class that stores a method and its relative arguments to undo and redo.
  /// </summary>
  public class HistroyItem
  {
    #region member variables
    
    /// <summary>
    /// method callback
    /// </summary>
    private HistoryMethod _method;
    
    /// <summary>
    /// undo arguments 
    /// </summary>
    private HistoryArgs _argsUndo;
    
    /// <summary>
    /// redo arguments
    /// </summary>
    private HistoryArgs _argsRedo;

    #endregion
    /// <summary>
    /// Holds one recorded action: the same method replays it with ArgsUndo to go back and with
    /// ArgsRedo to go forward. Arguments are kept by reference without checks, so null args or
    /// later changes to the arrays change what undo and redo replay.
    /// </summary>
    public HistroyItem(HistoryMethod method,HistoryArgs argsundo,HistoryArgs argsredo)
    {
      _method=method;
      _argsUndo=argsundo;
      _argsRedo=argsredo;
    }
    
    #region properties

    // method callback for restoring to undo and redo
    public HistoryMethod Method{
      get
      { return _method; }
    }
    
    // undo arguments and states before method call 
    public HistoryArgs ArgsUndo{
      get{ return _argsUndo; }
    }
    
    // redo arguments and states after method call
    public HistoryArgs ArgsRedo{
      get{ return _argsRedo; }
    }
    
    #endregion
  }
}
