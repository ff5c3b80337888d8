/*
 * Picks a numbered name, title plus a number, for a new entry inside a directory. GetMaxFileName
 * scans files and GetMaxDireName scans subdirectories with the same logic. Names whose extension
 * matches fext, or any name when fext is null, have the extension stripped. The remainder after
 * title is parsed as an integer and collected without duplicates, and the collected numbers then
 * choose the suffix.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Norterex
{
    /// <summary>
    /// 環境設定用クラスです。
    /// </summary>
    public sealed class EnvironmentWelnovo
    {
        public static string Path_Conf = "/Config";

        public static string GetMaxFileName(string title, string direpath, string fext)
        {
            string[] files = Directory.GetFiles(direpath);
            List<int> pnos = new List<int>();
            foreach (string fname in files)
            {
                FileInfo info = new FileInfo(fname);
                string fex = info.Extension;
                string fname2 = "";
                // fext is compared against FileInfo.Extension, which includes the leading dot, so
                // it takes a form such as ".txt". The comparison is case-sensitive.
                if (fext == null || fex.Equals(fext))
                {
                    if (fex.Length > 0)
                    { fname2 = info.Name.Substring(0, info.Name.Length - fex.Length); }
                    else
                    { fname2 = info.Name; }

                    if (fname2.StartsWith(title))
                    {
                        string tnost = fname2.Substring(title.Length, fname2.Length - title.Length);
                        int tno = 0;
                        // title2.txt and title02.txt both parse to 2, and Contains keeps only one
                        // copy.
                        if (Int32.TryParse(tnost, out tno) && !pnos.Contains(tno))
                        {
                            pnos.Add(tno);
                        }
                    }
                }

            }
            // With no matching number, numbering starts at 1.
            if (pnos.Count == 0) { return title + "1"; }
            pnos.Sort();
            int loop = 1;
            foreach (int x in pnos)
            {
                // Walks the sorted list, extending a run that starts just above 1. For 1,2,3 the
                // run reaches 3 and the result is title4. For 1,3 it stops at 1, giving title2.
                // For 5 alone it also gives title2.
                if (x == loop + 1) { loop = x; }
            }
            return title + (loop + 1).ToString();
        }

        public static string GetMaxDireName(string title, string direpath, string fext)
        {
            string[] files = System.IO.Directory.GetDirectories(direpath);
            List<int> pnos = new List<int>();
            foreach (string direinfost in files)
            {
                System.IO.DirectoryInfo direinfo = new System.IO.DirectoryInfo(direinfost);
                string fex = direinfo.Extension;
                if (fext == null || fex.Equals(fext))
                {
                    string fname = "";
                    if (fex.Length > 0)
                    { fname = direinfo.Name.Substring(0, direinfo.Name.Length - fex.Length); }
                    else
                    { fname = direinfo.Name; }

                    if (fname.StartsWith(title))
                    {
                        string tnost = fname.Substring(title.Length, fname.Length - title.Length);
                        int tno = 0;
                        if (Int32.TryParse(tnost, out tno) && !pnos.Contains(tno))
                        {
                            pnos.Add(tno);
                        }
                    }
                }

            }
            // Same choice as GetMaxFileName; for example, existing folders title2 and title3 give
            // title4.
            if (pnos.Count == 0) { return title + "1"; }
            pnos.Sort();
            int loop = 1;
            foreach (int x in pnos)
            {
                if (x == loop + 1) { loop = x; }
            }
            return title + (loop + 1).ToString();
        }
    }
}
