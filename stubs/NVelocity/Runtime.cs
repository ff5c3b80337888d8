// Stands in for the NVelocity template engine (NVelocity.dll): parser and renderer of the Velocity template language.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using NVelocity.Context;
using NVelocity.Exception;

namespace NVelocity.Runtime
{
    internal class Node
    {
        public string Kind, Text;
        public Expr E;
        public List<Expr> Conds = new List<Expr>();
        public List<List<Node>> Bodies = new List<List<Node>>();
    }

    internal class Expr
    {
        public string Op, Name, Text, At;
        public object Value;
        public bool Quiet;
        public Expr L, R;
        public List<Expr> Items;
        public List<Node> Body;
    }

    internal class Parser
    {
        /// <summary>
        /// Only these six directives are recognized. #macro, #include, #parse and #stop, which
        /// NVelocity supports, are not, so in this stub they pass through to the output as plain
        /// text.
        /// </summary>
        private static readonly string[] Directives = { "set", "if", "elseif", "else", "end", "foreach" };
        private string s, tag;
        private int p;

        public Parser(string source, string logTag)
        {
            s = source ?? "";
            tag = logTag;
        }

        public List<Node> ParseAll()
        {
            string end;
            List<Node> nodes = Block(out end);
            if (end != null) throw Error("Encountered \"#" + end + "\" with no opening directive", p);
            return nodes;
        }

        private string Loc(int at)
        {
            int line = 1, col = 1;
            for (int i = 0; i < at && i < s.Length; i++)
            {
                if (s[i] == '\n') { line++; col = 1; } else col++;
            }
            return string.Format("{0}[line {1}, column {2}]", tag, line, col);
        }

        private ParseErrorException Error(string message, int at)
        {
            return new ParseErrorException(message + " at " + Loc(at));
        }

        private List<Node> Block(out string end)
        {
            List<Node> nodes = new List<Node>();
            StringBuilder text = new StringBuilder();
            end = null;
            while (p < s.Length)
            {
                int start = p;
                if (At("##"))
                {
                    int nl = s.IndexOf('\n', p);
                    p = nl < 0 ? s.Length : nl + 1;
                    continue;
                }
                if (At("#*"))
                {
                    int close = s.IndexOf("*#", p + 2);
                    if (close < 0) throw Error("Unterminated comment", p);
                    p = close + 2;
                    continue;
                }
                // A backslash has no special meaning here: it is copied as text, and a $reference
                // or #directive right after it is still processed. Velocity instead uses \$name
                // and \#if to escape them.
                string d = s[p] == '#' ? Directive() : null;
                Expr r = d == null && s[p] == '$' ? Reference() : null;
                if (d == null && r == null)
                {
                    text.Append(s[p++]);
                    continue;
                }
                if (text.Length > 0) nodes.Add(new Node { Kind = "text", Text = text.ToString() });
                text.Length = 0;
                if (r != null) nodes.Add(new Node { Kind = "ref", E = r });
                else if (d == "end" || d == "else" || d == "elseif") { end = d; return nodes; }
                else if (d == "set") nodes.Add(ParseSet());
                else if (d == "if") nodes.Add(ParseIf(start));
                else nodes.Add(ParseForeach(start));
            }
            if (text.Length > 0) nodes.Add(new Node { Kind = "text", Text = text.ToString() });
            return nodes;
        }

        private Node ParseSet()
        {
            Ws(); Expect('('); Ws();
            // The target of #set must be a plain $name here. Velocity also accepts a property such
            // as #set($a.b = 1), which this stub rejects with a ParseErrorException.
            Node n = new Node { Kind = "set", Text = Variable() };
            Ws(); Expect('=');
            n.E = Or();
            Ws(); Expect(')'); Gobble();
            return n;
        }

        private Node ParseIf(int start)
        {
            Node n = new Node { Kind = "if" };
            string end = "if";
            while (end != "end")
            {
                if (end == null) throw Error("#if has no #end", start);
                if (n.Conds.Count > 0 && n.Conds[n.Conds.Count - 1] == null) throw Error("#" + end + " after #else", p);
                n.Conds.Add(end == "else" ? null : Condition());
                n.Bodies.Add(Block(out end));
            }
            return n;
        }

        private Node ParseForeach(int start)
        {
            Ws(); Expect('('); Ws();
            Node n = new Node { Kind = "foreach", Text = Variable() };
            if (!Word("in")) throw Error("Expected \"in\"", p);
            n.E = Or();
            Ws(); Expect(')'); Gobble();
            string end;
            n.Bodies.Add(Block(out end));
            if (end != "end") throw Error(end == null ? "#foreach has no #end" : "Encountered \"#" + end + "\" in #foreach", end == null ? start : p);
            return n;
        }

        private Expr Condition()
        {
            Ws(); Expect('(');
            Expr e = Or();
            Ws(); Expect(')'); Gobble();
            return e;
        }

