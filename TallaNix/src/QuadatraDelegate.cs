namespace Norterex.Serialization
{
    /// <summary>
    /// 文字列から自作型に変換する為のデリゲート
    /// </summary>
    /// <param name="value">元になる文字列</param>
    /// <returns>自作型のインスタンス</returns>
    public delegate object ToObjectDelegete(string value);

    /// <summary>
    /// 自作型から文字列に変換する為のデリゲート
    /// </summary>
    /// <param name="value">自作型のインスタンス</param>
    /// <returns>元になった文字列</returns>
    public delegate string ToStringDelegete(object value);
}
