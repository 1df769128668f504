// Stand-in for the device-communication library Telves.Comms: PlainSerializer, the stand-in's own plain format for the Serialize/Deserialize members of the data objects (one "Name=value" line per public property, but an object's name or mark while it is the default; a list, array or nested object as its runtime type name and its own block in Base64, a list's block holding "Count" and one line per item by index).

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Telves.Comms.Core.DataFabric
{
    internal static class PlainSerializer
    {
        private static bool Simple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan);
        }

        /// <summary>The declared types of the properties that link to other objects (of the tree) rather than hold the object's own data.</summary>
        internal static readonly Type[] Odkazy = { typeof(object), typeof(PARAM.OBJEKTDATA), typeof(PARAM.OBJEKTCISLODATA), typeof(PARAM.TreeNodeStructure), typeof(PARAM.TreeStructure) };

        /// <summary>The public property of the name declared nearest the object's own class (one redeclared with new hides the base one).</summary>
        private static PropertyInfo Property(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }

        /// <summary>The value as text: a simple one invariant, any other as its runtime type name and its own block (Base64).</summary>
        private static string Text(object v, Type t)
        {
            return Simple(t) ? Convert.ToString(v, CultureInfo.InvariantCulture) : v.GetType().AssemblyQualifiedName + ":" + Convert.ToBase64String(Serialize(v).ToArray());
        }

        /// <summary>The item type of a list or array type.</summary>
        private static Type Prvek(Type t)
        {
            return t.IsArray ? t.GetElementType() : t.GetInterface("IList`1")?.GetGenericArguments()[0] ?? typeof(object);
        }

        /// <summary>The value that Text wrote for the type.</summary>
        private static object Value(string s, Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (Simple(t)) return t.IsEnum ? Enum.Parse(t, s) : t == typeof(DateTime) ? DateTime.Parse(s, CultureInfo.InvariantCulture) : t == typeof(TimeSpan) ? TimeSpan.Parse(s, CultureInfo.InvariantCulture) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            int c = s.IndexOf(':');
            t = Type.GetType(s.Substring(0, c), true);
            MemoryStream block = new MemoryStream(Convert.FromBase64String(s.Substring(c + 1)));
            if (!typeof(IList).IsAssignableFrom(t))
            {
                object o = Activator.CreateInstance(t, true);
                Deserialize(o, block);
                return o;
            }
            Dictionary<string, string> radky = Lines(block);
            Type e = Prvek(t);
            int n = int.Parse(radky["Count"], CultureInfo.InvariantCulture);
            IList list = t.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < n; i++)
            {
                object v = radky.TryGetValue(i.ToString(CultureInfo.InvariantCulture), out string x) ? Value(x, e) : e.IsValueType ? Activator.CreateInstance(e) : null;
                if (t.IsArray) list[i] = v;
                else list.Add(v);
            }
            return list;
        }

        /// <summary>The "Name=value" lines of a block by name.</summary>
        private static Dictionary<string, string> Lines(Stream stream)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string line in new StreamReader(stream, Encoding.UTF8).ReadToEnd().Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) d[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
            }
            return d;
        }

        /// <summary>Name and text (see Text) of each public property that is set and that the object holds: a list's count and items, else its settable properties but the links (Odkazy).</summary>
        private static IEnumerable<KeyValuePair<string, string>> Values(object o)
        {
            if (o is IList list)
            {
                Type e = Prvek(list.GetType());
                yield return new KeyValuePair<string, string>("Count", list.Count.ToString(CultureInfo.InvariantCulture));
                for (int i = 0; i < list.Count; i++) if (list[i] != null) yield return new KeyValuePair<string, string>(i.ToString(CultureInfo.InvariantCulture), Text(list[i], e));
                yield break;
            }
            foreach (PropertyInfo p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || Array.IndexOf(Odkazy, p.PropertyType) >= 0 || Property(o.GetType(), p.Name).DeclaringType != p.DeclaringType) continue;
                object v = p.GetValue(o);
                if (v == null) continue;
                yield return new KeyValuePair<string, string>(p.Name, Text(v, p.PropertyType));
            }
        }

        public static MemoryStream Serialize(object o)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> v in Values(o))
            {
                // A name or mark still at its default (NazevJeDefault, OznaceniJeDefault) is not written, so it reads back as the default.
                if (o is PARAM.OBJEKTCISLODATA c && (v.Key == "Nazev" && c.NazevJeDefault || v.Key == "Oznaceni" && c.OznaceniJeDefault)) continue;
                sb.Append(v.Key).Append('=').Append(v.Value.Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
            }
            return new MemoryStream(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        public static string ToXml(object o)
        {
            System.Xml.Linq.XElement e = new System.Xml.Linq.XElement(o.GetType().Name);
            foreach (KeyValuePair<string, string> v in Values(o)) e.Add(new System.Xml.Linq.XElement(v.Key, v.Value));
            return e.ToString();
        }

        public static void Deserialize(object o, Stream stream)
        {
            foreach (KeyValuePair<string, string> v in Lines(stream))
            {
                PropertyInfo p = Property(o.GetType(), v.Key);
                if (p == null || !p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                p.SetValue(o, Value(v.Value, p.PropertyType));
            }
        }
    }
}
