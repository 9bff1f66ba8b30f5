// Stand-in for JSONObject (a small JSON library): a parsed JSON node with keys/list/str/n/b.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    // Object: keys[i] names list[i]. Array: list holds the elements.
    public List<string> keys = new List<string>();
    public List<JSONObject> list = new List<JSONObject>();
    public string str;
    public double n;
    public bool b;

    private JsonValueKind kind = JsonValueKind.Null;
    private string text = "null";   // JSON text of this node

    // Parses JSON text (with System.Text.Json); text that is not JSON gives a null node.
    public JSONObject(string json)
    {
        JsonDocument doc;
        try
        {
            doc = JsonDocument.Parse(json == null ? string.Empty : json.TrimStart('\uFEFF'));
        }
        catch (JsonException)
        {
            return;
        }
        using (doc)
        {
            Fill(doc.RootElement);
        }
    }

    private JSONObject(JsonElement e)
    {
        Fill(e);
    }

    private void Fill(JsonElement e)
    {
        kind = e.ValueKind;
        text = e.GetRawText();
        switch (kind)
        {
            case JsonValueKind.Object:
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JsonValueKind.Array:
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JsonValueKind.String:
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                n = e.GetDouble();
                break;
            case JsonValueKind.True:
                b = true;
                break;
        }
    }

    public int Count
    {
        get { return list.Count; }
    }

    public JSONObject this[int index]
    {
        get { return list[index]; }
    }

    public bool HasField(string name)
    {
        return kind == JsonValueKind.Object && keys.Contains(name);
    }

    // The member with that name, or null when there is none.
    public JSONObject GetField(string name)
    {
        if (kind != JsonValueKind.Object)
        {
            return null;
        }
        int i = keys.IndexOf(name);
        return i < 0 ? null : list[i];
    }

    // Object members as text: strings as they are, other values as their JSON text.
    public Dictionary<string, string> ToDictionary()
    {
        if (kind != JsonValueKind.Object)
        {
            return null;
        }
        Dictionary<string, string> dict = new Dictionary<string, string>();
        for (int i = 0; i < keys.Count; i++)
        {
            JSONObject v = list[i];
            dict[keys[i]] = v.kind == JsonValueKind.String ? v.str : v.text;
        }
        return dict;
    }

    public override string ToString()
    {
        return text;
    }
}
