/*
 * Turns a list of objects into line-based text and back, keeping only each object's public
 * read/write properties of simple type. Serialize writes the header line and then one line per
 * element. DeSerialize checks the header with SupportedFormat, rebuilds each element from its
 * stored type name through FindType and reflection, and sets the listed properties. ToText and
 * FromText convert values in mirrored ways with the invariant culture. Escape and Unescape keep
 * '|', '=' and line breaks out of names and values, so a line can be split on plain characters.
 * Each element's own concrete type is stored, so a list of a base type gets its derived elements
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Compact text form of a list of plain objects, made of their public read/write properties
    /// of simple type (strings, numbers, bool, enums, DateTime, nullables, anything with a string
    /// TypeConverter); other properties are not stored.
    /// Layout: the header line, then one line per element: its type, and "|Name=value" per
    /// property ("|Name" alone for null); a null element is the line "null".
    /// </summary>
    public class FastSimpleStringSerialization
    {
        /// <summary>
        /// Also acts as the format's version marker: SupportedFormat accepts data only when it is
        /// this line alone or starts with it followed by '\n'.
        /// </summary>
        private const string Header = "#FSSS1";
        /// <summary>
        /// A type line always contains ", " before the assembly name, so it can never equal this
        /// marker.
        /// </summary>
        private const string NullElement = "null";

        public string Serialize<T>(IList<T> list)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Header).Append('\n');
            // A null list gives just the header, which DeSerialize reads back as an empty list,
            // not as null.
            if (list == null) return sb.ToString();
            foreach (T item in list)
            {
                if (item == null)
                {
                    sb.Append(NullElement).Append('\n');
                    continue;
                }
                Type t = item.GetType();
                // The type is stored as its full name plus the assembly's simple name, with no
                // version, e.g. "My.Ns.Item, MyLib"; FindType resolves it on reading.
                sb.Append(Escape(t.FullName + ", " + t.Assembly.GetName().Name));
                foreach (PropertyInfo p in StoredProperties(t))
                {
                    sb.Append('|').Append(Escape(p.Name));
                    object v = p.GetValue(item, null);
                    // A null value writes only "|Name", while an empty string writes "|Name=", so
                    // DeSerialize can tell the two apart.
                    if (v != null)
                        sb.Append('=').Append(Escape(ToText(v)));
                }
                sb.Append('\n');
            }
            return sb.ToString();
        }

        public bool SupportedFormat(string data)
        {
            return data != null && (data == Header || data.StartsWith(Header + "\n", StringComparison.Ordinal));
        }

        public List<T> DeSerialize<T>(string data)
        {
            if (!SupportedFormat(data))
                throw new FormatException("Formato non supportato.");

            List<T> res = new List<T>();
            string[] lines = data.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Length == 0) continue;
                if (line == NullElement)
                {
                    res.Add(default(T));
                    continue;
                }
                // escaped text holds no raw '|' or '=', so plain splits are exact
                string[] parts = line.Split('|');
                Type t = FindType(Unescape(parts[0]), typeof(T));
                // Passing true lets a non-public parameterless constructor be used; a type without
                // one throws here. Properties missing from the line keep the values the
                // constructor gave.
                object item = Activator.CreateInstance(t, true);
                for (int j = 1; j < parts.Length; j++)
                {
                    string part = parts[j];
                    int eq = part.IndexOf('=');
                    string name = Unescape(eq < 0 ? part : part.Substring(0, eq));
                    PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    // A name that matches no writable, non-indexed public property is ignored
                    // instead of failing.
                    if (p == null || !p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                    // Example: "|Count=3" on an int property sets 3, "|Note=" sets "", and "|Note"
                    // sets null.
                    p.SetValue(item, eq < 0 ? null : FromText(Unescape(part.Substring(eq + 1)), p.PropertyType), null);
                }
                // Throws InvalidCastException when the stored type is not assignable to T.
                res.Add((T)item);
            }
            return res;
        }

        private static IEnumerable<PropertyInfo> StoredProperties(Type t)
        {
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // GetSetMethod() and GetGetMethod() without arguments return only public
                // accessors, so a property with a private setter is left out.
                if (!p.CanRead || p.GetSetMethod() == null || p.GetGetMethod() == null) continue;
                if (p.GetIndexParameters().Length > 0) continue;
                if (!IsSimple(p.PropertyType)) continue;
                yield return p;
            }
        }

        private static bool IsSimple(Type t)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (u.IsPrimitive || u.IsEnum || u == typeof(string) || u == typeof(decimal) || u == typeof(DateTime))
                return true;
            // A property typed object is never stored, whatever value it holds.
            if (u == typeof(object)) return false;
            TypeConverter c = TypeDescriptor.GetConverter(u);
            // The base TypeConverter is what types without a converter of their own get, so it is
            // rejected; a specific converter must also convert both to and from string.
            return c.GetType() != typeof(TypeConverter) && c.CanConvertTo(typeof(string)) && c.CanConvertFrom(typeof(string));
        }

        private static string ToText(object v)
        {
            if (v is string) return (string)v;
            // The round-trip "o" format keeps the ticks and the Kind, which FromText restores with
            // RoundtripKind.
            if (v is DateTime) return ((DateTime)v).ToString("o", CultureInfo.InvariantCulture);
            // Enums are written as their number, e.g. a member with value 3 becomes "3", and a
            // flags combination of 1 and 4 becomes "5".
            if (v is Enum) return Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            if (v is IConvertible) return Convert.ToString(v, CultureInfo.InvariantCulture);
            return TypeDescriptor.GetConverter(v.GetType()).ConvertToInvariantString(v);
        }

        private static object FromText(string s, Type type)
        {
            // A nullable property parses to its underlying type; null itself never reaches this
            // method, since it is written as a bare name.
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            if (u == typeof(string)) return s;
            if (u == typeof(DateTime)) return DateTime.ParseExact(s, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (u.IsEnum) return Enum.ToObject(u, long.Parse(s, CultureInfo.InvariantCulture));
            // Covers numbers, bool, char and decimal, e.g. "1.5" becomes the double 1.5 whatever
            // the current culture is.
            if (typeof(IConvertible).IsAssignableFrom(u)) return Convert.ChangeType(s, u, CultureInfo.InvariantCulture);
            return TypeDescriptor.GetConverter(u).ConvertFromInvariantString(s);
        }

        private static Type FindType(string name, Type declared)
        {
            // Returns null instead of throwing when the stored name cannot be resolved as written.
            Type t = Type.GetType(name, false);
            if (t != null) return t;
            // Fallback by full name alone: first T's own assembly, then each loaded assembly in
            // turn, the first match winning.
            string fullName = name.Split(',')[0].Trim();
            t = declared.Assembly.GetType(fullName, false);
            if (t != null) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(fullName, false);
                if (t != null) return t;
            }
            throw new TypeLoadException("Tipo non trovato: " + name);
        }

        private static string Escape(string s)
        {
            // The backslash is escaped too, so a literal backslash before 'p' or 'e' is not read
            // back as an escape; e.g. "a|b=c" becomes "a\pb\ec".
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '|': sb.Append("\\p"); break;
                    case '=': sb.Append("\\e"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // A lone backslash at the end is kept as it is; an unknown escape yields its
                // second character, which is how "\\" gives back a single '\'.
                if (c != '\\' || i + 1 == s.Length)
                {
                    sb.Append(c);
                    continue;
                }
                char n = s[++i];
                switch (n)
                {
                    case 'p': sb.Append('|'); break;
                    case 'e': sb.Append('='); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    default: sb.Append(n); break;
                }
            }
            return sb.ToString();
        }
    }
}
