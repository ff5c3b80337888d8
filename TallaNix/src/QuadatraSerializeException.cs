/*
 * Declares the parameterless exception thrown when data or types are rejected.
 */
using System;

namespace Norterex.Serialization
{
    public class QuadatraSerializeException : Exception
    {
        /// <summary>Exceptionクラス</summary>
        public QuadatraSerializeException()
        {
        }
    }
}
