using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;

namespace Norterex.Serialization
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
            // The attributed types of the calling assembly are registered; those of other
            // assemblies are registered when first met.
            QuadatraSerializeTable.AddFrom(Assembly.GetCallingAssembly());

            _rootName = rootname;
        }

        /// <summary>	
        /// 指定したファイルにシリアライズする
        /// </summary>
        /// <param name="ivsItem">IQuadatraSerializableインスタンス</param>
        /// <param name="filename">ファイル名</param>
        public void Serialize(IWelnovoSerializable ivsItem, string filename)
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
        public IWelnovoSerializable DeSerialize(string filename)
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

            // A new instance of the registered type reads itself; it may replace node.Instance,
            // and if it sets it to null the load fails below.
            node.Instance = QuadatraSerializeTable.GetInstance(node.DefineString);
            node.Instance.DeSerialize(ref node);
            if (node.Instance != null)
            {
                return node.Instance;
            }

            throw new QuadatraSerializeException();
        }
    }
}
