/*
 * Converts objects to SOAP-formatted text with SoapFormatter and back. Serializing writes into a
 * memory stream, rewinds it and reads it out as a string. Deserializing encodes the string as
 * UTF-8 bytes for the formatter to read.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

namespace xml
{
    public class Serializer
    {
        public static string Serialize(Object obj)
        {
            // A null obj fails here at GetType before any serialization happens.
            Type[] types = { obj.GetType() };
            return Serialize(obj, types);
        }

        public static string Serialize(Object obj, Type[] types)
        {
            var formatter = new SoapFormatter();
            using (var ms = new MemoryStream())
            {
                //SoapFormatter を使用し、シリアル化を行います。
                formatter.Serialize(ms, obj);
                // Rewinds to the start so the reader sees everything the formatter just wrote;
                // without it ReadToEnd would return an empty string.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                using (var sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        public static Object Deserialize(string val)
        {
            // Null or empty input returns null instead of reaching the formatter.
            if (val == null || val.Length <= 0)
            {
                return null;
            }
            var formatter = new SoapFormatter();
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(val)))
            {
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return formatter.Deserialize(ms);
            }
        }

    }
}
