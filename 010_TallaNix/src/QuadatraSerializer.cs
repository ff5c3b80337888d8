using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;

namespace TallaNix
{
    /// <summary>
    /// IQuadatraSerializableをSerializeするクラス
    /// </summary>
    public sealed class QuadatraSerializer
    {
        /// <summary>文字列</summary>
        private string _rootName;

        /// <summary>
        /// コンストラクタ			
        /// </summary>
        public QuadatraSerializer(string rootname)
        {
            // Loading every type of the calling assembly forces type loading; its result is
            // discarded and nothing is registered here.
            Assembly.GetCallingAssembly().GetTypes();

            _rootName = rootname;
        }

        /// <summary>	
        /// 指定したファイルにシリアライズする
        /// </summary>
        /// <param name="ivsItem">IQuadatraSerializableインスタンス</param>
        /// <param name="filename">ファイル名</param>
        public void Serialize(IQuadatraSerializable ivsItem, string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement rootElem = doc.CreateElement(_rootName);
            doc.AppendChild(rootElem);
            // Creating the node appends an item element under the root and fails if the item's
            // type is not registered, before any member is written.
            QuadatraSerializeNode node = new QuadatraSerializeNode(doc, rootElem, ivsItem);

            ivsItem.Serialize(ref node);

            // XmlファイルへXmlデータを保存
            using (XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                // Writes the XML declaration with standalone="yes".
                writer.WriteStartDocument(true);

                doc.WriteTo(writer);
            }
        }

        /// <summary>
        /// 指定したファイルからデシリアライズする
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <returns>IQuadatraSerializableインスタンス</returns>
        public IQuadatraSerializable DeSerialize(string filename)
        {
            // 指定したファイルが無い
            if (File.Exists(filename) == false)
            {
                throw new QuadatraSerializeException();
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(filename);

            XmlNodeList rootElemList = doc.GetElementsByTagName(_rootName);

            // データファイルの破損
            if (rootElemList == null || rootElemList.Count != 1)
            {
                throw new QuadatraSerializeException();
            }

            XmlElement rootElem = rootElemList[0] as XmlElement;
            QuadatraSerializeNode node = new QuadatraSerializeNode(doc, rootElem);

            // The registered prototype does the work and must set node.Instance; if it leaves it
            // null the load fails below.
            QuadatraSerializeTable.GetInstance(node.DefineString).DeSerialize(ref node);
            if (node.Instance != null)
            {
                return node.Instance;
            }

            throw new QuadatraSerializeException();
        }
    }
}
