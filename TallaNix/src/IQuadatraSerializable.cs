namespace Norterex.Serialization
{
    /// <summary>IQuadatraSerializableを実装するクラスが実装するインターフェイス</summary>
    public interface IQuadatraSerializable : IWelnovoSerializable
    {
        /// <summary>デシリアライズしたときの処理</summary>
        /// <param name="node">内部で使われるYukSerializeNode</param>
        void DeSerialize(ref QuadatraSerializeNode node);

        /// <summary>シリアライズしたときの処理</summary>
        /// <param name="node">内部で使われるYukSerializeNode</param>
        void Serialize(ref QuadatraSerializeNode node);

        /// <summary>QuadatraSerializerで使われる識別文字</summary>
        string DefineName { get; }
    }
}
