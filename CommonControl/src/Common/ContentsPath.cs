/*
 * Splits a tree name like "9.Views" into its sort number 9 and the text "Views". A name whose part
 * before the first dot is missing or not an integer gets int.MaxValue, so it sorts last and is
 * shown unchanged.
 */
namespace CommonControl.Common
{
    /// <summary>
    /// オプションのツリーの名前「9.ビューごとの設定」を、並び順 9 と表示名「ビューごとの設定」に分けます。
    /// 数字の無い名前は最後に並びます。
    /// </summary>
    public static class ContentsPath
    {
        public static int Order(string name)
        {
            int dot = name.IndexOf('.');
            int order;
            return dot > 0 && int.TryParse(name.Substring(0, dot), out order) ? order : int.MaxValue;
        }

        public static string Text(string name)
        {
            return Order(name) == int.MaxValue ? name : name.Substring(name.IndexOf('.') + 1);
        }
    }
}
