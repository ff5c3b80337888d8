/*
 * Attribute that can be placed only on methods, carrying a parameter text and a description text
 * for a function; both are set together by the constructor and can be changed later through the
 * properties.
 */
using System;
using Addin.Events;

namespace CommonLibrary.Attrbutes
{
    /// <summary>
    /// メソッドに関数の引数と説明を付ける属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FunctionAttribute : Attribute
    {
        /// <summary>
        /// Kept exactly as passed, including null; nothing here checks or trims it.
        /// </summary>
        private string _parameter;
        private string _description;

        /// <summary>
        /// 関数の引数
        /// </summary>
        public string Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }

        /// <summary>
        /// 関数の説明
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="desctiption"></param>
        public FunctionAttribute(string parameter, string desctiption)
        {
            // Both values are stored as given, so a null argument leaves its property null.
            _parameter = parameter;
            _description = desctiption;
        }
    }
}
