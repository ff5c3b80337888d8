/*
 * Carries the data of one arrow press: the axis, a signed direction and a large-step flag, all
 * fixed at construction and read-only afterwards.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// ClickedArrowイベントの引数
/// </summary>
public class ClickedArrowEventArgs : EventArgs
{
    Orientation _ori;
    int _direction;
    bool _isLarge;
    bool _isPoint0;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ClickedArrowEventArgs(Orientation ori, int direction, bool islarge)
    {
        this._ori = ori;
        this._direction = direction;
        this._isLarge = islarge;
        // No constructor sets this to true, so IsPoint0 always reads false.
        this._isPoint0 = false;
    }

    public Orientation Orientation
    {
        get { return this._ori; }
    }

    public int Direction
    {
        get { return this._direction; }
    }

    public bool IsLarge
    {
        get { return this._isLarge; }
    }


    public bool IsPoint0
    {
        get { return this._isPoint0; }
    }
}
