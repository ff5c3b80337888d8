/*
 * Enumerations that name the content kinds for new pages and, by position, the entries of the
 * image list, so an ImageName value can serve as an index.
 */
namespace SDockMMB
{
    /// <summary>
    /// コンテンツの種類（ページを作る先の種類）
    /// </summary>
    public enum ContentType
    {
        Text,
        Picutre,
        Media,
        Web,
    }

    /// <summary>
    /// CreateImageList の並びと同じ順の画像名
    /// </summary>
    public enum ImageName
    {
        Text, Picture, Web, Media, Property, EventLog, Favorites, PlayList, Back, Forward, Stop, Refresh,
        Home, FolderOpened, FolderClosed, Save, Tips, IEProperty, Check, Error, WebSearch, PageSearch, Printer,
    }
}
