/*
 * Keeps a process-wide registry that maps each serializable type to its define name and back. It
 * also holds a separate map of text-conversion delegates for other types. Each registration builds
 * one prototype through the public parameterless constructor and stores it in three dictionaries:
 * name to prototype, prototype to name, and type to prototype. Writing asks HasType and GetName
 * for the tag; reading asks HasName and GetInstance, which creates a new object of the prototype's
 * type. Types marked with QuadatraSerializeAttribute are registered lazily by scanning assemblies;
 * unmarked types must be added with Add.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Norterex.Serialization
{
    /// <summary>
    /// シリアライズオブジェクトを識別するテーブルクラス
    /// </summary>
    public sealed class QuadatraSerializeTable
    {
        /// <summary>QuadatraSerializeTable唯一のインスタンス</summary>
        private static QuadatraSerializeTable _me = new QuadatraSerializeTable();

        /// <summary>同期オブジェクト</summary>
        private static readonly object _sync = new object();

        /// <summary>シリアライズ可能クラスのインスタンスを格納するインデックス</summary>
        private Dictionary<string, IWelnovoSerializable> _index;
        /// <summary>シリアライズ可能クラスのシリアライズデータを格納するインデックス</summary>
        private Dictionary<IWelnovoSerializable, string> _indexRev;
        /// <summary>シリアライズ可能クラスのTypeを格納するインデックス</summary>
        private Dictionary<Type, IWelnovoSerializable> _indexType;
        /// <summary>自作型から文字列に変換する為のデリゲート</summary>
        private Dictionary<Type, ToStringDelegete> _deleToString;
        /// <summary>文字列から自作型に変換する為のデリゲート</summary>
        private Dictionary<Type, ToObjectDelegete> _deleToObject;

        /// <summary>Privateコンストラクタ</summary>
        private QuadatraSerializeTable()
        {
            // Static initializers run in textual order, so _me and _sync are both still null while
            // this constructor runs. Registration here must therefore go through the instance
            // method AddToMe instead of Add.
            _index = new Dictionary<string, IWelnovoSerializable>();
            _indexRev = new Dictionary<IWelnovoSerializable, string>();
            _indexType = new Dictionary<Type, IWelnovoSerializable>();
            _deleToString = new Dictionary<Type, ToStringDelegete>();
            _deleToObject = new Dictionary<Type, ToObjectDelegete>();

            // 既定のクラスを追加
            AddToMe(typeof(QuadatraList<IWelnovoSerializable>));
            // The containers are registered from the constructor, so the tags "vclist", "vctable"
            // and "vcstrlist" are taken before any caller can register a type.
            AddToMe(typeof(QuadatraDictionary<string, IWelnovoSerializable>));
            // Registered without the lock, which is sound only because the singleton is not yet
            // reachable by other code.
            AddToMe(typeof(StringQuadatraList));
        }

        /// <summary>シリアライズ可能クラスのインスタンスを格納するインデックス</summary>
        private Dictionary<string, IWelnovoSerializable> Index { get { return _index; } }

        /// <summary>シリアライズ可能クラスのシリアライズデータを格納するインデックス</summary>
        private Dictionary<IWelnovoSerializable, string> IndexRev { get { return _indexRev; } }

        /// <summary>シリアライズ可能クラスのTypeを格納するインデックス</summary>
        private Dictionary<Type, IWelnovoSerializable> IndexType { get { return _indexType; } }

        /// <summary>自作型から文字列に変換する為のデリゲート</summary>
        private Dictionary<Type, ToStringDelegete> ToStringDele { get { return _deleToString; } }

        /// <summary>文字列から自作型に変換する為のデリゲート</summary>
        private Dictionary<Type, ToObjectDelegete> ToObjectDele { get { return _deleToObject; } }

        /// <summary>シリアライズ可能クラスをテーブルに追加する</summary>
        /// <param name="type">IQuadatraSerializableを実装するクラスのType</param>
        /// <exception cref="QuadatraSerializeException" />
        private void AddToMe(Type type)
        {
            // Only a public parameterless constructor qualifies, the same one GetInstance later
            // relies on.
            ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);

            if (ci == null)
            {
                throw new QuadatraSerializeException();
            }

            // The prototype lives as long as the table and is used only for its runtime type and
            // name; it is never handed to callers.
            IWelnovoSerializable ivs = ci.Invoke(null) as IWelnovoSerializable;
            if (ivs == null)
            {
                throw new QuadatraSerializeException();
            }

            // Dictionary.Add throws on a duplicate, so a second type with the same name fails
            // here, after the instance was built but before any index changed.
            string name = NameOf(type, ivs);
            _index.Add(name, ivs);
            _indexRev.Add(ivs, name);
            _indexType.Add(type, ivs);
        }

        /// <summary>シリアライズ可能クラスをテーブルに追加する</summary>
        /// <param name="type">Typeオブジェクト</param>
        /// <exception cref="QuadatraSerializeException" />
        public static void Add(Type type)
        {
            // Same steps as AddToMe, but under the lock. The lock is re-entrant, so calls from
            // AddFrom and HasName, which already hold it, go through.
            lock (_sync)
            {
                ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);

                if (ci == null)
                {
                    throw new QuadatraSerializeException();
                }

                IWelnovoSerializable ivs = ci.Invoke(null) as IWelnovoSerializable;
                if (ivs == null)
                {
                    throw new QuadatraSerializeException();
                }

                // A name already in use throws ArgumentException from Dictionary.Add, for example
                // two unmarked classes whose DefineName both return "test".
                string name = NameOf(type, ivs);
                _me.Index.Add(name, ivs);
                _me.IndexRev.Add(ivs, name);
                _me.IndexType.Add(type, ivs);

            }
        }

        /// <summary>型の識別文字列: QuadatraSerializeAttributeの名前、無ければDefineName</summary>
        private static string NameOf(Type type, IWelnovoSerializable ivs)
        {
            // The attribute takes precedence over DefineName, and inherit is false, so a subclass
            // does not pick up its base class's attribute. StringQuadatraList is named by its
            // attribute, while QuadatraList falls back to DefineName "vclist".
            object[] attrs = type.GetCustomAttributes(typeof(QuadatraSerializeAttribute), false);
            if (attrs.Length > 0)
            {
                return ((QuadatraSerializeAttribute)attrs[0]).Name;
            }
            // A type with neither the attribute nor IQuadatraSerializable has no name and is
            // rejected.
            IQuadatraSerializable iqs = ivs as IQuadatraSerializable;
            if (iqs == null)
            {
                throw new QuadatraSerializeException();
            }
            return iqs.DefineName;
        }

        /// <summary>アセンブリ内のQuadatraSerializeAttribute付きの型を追加する(登録済みの型・名前は飛ばす)</summary>
        /// <param name="asm">調べるアセンブリ</param>
        public static void AddFrom(Assembly asm)
        {
            Type[] types;
            try
            {
                types = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When some types fail to load, this array holds the loadable ones and null in the
                // failed slots, hence the null check below.
                types = e.Types;
            }
            lock (_sync)
            {
                foreach (Type t in types)
                {
                    // Skips failed slots, abstract classes, open generics, non-serializable types,
                    // types without a public parameterless constructor and types already
                    // registered.
                    if (t == null || t.IsAbstract || t.ContainsGenericParameters || !typeof(IWelnovoSerializable).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null || _me.IndexType.ContainsKey(t))
                    {
                        continue;
                    }
                    object[] attrs = t.GetCustomAttributes(typeof(QuadatraSerializeAttribute), false);
                    // Only attributed types are picked up. A type whose name is already taken is
                    // skipped without an exception, so among types sharing a name, the first one
                    // scanned keeps it.
                    if (attrs.Length > 0 && !_me.Index.ContainsKey(((QuadatraSerializeAttribute)attrs[0]).Name))
                    {
                        Add(t);
                    }
                }
            }
        }

        /// <summary>テーブル内に指定されたIQuadatraSerializableの文字列に対応する識別文字列が存在するか判定する</summary>
        /// <param name="defname">IQuadatraSerializableに対応した文字列</param>
        public static bool HasName(string defname)
        {
            lock (_sync)
            {
                // An unknown name is looked for once more after the attributed types of every
                // loaded assembly are registered.
                if (!_me.Index.ContainsKey(defname))
                {
                    // Each miss rescans all loaded assemblies, so every query for an unknown name
                    // costs a full scan.
                    foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        AddFrom(asm);
                    }
                }
                return _me.Index.ContainsKey(defname);
            }
        }

        /// <summary>テーブル内に指定されたTypeに対応する識別文字列が存在するか判定する</summary>
        /// <param name="type">Typeオブジェクト</param>
        public static bool HasType(Type type)
        {
            lock (_sync)
            {
                // An attributed type not yet registered is registered on first use.
                if (!_me.IndexType.ContainsKey(type))
                {
                    // Only the type's own assembly is scanned, and only attributed types are added
                    // by it.
                    AddFrom(type.Assembly);
                }
                if (_me.IndexType.ContainsKey(type))
                {
                    IWelnovoSerializable ivsRet = _me.IndexType[type];
                    return _me.IndexRev.ContainsKey(ivsRet);
                }
                return false;
            }
        }

        /// <summary>文字列に対応する型の新しいインスタンスを返す</summary>
        /// <param name="name">文字列</param>
        /// <returns>IWelnovoSerializableのインスタンス</returns>
        public static IWelnovoSerializable GetInstance(string name)
        {
            lock (_sync)
            {
                // An unknown tag throws KeyNotFoundException rather than
                // QuadatraSerializeException; callers are expected to check HasName first.
                return (IWelnovoSerializable)Activator.CreateInstance(_me.Index[name].GetType());
            }
        }

        /// <summary>Typeオブジェクトに対応する識別文字列を返す</summary>
        /// <param name="type">Typeオブジェクト</param>
        /// <returns>識別文字列</returns>
        public static string GetName(Type type)
        {
            lock (_sync)
            {
                // An unregistered type throws KeyNotFoundException; QuadatraSerializeNode calls
                // HasType first.
                IWelnovoSerializable ivs = _me.IndexType[type];

                return _me.IndexRev[ivs];
            }
        }

        /// <summary>独自デリゲートを設定する</summary>
        /// <param name="type">登録するタイプ</param>
        /// <param name="tostring">自作型から文字列に変換する為のデリゲート</param>
        /// <param name="toobject">文字列から自作型に変換する為のデリゲート</param>
        public static void SetDelegete(Type type, ToStringDelegete tostring, ToObjectDelegete toobject)
        {
            // A later call for the same type replaces both delegates. This method is the only
            // writer and fills the two maps together, so HasDelegete only needs to check one of
            // them.
            if (!_me.ToStringDele.ContainsKey(type))
            {
                _me.ToStringDele.Add(type, tostring);
                _me.ToObjectDele.Add(type, toobject);
                return;
            }
            _me.ToStringDele[type] = tostring;
            _me.ToObjectDele[type] = toobject;
        }

        /// <summary>独自デリゲートが登録されているか確認する</summary>
        /// <param name="type">確認するタイプ</param>
        /// <returns>登録されているかどうか</returns>
        public static bool HasDelegete(Type type)
        {
            return _me.ToStringDele.ContainsKey(type);
        }

        /// <summary>自作型から文字列に変換する為のデリゲートを返す</summary>
        /// <param name="type">デリゲートのキー</param>
        /// <returns>デリゲート</returns>
        public static ToStringDelegete ToStringDelegete(Type type)
        {
            // Keyed by exact type; throws KeyNotFoundException when no delegate is set for it.
            return _me.ToStringDele[type];
        }

        /// <summary>文字列から自作型に変換する為のデリゲートを返す</summary>
        /// <param name="type">デリゲートのキー</param>
        /// <returns>デリゲート</returns>
        public static ToObjectDelegete ToObjectDelegete(Type type)
        {
            return _me.ToObjectDele[type];
        }
    }
}