        private string Variable()
        {
            int at = p;
            Expr r = s.Length > p && s[p] == '$' ? Reference() : null;
            if (r == null || r.Items.Count > 0) throw Error("Expected a variable", at);
            return r.Name;
        }

        private string Directive()
        {
            int start = p++;
            bool brace = p < s.Length && s[p] == '{';
            if (brace) p++;
            string name = p < s.Length && IdStart(s[p]) ? Ident() : null;
            if (brace && name != null && p < s.Length && s[p] == '}') p++;
            else if (brace) name = null;
            if (Array.IndexOf(Directives, name) < 0)
            {
                p = start;
                return null;
            }
            if (name == "else" || name == "end") Gobble();
            return name;
        }

        private Expr Reference()
        {
            int start = p++;
            bool quiet = p < s.Length && s[p] == '!';
            if (quiet) p++;
            bool brace = p < s.Length && s[p] == '{';
            if (brace) p++;
            if (p >= s.Length || !IdStart(s[p]))
            {
                p = start;
                return null;
            }
            Expr r = new Expr { Op = "ref", Name = Ident(), Quiet = quiet, At = Loc(start), Items = new List<Expr>() };
            while (p + 1 < s.Length && s[p] == '.' && IdStart(s[p + 1]))
            {
                p++;
                Expr part = new Expr { Name = Ident() };
                if (p < s.Length && s[p] == '(')
                {
                    p++;
                    part.Items = List(')');
                }
                r.Items.Add(part);
            }
            if (brace)
            {
                if (p >= s.Length || s[p] != '}') throw Error("Encountered \"" + (p < s.Length ? s[p].ToString() : "<EOF>") + "\", expected \"}\"", p);
                p++;
            }
            r.Text = s.Substring(start, p - start);
            return r;
        }

        private List<Expr> List(char close)
        {
            List<Expr> items = new List<Expr>();
            if (Op(close.ToString())) return items;
            do items.Add(Or()); while (Op(","));
            Ws(); Expect(close);
            return items;
        }

        private Expr Or()
        {
            Expr l = And();
            while (Op("||") || Word("or")) l = new Expr { Op = "||", L = l, R = And() };
            return l;
        }

        private Expr And()
        {
            Expr l = Not();
            while (Op("&&") || Word("and")) l = new Expr { Op = "&&", L = l, R = Not() };
            return l;
        }

        private Expr Not()
        {
            if (Op("!") || Word("not")) return new Expr { Op = "!", L = Not() };
            Expr l = Sum();
            string[] ops = { "==", "!=", "<=", ">=", "<", ">" }, words = { "eq", "ne", "le", "ge", "lt", "gt" };
            for (int i = 0; i < ops.Length; i++)
            {
                if (Op(ops[i]) || Word(words[i])) return new Expr { Op = ops[i], L = l, R = Sum() };
            }
            return l;
        }

        private Expr Sum()
        {
            Expr l = Product();
            while (true)
            {
                if (Op("+")) l = new Expr { Op = "+", L = l, R = Product() };
                else if (Op("-")) l = new Expr { Op = "-", L = l, R = Product() };
                else return l;
            }
        }

        private Expr Product()
        {
            Expr l = Primary();
            while (true)
            {
                string op = Op("*") ? "*" : Op("/") ? "/" : Op("%") ? "%" : null;
                if (op == null) return l;
                l = new Expr { Op = op, L = l, R = Primary() };
            }
        }

        private Expr Primary()
        {
            Ws();
            if (p >= s.Length) throw Error("Encountered \"<EOF>\"", p);
            char c = s[p];
            int start = p;
            if (c == '(')
            {
                p++;
                Expr e = Or();
                Ws(); Expect(')');
                return e;
            }
            if (c == '"' || c == '\'') return String(c);
            if (char.IsDigit(c) || (c == '-' && p + 1 < s.Length && char.IsDigit(s[p + 1]))) return Number();
            if (c == '[')
            {
                p++;
                List<Expr> items = new List<Expr>();
                if (Op("]")) return new Expr { Op = "list", Items = items };
                items.Add(Or());
                if (Op(".."))
                {
                    Expr last = Or();
                    Ws(); Expect(']');
                    return new Expr { Op = "range", L = items[0], R = last };
                }
                while (Op(",")) items.Add(Or());
                Ws(); Expect(']');
                return new Expr { Op = "list", Items = items };
            }
            if (c == '$')
            {
                Expr r = Reference();
                if (r != null) return r;
            }
            if (Word("true")) return new Expr { Op = "lit", Value = true };
            if (Word("false")) return new Expr { Op = "lit", Value = false };
            throw Error("Encountered \"" + c + "\"", start);
        }

