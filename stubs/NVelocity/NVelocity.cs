// Stands in for the NVelocity template engine (NVelocity.dll): the public API that Plantilla calls.
using System.Collections;
using System.IO;
using NVelocity.Context;
using NVelocity.Runtime;

namespace NVelocity.Context
{
    public interface IContext
    {
        object Put(string key, object value);
        object Get(string key);
        bool ContainsKey(object key);
        object Remove(object key);
    }
}

namespace NVelocity
{
    public class VelocityContext : IContext
    {
        private Hashtable _values = new Hashtable();

        public object Put(string key, object value)
        {
            object old = _values[key];
            _values[key] = value;
            return old;
        }

        public object Get(string key)
        {
            return _values[key];
        }

        public bool ContainsKey(object key)
        {
            return _values.ContainsKey(key);
        }

        public object Remove(object key)
        {
            object old = _values[key];
            _values.Remove(key);
            return old;
        }
    }
}

namespace NVelocity.App
{
    public class Velocity
    {
        public static void Init()
        {
            // The engine keeps no settings or resource loaders, so there is nothing to prepare.
        }

        public static bool Evaluate(IContext context, TextWriter writer, string logTag, string instring)
        {
            // The whole template is parsed first, so a syntax error throws before anything is written.
            new Renderer(context).Render(new Parser(instring, logTag).ParseAll(), writer);
            return true;
        }
    }
}

namespace NVelocity.Exception
{
    public class VelocityException : System.ApplicationException
    {
        public VelocityException(string message) : base(message) { }
        public VelocityException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class ParseErrorException : VelocityException
    {
        public ParseErrorException(string message) : base(message) { }
    }

    public class ResourceNotFoundException : VelocityException
    {
        public ResourceNotFoundException(string message) : base(message) { }
    }

    public class MethodInvocationException : VelocityException
    {
        private string _methodName;

        public MethodInvocationException(string message, System.Exception inner, string methodName)
            : base(message, inner)
        {
            _methodName = methodName;
        }

        public string MethodName
        {
            get { return _methodName; }
        }
    }
}
