/*
 * Extracts icons from an .ico file, or from the resources of an executable image read as raw
 * bytes. An .ico goes straight to Icon. Otherwise the bytes are walked as a PE image to find the
 * resource directory and its file offset, Leaves collects the single images and the icon groups,
 * and each group is rebuilt into an in-memory .ico that Icon loads at the requested size. Any
 * parse failure yields null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Norterex.Drawing
{
    /// <summary>IconManagerの表に載るアイコン</summary>
    public enum IconName
    {
        Null,
        Document,
        ClosedFolder,
        OpendFolder,
        CompileES
    }

    /// <summary>アイコンの大きさ: Smallは16x16、Largeは32x32</summary>
    public enum IconSize
    {
        Small,
        Large
    }

    /// <summary>
    /// ファイルからアイコンを取り出す。.icoはそのアイコン一つ、exe/dllは中のアイコンをリソース順にすべて
    /// </summary>
    public static class IconHandler
    {
        /// <summary>ファイルのアイコンを指定の大きさで返す。ファイルが無いか読めないときはnull</summary>
        public static Icon[] IconsFromFile(string file, IconSize size)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            Size sz = size == IconSize.Small ? new Size(16, 16) : new Size(32, 32);
            try
            {
                if (string.Equals(Path.GetExtension(file), ".ico", StringComparison.OrdinalIgnoreCase))
                {
                    return new Icon[] { new Icon(file, sz) };
                }
                byte[] b = File.ReadAllBytes(file);
                // The offset stored at 0x3c points to the PE signature; a file without that
                // signature gives null.
                int pe = BitConverter.ToInt32(b, 0x3c);
                if (BitConverter.ToInt32(b, pe) != 0x4550)
                {
                    return null;
                }
                int opt = pe + 24;
                // The optional header's magic decides where the data directory starts (it starts
                // 16 bytes later for PE32+). The entry 16 bytes into the directory holds the
                // resource table's RVA.
                int rva = BitConverter.ToInt32(b, opt + (BitConverter.ToUInt16(b, opt) == 0x20b ? 112 : 96) + 16);
                int delta = 0;
                // Finds the section whose virtual range contains that RVA; delta turns RVAs in it
                // into file offsets, and it stays 0 if no section matches.
                for (int i = 0, sec = opt + BitConverter.ToUInt16(b, pe + 20); i < BitConverter.ToUInt16(b, pe + 6); i++, sec += 40)
                {
                    int va = BitConverter.ToInt32(b, sec + 12);
                    if (rva >= va && rva < va + Math.Max(BitConverter.ToInt32(b, sec + 8), BitConverter.ToInt32(b, sec + 16)))
                    {
                        delta = BitConverter.ToInt32(b, sec + 20) - va;
                    }
                }
                Dictionary<int, byte[]> images = new Dictionary<int, byte[]>();
                // Type 3 entries are the single images, keyed by resource ID; a later duplicate ID
                // overwrites an earlier one.
                foreach (KeyValuePair<int, byte[]> img in Leaves(b, rva + delta, 3, delta))
                {
                    images[img.Key] = img.Value;
                }
                List<Icon> ret = new List<Icon>();
                foreach (KeyValuePair<int, byte[]> grp in Leaves(b, rva + delta, 14, delta))
                {
                    // グループ(GRPICONDIR)から.icoの形に組み直す
                    byte[] g = grp.Value;
                    int count = BitConverter.ToUInt16(g, 4);
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(ms);
                    w.Write(g, 0, 6);
                    // An .ico entry is 16 bytes against 14 in a group, so image data starts after
                    // 6 + 16*count bytes. With two images the first starts at 38 and the second at
                    // 38 plus the first image's length.
                    int offset = 6 + count * 16;
                    for (int j = 0; j < count; j++)
                    {
                        // A group that names an ID with no image throws KeyNotFoundException, and
                        // the catch turns it into null for the whole file.
                        byte[] img = images[BitConverter.ToUInt16(g, 6 + j * 14 + 12)];
                        // The first 8 bytes of a group entry match the .ico entry layout; the
                        // 2-byte ID at offset 12 is replaced by the image's length and offset.
                        w.Write(g, 6 + j * 14, 8);
                        w.Write(img.Length);
                        w.Write(offset);
                        offset += img.Length;
                    }
                    for (int j = 0; j < count; j++)
                    {
                        w.Write(images[BitConverter.ToUInt16(g, 6 + j * 14 + 12)]);
                    }
                    ms.Position = 0;
                    ret.Add(new Icon(ms, sz));
                }
                return ret.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>リソースの種類typeの各項目(最初の言語)のIDとデータ</summary>
        private static List<KeyValuePair<int, byte[]>> Leaves(byte[] b, int root, int type, int delta)
        {
            List<KeyValuePair<int, byte[]>> ret = new List<KeyValuePair<int, byte[]>>();
            // Named and ID entry counts are added so that every entry is scanned. The high bit of
            // an offset marks a subdirectory and is masked off, and offsets are relative to root.
            int n = BitConverter.ToUInt16(b, root + 12) + BitConverter.ToUInt16(b, root + 14);
            for (int i = 0; i < n; i++)
            {
                if (BitConverter.ToInt32(b, root + 16 + i * 8) != type)
                {
                    continue;
                }
                int dir = root + (BitConverter.ToInt32(b, root + 20 + i * 8) & 0x7fffffff);
                int m = BitConverter.ToUInt16(b, dir + 12) + BitConverter.ToUInt16(b, dir + 14);
                for (int j = 0; j < m; j++)
                {
                    // For each resource ID only the first entry of its language subdirectory is
                    // read. Its data entry gives an RVA and a size, and delta turns the RVA into a
                    // file offset.
                    int lang = root + (BitConverter.ToInt32(b, dir + 20 + j * 8) & 0x7fffffff);
                    int data = root + BitConverter.ToInt32(b, lang + 20);
                    byte[] d = new byte[BitConverter.ToInt32(b, data + 4)];
                    Array.Copy(b, BitConverter.ToInt32(b, data) + delta, d, 0, d.Length);
                    ret.Add(new KeyValuePair<int, byte[]>(BitConverter.ToInt32(b, dir + 16 + j * 8), d));
                }
            }
            return ret;
        }
    }
}
