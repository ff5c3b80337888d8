namespace Addin.Interfaces
{
    /// <summary>
    /// 関数用ベースクラス
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// 関数名
        /// </summary>
        string FncName { get; }

        /// <summary>
        /// 関数の説明
        /// </summary>
        string Description { get;}

    }
}
