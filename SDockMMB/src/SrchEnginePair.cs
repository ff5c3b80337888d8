/*
 * Maps each search engine kind to a fixed home page and a search address, and builds the tooltip
 * texts that name that engine. sHome and sSrch are indexed by the enum's numeric value, so the
 * enum members and both arrays must keep the same order and length. For example, MSN is 1 and
 * picks index 1 in both arrays.
 */
using System;

namespace SDockMMB
{
    /// <summary>
    /// 検索エンジンの種類
    /// </summary>
    public enum SrchEngineType
    {
        Google,
        MSN,
        Yahoo,
        OCN,
        Nifty,
    }

    /// <summary>
    /// 検索エンジンのホームと検索URLの組（検索URLの末尾に検索語を付けて使う）
    /// </summary>
    public class SrchEnginePair
    {
        static readonly string[] sHome = { "http://www.google.co.jp/", "http://www.msn.co.jp/", "http://www.yahoo.co.jp/", "http://www.ocn.ne.jp/", "http://www.nifty.com/" };
        static readonly string[] sSrch = { "http://www.google.co.jp/search?q=", "http://search.msn.co.jp/results.aspx?q=", "http://search.yahoo.co.jp/search?p=", "http://search.ocn.ne.jp/search?q=", "http://search.nifty.com/websearch/search?q=" };

        private SrchEngineType _type;

        public SrchEnginePair(SrchEngineType type)
        {
            _type = type;
        }

        public string HomeUrl
        {
            // A value cast to SrchEngineType outside 0 to 4 throws IndexOutOfRangeException here
            // and in SearchUrl.
            get { return sHome[(int)_type]; }
        }

        public string SearchUrl
        {
            get { return sSrch[(int)_type]; }
        }

        public string GetToolTipForHome()
        {
            return _type + " のホームページを開きます";
        }

        public string GetToolTipForSrch()
        {
            return "Enter で " + _type + " を検索します";
        }

        public static string GetToolTipForSrchSub(SrchEngineType type)
        {
            return "クリックで " + type + " を検索エンジンに選びます。右クリックで " + type + " だけで検索します";
        }
    }
}