        private Expr String(char quote)
        {
            int start = p++;
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (p >= s.Length) throw Error("Unterminated string", start);
                if (s[p] == quote && !(p + 1 < s.Length && s[p + 1] == quote)) break;
                if (s[p] == quote) p++;
                sb.Append(s[p++]);
            }
            p++;
            string text = sb.ToString();
            if (quote == '"' && (text.IndexOf('$') >= 0 || text.IndexOf('#') >= 0))
            {
                return new Expr { Op = "str", Body = new Parser(text, tag).ParseAll() };
            }
            return new Expr { Op = "lit", Value = text };
        }

        private Expr Number()
        {
            int start = p++;
            while (p < s.Length && char.IsDigit(s[p])) p++;
            if (p + 1 < s.Length && s[p] == '.' && char.IsDigit(s[p + 1]))
            {
                p++;
                while (p < s.Length && char.IsDigit(s[p])) p++;
                return new Expr { Op = "lit", Value = double.Parse(s.Substring(start, p - start), System.Globalization.CultureInfo.InvariantCulture) };
            }
            long n = long.Parse(s.Substring(start, p - start));
            return new Expr { Op = "lit", Value = n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n };
        }

        private static bool IdStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        private string Ident()
        {
            int start = p;
            while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_')) p++;
            return s.Substring(start, p - start);
        }

        private bool At(string text)
        {
            return Has(p, text);
        }

        private bool Op(string op)
        {
            Ws();
            if (!At(op)) return false;
            p += op.Length;
            return true;
        }

