// Stand-in for LitJson.JsonData (LitJson's JSON tree): an object, an array or a single value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;

namespace LitJson
{
    public class JsonData : IDictionary
    {
        internal enum Kind
        {
            Object,
            Array,
            String,
            Int,
            Long,
            Double,
            Boolean
        }

        internal Kind kind;
        internal object value;                                    // string, int, long, double or bool
        internal List<string> keys = new List<string>();          // object member names, in order
        internal Dictionary<string, JsonData> members = new Dictionary<string, JsonData>();
        internal List<JsonData> items = new List<JsonData>();     // array elements
        // A JSON null is kept as a null reference, as in LitJson.

        internal JsonData(Kind kind, object value)
        {
            this.kind = kind;
            this.value = value;
        }

        public bool IsArray
        {
            get { return kind == Kind.Array; }
        }

        public bool IsObject
        {
            get { return kind == Kind.Object; }
        }

        // Object member by name; a missing name throws KeyNotFoundException.
        public JsonData this[string name]
        {
            get
            {
                NeedKind(Kind.Object);
                return members[name];
            }
            set
            {
                NeedKind(Kind.Object);
                if (!members.ContainsKey(name))
                {
                    keys.Add(name);
                }
                members[name] = value;
            }
        }

        // Array element by index (or object member by position).
        public JsonData this[int index]
        {
            get
            {
                if (kind == Kind.Object)
                {
                    return members[keys[index]];
                }
                NeedKind(Kind.Array);
                return items[index];
            }
        }

        public int Count
        {
            get
            {
                if (kind == Kind.Object)
                {
                    return keys.Count;
                }
                NeedKind(Kind.Array);
                return items.Count;
            }
        }

        // True when this object has a member with that name.
        public bool Contains(string name)
        {
            return kind == Kind.Object && name != null && members.ContainsKey(name);
        }

        public string ToJson()
        {
            StringBuilder sb = new StringBuilder();
            JsonMapper.Write(this, sb);
            return sb.ToString();
        }

        // Values give their plain text (a string without quotes); objects and arrays their JSON.
        public override string ToString()
        {
            switch (kind)
            {
                case Kind.String:
                    return (string)value;
                case Kind.Int:
                    return ((int)value).ToString(CultureInfo.InvariantCulture);
                case Kind.Long:
                    return ((long)value).ToString(CultureInfo.InvariantCulture);
                case Kind.Double:
                    return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                case Kind.Boolean:
                    return ((bool)value).ToString();
                default:
                    return ToJson();
            }
        }

        private void NeedKind(Kind wanted)
        {
            if (kind != wanted)
            {
                throw new InvalidOperationException("JsonData is a " + kind + ", not a " + wanted);
            }
        }

        private static InvalidCastException BadCast(JsonData data, string target)
        {
            string what = data == null ? "null" : data.kind.ToString();
            return new InvalidCastException("JsonData holding " + what + " cannot be read as " + target);
        }

        public static implicit operator JsonData(int number)
        {
            return new JsonData(Kind.Int, number);
        }

        public static explicit operator int(JsonData data)
        {
            if (data == null || data.kind != Kind.Int)
            {
                throw BadCast(data, "int");
            }
            return (int)data.value;
        }

        public static explicit operator long(JsonData data)
        {
            if (data != null && data.kind == Kind.Int)
            {
                return (int)data.value;
            }
            if (data == null || data.kind != Kind.Long)
            {
                throw BadCast(data, "long");
            }
            return (long)data.value;
        }

        public static explicit operator bool(JsonData data)
        {
            if (data == null || data.kind != Kind.Boolean)
            {
                throw BadCast(data, "bool");
            }
            return (bool)data.value;
        }

        public static explicit operator string(JsonData data)
        {
            if (data == null)
            {
                return null;
            }
            if (data.kind != Kind.String)
            {
                throw BadCast(data, "string");
            }
            return (string)data.value;
        }

        // IDictionary view of an object's members (src casts to IDictionary for Contains).
        bool IDictionary.Contains(object key)
        {
            return Contains(key as string);
        }

        object IDictionary.this[object key]
        {
            get { return this[(string)key]; }
            set { this[(string)key] = (JsonData)value; }
        }

        void IDictionary.Add(object key, object value)
        {
            NeedKind(Kind.Object);
            string name = (string)key;
            members.Add(name, (JsonData)value);
            keys.Add(name);
        }

        void IDictionary.Clear()
        {
            NeedKind(Kind.Object);
            keys.Clear();
            members.Clear();
        }

        void IDictionary.Remove(object key)
        {
            NeedKind(Kind.Object);
            string name = (string)key;
            if (members.Remove(name))
            {
                keys.Remove(name);
            }
        }

        ICollection IDictionary.Keys
        {
            get { return new List<string>(keys); }
        }

        ICollection IDictionary.Values
        {
            get
            {
                List<JsonData> values = new List<JsonData>();
                foreach (string name in keys)
                {
                    values.Add(members[name]);
                }
                return values;
            }
        }

        bool IDictionary.IsFixedSize
        {
            get { return false; }
        }

        bool IDictionary.IsReadOnly
        {
            get { return false; }
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return Entries().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Entries().GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            foreach (DictionaryEntry entry in Entries())
            {
                array.SetValue(entry, index++);
            }
        }

        int ICollection.Count
        {
            get { return Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        private OrderedDictionary Entries()
        {
            NeedKind(Kind.Object);
            OrderedDictionary table = new OrderedDictionary();
            foreach (string name in keys)
            {
                table[name] = members[name];
            }
            return table;
        }
    }
}
