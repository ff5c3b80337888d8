namespace Norterex.Collections
{
    /// <summary>
    /// left, top, bottom, right をプロパティに持つことを保証するインターフェース。
    /// </summary>
    public interface IRect
    {
        /// <summary>
        /// 矩形の左上隅のｘ座標を取得します。
        /// </summary>
        int Left { get; }
        /// <summary>
        /// 矩形の左上隅のｙ座標を取得します。
        /// </summary>
        int Top { get; }
        /// <summary>
        /// 矩形の下端のｙ座標を取得します。
        /// </summary>
        int Bottom { get; }
        /// <summary>
        /// 矩形の右端のｘ座標を取得します。
        /// </summary>
        int Right { get; }
    }
}
