// Stand-in for LitJson.JsonMapper (LitJson's reader and writer): parses JSON text into a JsonData tree and writes objects as JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        // Parses JSON text (the parsing itself is done by System.Text.Json).
        public static JsonData ToObject(string json)
        {
            if (json != null && json.Length > 0 && json[0] == '\uFEFF')
            {
                json = json.Substring(1);
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Build(doc.RootElement);
            }
        }

        // Writes a value, a JsonData tree, a list, a dictionary, or the public fields and properties of an object.
        public static string ToJson(object obj)
        {
            StringBuilder sb = new StringBuilder();
            Write(obj, sb);
            return sb.ToString();
        }

        private static JsonData Build(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData obj = new JsonData(JsonData.Kind.Object, null);
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        if (!obj.members.ContainsKey(p.Name))
                        {
                            obj.keys.Add(p.Name);
                        }
                        obj.members[p.Name] = Build(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JsonData arr = new JsonData(JsonData.Kind.Array, null);
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.items.Add(Build(item));
                    }
                    return arr;
                case JsonValueKind.String:
                    return new JsonData(JsonData.Kind.String, e.GetString());
                case JsonValueKind.Number:
                    return BuildNumber(e);
                case JsonValueKind.True:
                    return new JsonData(JsonData.Kind.Boolean, true);
                case JsonValueKind.False:
                    return new JsonData(JsonData.Kind.Boolean, false);
                default:
                    return null;
            }
        }

        // Whole numbers become int (or long when too big); others double.
        private static JsonData BuildNumber(JsonElement e)
        {
            string text = e.GetRawText();
            bool whole = text.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0;
            int i;
            long l;
            if (whole && e.TryGetInt32(out i))
            {
                return new JsonData(JsonData.Kind.Int, i);
            }
            if (whole && e.TryGetInt64(out l))
            {
                return new JsonData(JsonData.Kind.Long, l);
            }
            return new JsonData(JsonData.Kind.Double, e.GetDouble());
        }

        internal static void Write(object obj, StringBuilder sb)
        {
            if (obj == null)
            {
                sb.Append("null");
                return;
            }
            JsonData data = obj as JsonData;
            if (data != null)
            {
                WriteData(data, sb);
                return;
            }
            if (obj is string || obj is char)
            {
                WriteString(obj.ToString(), sb);
                return;
            }
            if (obj is bool)
            {
                sb.Append((bool)obj ? "true" : "false");
                return;
            }
            if (obj is Enum)
            {
                sb.Append(Convert.ToInt64(obj, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                return;
            }
            if (obj is double || obj is float || obj is decimal)
            {
                WriteDouble(Convert.ToDouble(obj, CultureInfo.InvariantCulture), sb);
                return;
            }
            if (obj.GetType().IsPrimitive)
            {
                sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
                return;
            }
            IDictionary dict = obj as IDictionary;
            if (dict != null)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dict)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    WriteString(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), sb);
                    sb.Append(':');
                    Write(entry.Value, sb);
                }
                sb.Append('}');
                return;
            }
            IEnumerable list = obj as IEnumerable;
            if (list != null)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    Write(item, sb);
                }
                sb.Append(']');
                return;
            }
            WriteFields(obj, sb);
        }

        // Public instance fields, then public readable properties (indexers left out).
        private static void WriteFields(object obj, StringBuilder sb)
        {
            Type type = obj.GetType();
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                WriteMember(f.Name, f.GetValue(obj), ref first, sb);
            }
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0)
                {
                    WriteMember(p.Name, p.GetValue(obj, null), ref first, sb);
                }
            }
            sb.Append('}');
        }

        private static void WriteMember(string name, object value, ref bool first, StringBuilder sb)
        {
            if (!first)
            {
                sb.Append(',');
            }
            first = false;
            WriteString(name, sb);
            sb.Append(':');
            Write(value, sb);
        }

        private static void WriteData(JsonData data, StringBuilder sb)
        {
            switch (data.kind)
            {
                case JsonData.Kind.Object:
                    sb.Append('{');
                    for (int i = 0; i < data.keys.Count; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append(',');
                        }
                        WriteString(data.keys[i], sb);
                        sb.Append(':');
                        Write(data.members[data.keys[i]], sb);
                    }
                    sb.Append('}');
                    break;
                case JsonData.Kind.Array:
                    sb.Append('[');
                    for (int i = 0; i < data.items.Count; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append(',');
                        }
                        Write(data.items[i], sb);
                    }
                    sb.Append(']');
                    break;
                default:
                    Write(data.value, sb);
                    break;
            }
        }

        // A double always keeps a decimal point so it reads back as a double.
        private static void WriteDouble(double d, StringBuilder sb)
        {
            string text = d.ToString("R", CultureInfo.InvariantCulture);
            if (text.IndexOfAny(new char[] { '.', 'E', 'e', 'N', 'I' }) < 0)
            {
                text += ".0";
            }
            sb.Append(text);
        }

        // Quoted string; control and non-ASCII characters as \uXXXX escapes.
        private static void WriteString(string s, StringBuilder sb)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    default:
                        if (c < ' ' || c > '~')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
