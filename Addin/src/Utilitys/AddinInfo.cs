/*
 * Discovers add-in classes in a directory and later creates instances of them. FindAddins first
 * loads Addin.Dll from that directory for reflection only and looks up the type named by
 * addinName. It then loads every .dll in the directory and records, for each public, non-abstract
 * class that implements an interface of that name, the file path and full class name.
 * CreateInstance later reloads the recorded file and builds the class from those two values.
 */
using System;

using System.IO;
using System.Collections;
using System.Reflection;

namespace Addin.Utilitys
{
    /// <summary>
    /// プラグイン情報クラス
    /// </summary>
    public class AddinInfo
    {
        #region メンバ変数
        private string _location;
        private string _className;
        #endregion

        #region プロパティ

        /// <summary>
        /// プラグインの位置パス
        /// </summary>
        public string Location
        {
            get { return _location; }
        }

        /// <summary>
        /// プラグインのクラス名称
        /// </summary>
        public string ClassName
        {
            get { return _className; }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Internal, so instances come only from FindAddins within the same assembly.
        /// </summary>
        internal AddinInfo(string path, string cls)
        {
            _location = path;
            _className = cls;
        }
        #endregion

        #region 静的メソッド
  
        /// <summary>
        /// アドイン一覧を返す
        /// </summary>
        /// <param name="addinDir"></param>
        /// <returns></returns>
        public static AddinInfo[] FindAddins(string addinDir,string addinName)
        {
            ArrayList addinList = new ArrayList();

            //指定したディレクトリが存在しない時はnullを返す
            if (System.IO.Directory.Exists(addinDir) == false)
            {
                // A missing directory gives null, whereas a directory with no matching classes
                // gives an empty array, so callers must handle both.
                return null;
            }

            // Paths are joined with a backslash, so this lookup follows the Windows path form;
            // addinName must be the namespace-qualified type name for GetType to find it.
            Assembly asm = Assembly.ReflectionOnlyLoadFrom(addinDir + "\\Addin.Dll");
            Type t = asm.GetType(addinName);
            string addinTypeName = t.FullName;

            //プラグインを探す
            string[] files = System.IO.Directory.GetFiles(addinDir, "*.dll");
            // Addin.Dll itself matches the pattern and is scanned like any other file.
            foreach (string file in files)
            {
                Assembly asmPlugin;
                try
                {
                    asmPlugin = Assembly.LoadFrom(file);
                }
                catch (Exception)
                {
                    // A file that cannot be loaded as an assembly is skipped, and the search
                    // continues with the next file.
                    continue;
                }

                //見つかったDLLに含まれる、クラスのリストを取得する
                Type[] pluginTypes;
                try
                {
                    pluginTypes = asmPlugin.GetTypes();
                }
                catch (ReflectionTypeLoadException)
                {
                    // If any type in a DLL fails to load, the whole DLL is skipped, including its
                    // types that did load.
                    continue;
                }
                foreach (Type pluginType in pluginTypes)
                {
                    // Only concrete public classes that implement the named interface qualify; one
                    // DLL can add several entries.
                    if (pluginType.IsClass && 
                        pluginType.IsPublic &&
                        !pluginType.IsAbstract &&
                        pluginType.GetInterface(addinName) != null)
                    {
                        addinList.Add(new AddinInfo(file,pluginType.FullName));
                    }
                }

            }

            return (AddinInfo[])addinList.ToArray(typeof(AddinInfo));
        }

        #endregion

        #region メソッド

        /// <summary>
        /// アドインのインスタンスを作成
        /// </summary>
        /// <returns></returns>
        public object CreateInstance()
        {
            //アドインのアセンブリをロードする
            Assembly asm = Assembly.LoadFrom(Location);
            // Uses the class's parameterless constructor, so an add-in class without one cannot be
            // created this way.
            return asm.CreateInstance(ClassName);
        }

        #endregion
    }

}
