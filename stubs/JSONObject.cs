// Stand-in for the JSONObject library: a small working replacement with the members the scripts
// call. Parsing hands on to System.Text.Json. ToString gives JSON text in which a string comes out
// between double quotes with nothing escaped; text that is not JSON gives "null".
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private readonly JsonNode node;

    private JSONObject(JsonNode node)
    {
        this.node = node;
    }

    public JSONObject(string str, bool strict) : this(Parse(str))
    {
    }

    public JSONObject(Dictionary<string, string> dic) : this(new JsonObject(dic.Select(p => KeyValuePair.Create(p.Key, (JsonNode)JsonValue.Create(p.Value)))))
    {
    }

    private static JsonNode Parse(string str)
    {
        try
        {
            return JsonNode.Parse(str);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public bool IsArray => node is JsonArray;

    public int Count => node is JsonArray array ? array.Count : node is JsonObject obj ? obj.Count : 0;

    public JSONObject this[int index] => new JSONObject(((JsonArray)node)[index]);

    public JSONObject this[string key] => new JSONObject(((JsonObject)node)[key]);

    public bool HasField(string name) => node is JsonObject obj && obj.ContainsKey(name);

    public override string ToString() => Write(node);

    private static string Write(JsonNode node)
    {
        switch (node)
        {
            case null:
                return "null";
            case JsonArray array:
                return "[" + string.Join(",", array.Select(Write)) + "]";
            case JsonObject obj:
                return "{" + string.Join(",", obj.Select(p => "\"" + p.Key + "\":" + Write(p.Value))) + "}";
            default:
                return node.GetValueKind() == JsonValueKind.String ? "\"" + node.GetValue<string>() + "\"" : node.ToJsonString();
        }
    }
}
