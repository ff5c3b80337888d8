namespace Norterex.Serialization
{
    /// <summary>QuadatraSerializerで保存できるクラスが実装するインターフェイス(識別文字はQuadatraSerializeAttributeで付ける)</summary>
    public interface IWelnovoSerializable
    {
        /// <summary>デシリアライズしたときの処理(node.Instanceは新しいインスタンス)</summary>
        void DeSerialize(ref QuadatraSerializeNode node);

        /// <summary>シリアライズしたときの処理</summary>
        void Serialize(ref QuadatraSerializeNode node);
    }
}
