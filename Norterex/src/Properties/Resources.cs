namespace Norterex.Properties
{
    /// <summary>Norterexのリソース(今は読まれる項目は無い)</summary>
    internal class Resources
    {
    }
}
