/// <summary>
/// ClickedArrow イベントの処理メソッドを表します。
/// </summary>
/// <param name="sender">このイベントを発生させたコントロールです。</param>
/// <param name="e">イベントデータを格納している ClickedArrowEventArgs</param>
public delegate void ClickedArrowEventHandler(object sender, ClickedArrowEventArgs e);