        private bool Word(string word)
        {
            Ws();
            int end = p + word.Length;
            if (!At(word) || (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_'))) return false;
            p = end;
            return true;
        }

        private void Ws()
        {
            while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
        }

        private void Expect(char c)
        {
            if (p >= s.Length || s[p] != c) throw Error("Encountered \"" + (p < s.Length ? s[p].ToString() : "<EOF>") + "\", expected \"" + c + "\"", p);
            p++;
        }

        /// <summary>A directive that ends its line also takes the line break, as Velocity does.</summary>
        private void Gobble()
        {
            int q = p;
            while (q < s.Length && (s[q] == ' ' || s[q] == '\t')) q++;
            if (Has(q, "\r\n")) p = q + 2;
            else if (q < s.Length && (s[q] == '\n' || s[q] == '\r')) p = q + 1;
        }

        private bool Has(int at, string text)
        {
            return at + text.Length <= s.Length && string.CompareOrdinal(s, at, text, 0, text.Length) == 0;
        }
    }

    internal class Renderer
    {
        private IContext ctx;

        public Renderer(IContext context)
        {
            ctx = context;
        }

        public void Render(List<Node> nodes, TextWriter w)
        {
            foreach (Node n in nodes)
            {
                if (n.Kind == "text") w.Write(n.Text);
                else if (n.Kind == "ref")
                {
                    object v = Eval(n.E);
                    w.Write(v != null ? v.ToString() : n.E.Quiet ? "" : n.E.Text);
                }
                else if (n.Kind == "set")
                {
                    object v = Eval(n.E);
                    if (v != null) ctx.Put(n.Text, v);
                }
                else if (n.Kind == "if")
                {
                    for (int i = 0; i < n.Conds.Count; i++)
                    {
                        if (n.Conds[i] == null || Truth(Eval(n.Conds[i])))
                        {
                            Render(n.Bodies[i], w);
                            break;
                        }
                    }
                }
                else Foreach(n, w);
            }
        }

        private void Foreach(Node n, TextWriter w)
        {
            IEnumerable items = Eval(n.E) as IEnumerable;
            if (items == null || items is string) return;
            bool had = ctx.ContainsKey(n.Text);
            object old = ctx.Get(n.Text), oldCount = ctx.Get("velocityCount");
            int count = 0;
            foreach (object item in items)
            {
                ctx.Put(n.Text, item);
                ctx.Put("velocityCount", ++count);
                Render(n.Bodies[0], w);
            }
            if (had) ctx.Put(n.Text, old); else ctx.Remove(n.Text);
            if (oldCount != null) ctx.Put("velocityCount", oldCount); else ctx.Remove("velocityCount");
        }

        private object Eval(Expr e)
        {
            switch (e.Op)
            {
                case "lit": return e.Value;
                case "ref": return Reference(e);
                case "str":
                    StringWriter sw = new StringWriter();
                    Render(e.Body, sw);
                    return sw.ToString();
                case "list":
                    ArrayList list = new ArrayList();
                    foreach (Expr item in e.Items) list.Add(Eval(item));
                    return list;
                case "range":
                    object from = Eval(e.L), to = Eval(e.R);
                    if (!IsNumber(from, 12) || !IsNumber(to, 12)) return null;
                    ArrayList range = new ArrayList();
                    int a = Convert.ToInt32(from), b = Convert.ToInt32(to);
                    for (int i = a; ; i += a <= b ? 1 : -1)
                    {
                        range.Add(i);
                        if (i == b) break;
                    }
                    return range;
                case "!": return !Truth(Eval(e.L));
                case "&&": return Truth(Eval(e.L)) && Truth(Eval(e.R));
                case "||": return Truth(Eval(e.L)) || Truth(Eval(e.R));
            }
            return Binary(e.Op, Eval(e.L), Eval(e.R));
        }

        private static bool Truth(object v)
        {
            return v is bool ? (bool)v : v != null;
        }

        /// <summary>Numbers are the type codes SByte(5) to Decimal(15); max 12 allows integers only.</summary>
        private static bool IsNumber(object v, int max)
        {
            int code = v == null ? 0 : (int)Type.GetTypeCode(v is Type ? (Type)v : v.GetType());
            return code >= 5 && code <= max;
        }

        private static object Binary(string op, object a, object b)
        {
            if (op == "==" || op == "!=")
            {
                bool eq = a == null || b == null ? a == b
                    : IsNumber(a, 15) && IsNumber(b, 15) ? Convert.ToDouble(a) == Convert.ToDouble(b)
                    : a.GetType() == b.GetType() ? a.Equals(b) : a.ToString() == b.ToString();
                return op == "==" ? eq : !eq;
            }
            bool compare = op.StartsWith("<") || op.StartsWith(">");
            if (!IsNumber(a, 15) || !IsNumber(b, 15)) return compare ? (object)false : null;
            if (compare)
            {
                int c = Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
                return op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
            }
            if (IsNumber(a, 12) && IsNumber(b, 12))
            {
                long x = Convert.ToInt64(a), y = Convert.ToInt64(b);
                if ((op == "/" || op == "%") && y == 0) return null;
                long r = op == "+" ? x + y : op == "-" ? x - y : op == "*" ? x * y : op == "/" ? x / y : x % y;
                return r >= int.MinValue && r <= int.MaxValue ? (object)(int)r : r;
            }
            double dx = Convert.ToDouble(a), dy = Convert.ToDouble(b);
            return op == "+" ? dx + dy : op == "-" ? dx - dy : op == "*" ? dx * dy : op == "/" ? dx / dy : dx % dy;
        }

        private object Reference(Expr e)
        {
            object o = ctx.Get(e.Name);
            foreach (Expr part in e.Items)
            {
                if (o == null) return null;
                o = part.Items == null ? Member(o, part.Name, e) : Call(o, part, e);
            }
            return o;
        }

        /// <summary>$x.key reads a property, else the key of a dictionary, else the column of a DataRow.</summary>
        private object Member(object o, string name, Expr e)
        {
            foreach (PropertyInfo pi in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (string.Equals(pi.Name, name, StringComparison.OrdinalIgnoreCase) && pi.GetIndexParameters().Length == 0 && pi.GetGetMethod() != null)
                {
                    return Invoke(pi.GetGetMethod(), o, new object[0], e);
                }
            }
            IDictionary d = o as IDictionary;
            if (d != null) return d.Contains(name) ? d[name] : null;
            DataRow row = o as DataRow;
            if (row != null) return row.Table.Columns.Contains(name) ? row[name] : null;
            return null;
        }

        /// <summary>A method that no overload fits gives null, so the reference is written out as written.</summary>
        private object Call(object o, Expr part, Expr e)
        {
            object[] args = new object[part.Items.Count];
            for (int i = 0; i < args.Length; i++) args[i] = Eval(part.Items[i]);
            foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (!string.Equals(m.Name, part.Name, StringComparison.OrdinalIgnoreCase) || ps.Length != args.Length) continue;
                object[] values = new object[args.Length];
                bool fits = true;
                for (int i = 0; i < args.Length && fits; i++)
                {
                    Type t = ps[i].ParameterType;
                    values[i] = args[i];
                    if (args[i] == null) fits = !t.IsValueType;
                    else if (!t.IsInstanceOfType(args[i]))
                    {
                        fits = IsNumber(args[i], 15) && IsNumber(t, 15);
                        if (fits) values[i] = Convert.ChangeType(args[i], t);
                    }
                }
                if (!fits) continue;
                object result = Invoke(m, o, values, e);
                return m.ReturnType == typeof(void) ? "" : result;
            }
            return null;
        }

        private object Invoke(MethodInfo m, object o, object[] args, Expr e)
        {
            try
            {
                return m.Invoke(o, args);
            }
            catch (TargetInvocationException x)
            {
                System.Exception inner = x.InnerException;
                throw new MethodInvocationException(string.Format("Invocation of method '{0}' in {1} threw exception {2} : {3} at {4}",
                    m.Name, o.GetType(), inner.GetType(), inner.Message, e.At), inner, m.Name);
            }
        }
    }
}
