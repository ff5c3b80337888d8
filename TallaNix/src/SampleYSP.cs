/*
 * Sample classes that write one int member "value", and in TestClass3 also a nested TestClass2
 * under "t2wwww". The abstract base reads into whatever node.Instance holds. Each subclass first
 * puts a fresh object of its own type there and then lets the base fill it.
 */
namespace Norterex.Serialization
{
    /// <summary>
    /// Abstract with a protected constructor, so AddFrom skips it and Add rejects it.
    /// </summary>
    public abstract class TestClass : IQuadatraSerializable
    {
        protected int _int;

        protected TestClass() { }

        protected TestClass(int i)
        {
            Value = i;
        }

        public virtual int Value
        {
            get
            {
                return _int;
            }
            set
            {
                _int = value;
            }
        }

        #region IQuadatraSerializable メンバ

        public virtual void DeSerialize(ref QuadatraSerializeNode info)
        {
            // Reads into info.Instance: the new instance the serializer made, or the one a
            // subclass put there first.
            TestClass stc = info.Instance as TestClass;
            // A node whose Instance is not a TestClass leaves stc null and throws
            // NullReferenceException.
            stc.Value = info.GetInt("value");
        }

        public virtual void Serialize(ref QuadatraSerializeNode info)
        {
            info.Add("value", Value);
        }

        public virtual string DefineName
        {
            get { return "test"; }
        }

        #endregion
    }

    public class TestClass2 : TestClass
    {
        public TestClass2() { }

        public TestClass2(int i) : base(i) { }

        public override int Value
        {
            get
            {
                // Serialize writes this squared value: with _int 3 the member holds 9, reading
                // sets _int to 9, and Value then returns 81.
                return _int * _int;
            }
            set
            {
                base.Value = value;
            }
        }

        public override void DeSerialize(ref QuadatraSerializeNode info)
        {
            TestClass2 stc = new TestClass2();

            // Replaces the instance the serializer made; the base fills this one, and it is what
            // the reader receives.
            info.Instance = stc;

            base.DeSerialize(ref info);
        }

        public override void Serialize(ref QuadatraSerializeNode info)
        {
            base.Serialize(ref info);
        }
    }

    public class TestClass3 : TestClass
    {
        private TestClass2 _t2;

        public TestClass3() { }

        public TestClass3(int i) : base(i)
        {
            T2 = new TestClass2(i * 2);
        }

        public TestClass2 T2 { get { return _t2; } set { _t2 = value; } }

        public override void DeSerialize(ref QuadatraSerializeNode info)
        {
            TestClass3 stc = new TestClass3();

            info.Instance = stc;

            base.DeSerialize(ref info);

            // The stored "t2wwww" member is not read. T2 is rebuilt as TestClass2(Value * 2), so a
            // value of 5 gives a T2 whose _int is 10.
            stc.T2 = new TestClass2(stc.Value * 2);

        }

        public override void Serialize(ref QuadatraSerializeNode info)
        {
            base.Serialize(ref info);

            // Add throws for a null T2, where Set would skip it. TestClass2 carries no attribute,
            // so it must be registered with QuadatraSerializeTable.Add before this runs.
            info.Add("t2wwww", T2);
        }
    }
}
