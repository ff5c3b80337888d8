/*
 * Wraps an XmlDocument as a two-level settings store whose values live in text nodes under
 * root/tag1/tag2 elements. The path constructor loads the file, or builds a new document whose
 * root element is named after the file name without its extension. close writes the document back
 * to that same path, and nothing reaches disk before it is called. getConfig and setConfig find
 * elements by name through the getElement helpers, and setConfig creates any that are missing.
 * getNodeList lists the names of child nodes.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;

namespace xml
{
    /// <summary>
    /// XML読み書きラッパー
    /// </summary>
    public class XmlAccesser
    {
        private XmlDocument _xmlDoc;
        private XmlElement _xmlRoot;
        private string _xmlPath;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlAccesser()
        {
            _xmlDoc = new XmlDocument();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">XmlDocumentを作るためのXmlファイルのパス</param>
        public XmlAccesser(string path)
        {
            // A missing file is not an error but produces a fresh document, e.g. a path ending in
            // settings.xml gives a root element named settings.
            if (path == null) { throw new System.ArgumentException("パスがNull"); }

            // 無い時は勝手に作る
            if (false == File.Exists(path))
            {
                // XmlDocumentインスタンスを作成し、初期化
                this._xmlDoc = new XmlDocument();
                // XML宣言を作成
                XmlDeclaration xmldecl;
                xmldecl = _xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                this._xmlDoc.AppendChild(xmldecl);
                // ルート要素を作成
                XmlElement root = _xmlDoc.CreateElement(Path.GetFileNameWithoutExtension(path));
                this._xmlDoc.AppendChild(root);
            }
            else
            {
                // getXmlDocument returns null when loading fails, and the check below turns that
                // into an ArgumentException.
                _xmlDoc = getXmlDocument(path);
            }
            // エラーの時は例外で落とす
            if (_xmlDoc == null) { throw new System.ArgumentException("ファイルが変"); }

            // The root is cached here and refreshed by readXml; every lookup starts from it.
            _xmlRoot = this._xmlDoc.DocumentElement;
            _xmlPath = path;
        }

        /// <summary>
        /// Replaces the document content from a string while keeping the stored path, so a later
        /// close writes the new content to the original file.
        /// </summary>
        public void readXml(string xml)
        {
            this._xmlDoc.LoadXml(xml);
            _xmlRoot = this._xmlDoc.DocumentElement;
        }

        public override
        string ToString()
        {
            return _xmlDoc.InnerXml;
        }

        public void close()
        {
            this._xmlDoc.Save(_xmlPath);
        }

        /// <summary>
        /// XML設定値の取得
        /// </summary>
        /// <param name="tagName1">Xmlの第1階層のタグ名</param>
        /// <param name="tagName2">Xmlの第2階層のタグ名</param>
        /// <returns>指定されたタグ名の第2階層の項目</returns>
        public string getConfig(string tagName1, string tagName2)
        {
            // Only the first matching child at each level is used, since the element indexer
            // returns the first child element with that name.
            var elem = getElement(this._xmlRoot, tagName1, tagName2);
            if (elem != null && elem.FirstChild != null)
            {
                return elem.FirstChild.Value;
            }
            else
            {
                // A missing element and an element with no child node both give an empty string,
                // so callers cannot tell absent from empty.
                return "";
            }
        }

        /// <summary>
        /// XML設定値の変更
        /// </summary>
        /// <param name="tagName1">Xmlの第1階層のタグ名</param>
        /// <param name="tagName2">Xmlの第2階層のタグ名</param>
        /// <param name="val">変更する値</param>
        public void setConfig(string tagName1, string tagName2, string val)
        {
            var elem = getElement(this._xmlRoot, tagName1);
            if (elem == null)
            {
                // 第1階層の要素作成
                elem = _xmlDoc.CreateElement(tagName1);
                this._xmlRoot.AppendChild(elem);
            }

            var telem = getElement(elem, tagName2);
            if (telem == null)
            {
                // 第2階層の要素作成
                telem = _xmlDoc.CreateElement(tagName2);
                elem.AppendChild(telem);
            }

            // 空のデータを入れた時にエラーが出ないように
            if (telem.FirstChild == null)
            {
                XmlText text = _xmlDoc.CreateTextNode(val);
                telem.AppendChild(text);
            }
            telem.FirstChild.Value = val;
        }

        /// <summary>
        /// xmlファイルを読み込んで、XmlDocument型のものを返す
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <returns>XmlDocumentを返す関数</returns>
        private XmlDocument getXmlDocument(string path)
        {
            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
            }
            catch (Exception)
            {
                xmlDoc = null;
            }
            return xmlDoc;
        }

        private XmlElement getElement(XmlElement element, string tagName1, string tagName2)
        {
            var elem = getElement(element, tagName1);
            if (elem == null)
            {
                return null;
            }
            return getElement(elem, tagName2);
        }

        private XmlElement getElement(XmlElement element, string tagName)
        {
            try
            {
                // The indexer returns null when no child element has that name, and any exception
                // is also turned into null.
                return element[tagName];
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 指定したタグ以下にあるタグ名の一覧を取得する
        /// </summary>
        /// <param name="tag">1つ下のタグの一覧を見たいタグ</param>
        /// <returns>タグ名の一覧</returns>
        public List<string> getNodeList(string tag)
        {
            // A null or empty tag lists the root's children, while an unknown tag gives an empty
            // list.
            if (string.IsNullOrEmpty(tag))
            {
                return convTagName(this._xmlRoot.ChildNodes);
            }
            var elem = getElement(this._xmlRoot, tag);
            return elem == null ? new List<string>() : convTagName(elem.ChildNodes);
        }

        private List<string> convTagName(XmlNodeList nodes)
        {
            List<string> ary = new List<string>(nodes.Count);
            foreach (XmlNode n in nodes)
            {
                // Name covers every node type, so text or comment children appear as #text or
                // #comment.
                ary.Add(n.Name);
            }
            return ary;
        }

    }
}
