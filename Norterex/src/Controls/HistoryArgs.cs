using System;

namespace Norterex.Controls
{
  /// <summary>
  /// Store arguments(objects and states) for history methods
  /// </summary>
  public struct HistoryArgs{
    #region member variables
    
    // Array of associated objects
    private object[] _obj;
    
    // Array of states corresponding to each associated object
    private object[] _state;

    #endregion
    
    #region constructor
    
    /// <summary>
    /// Object and State are parallel arrays: State[i] is the state of Object[i]. Lengths are not
    /// checked and default instances hold null arrays.
    /// </summary>
    public HistoryArgs(object[] obj,object[] state){
      _obj = obj;
      _state = state;
    }
    
    #endregion
    
    #region properties
    
    public object[] Object{
      get{ return _obj; }
    }

    public object[] State{
      get{ return _state; }
    }
    
    #endregion
  }

  public delegate void HistoryMethod( HistoryArgs history );
}
