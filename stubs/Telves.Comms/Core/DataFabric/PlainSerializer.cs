// Stand-in for the device-communication library Telves.Comms: PlainSerializer, the stand-in's own plain format for the Serialize/Deserialize members of the data objects (one "Name=value" line per simple public property).

using System;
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
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
        }

        /// <summary>Name and invariant text of each simple public property that is set.</summary>
        private static IEnumerable<KeyValuePair<string, string>> Values(object o)
        {
            foreach (PropertyInfo p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || !Simple(p.PropertyType)) continue;
                object v = p.GetValue(o);
                if (v == null) continue;
                yield return new KeyValuePair<string, string>(p.Name, Convert.ToString(v, CultureInfo.InvariantCulture));
            }
        }

        public static MemoryStream Serialize(object o)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> v in Values(o))
            {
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
            string text = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            foreach (string line in text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0) continue;
                PropertyInfo p = o.GetType().GetProperty(line.Substring(0, eq), BindingFlags.Public | BindingFlags.Instance);
                if (p == null || !p.CanWrite || !Simple(p.PropertyType)) continue;
                string s = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                object v = t.IsEnum ? Enum.Parse(t, s) : t == typeof(DateTime) ? DateTime.Parse(s, CultureInfo.InvariantCulture) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
                p.SetValue(o, v);
            }
        }
    }
}
