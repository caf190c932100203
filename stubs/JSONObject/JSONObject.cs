// Stand-in for the JSONObject asset (a JSON tree for Unity): parses text into a node, its [key] gives a child node and
// ToString() gives the node's text (a string node: its value); as the asset does, it prints strings inside the text
// between quotes as they are, unescaped. The parsing is handed to Newtonsoft.Json.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private readonly JToken mToken;

    public JSONObject(string inText)
    {
        try
        {
            mToken = JToken.Parse(inText);
        }
        catch (JsonException)
        {
            mToken = JValue.CreateNull();
        }
    }

    private JSONObject(JToken inToken)
    {
        mToken = inToken ?? JValue.CreateNull();
    }

    /// <summary>A missing key (or a node that is not an object) gives a null node.</summary>
    public JSONObject this[string inKey]
    {
        get { return new JSONObject(mToken is JObject o ? o[inKey] : null); }
    }

    public override string ToString()
    {
        return mToken.Type == JTokenType.String ? (string)mToken : Print(mToken);
    }

    private static string Print(JToken inToken)
    {
        switch (inToken.Type)
        {
            case JTokenType.Object:
                return "{" + string.Join(",", ((JObject)inToken).Properties().Select(p => "\"" + p.Name + "\":" + Print(p.Value))) + "}";
            case JTokenType.Array:
                return "[" + string.Join(",", inToken.Select(Print)) + "]";
            case JTokenType.String:
                return "\"" + (string)inToken + "\"";
            default:
                return inToken.ToString(Formatting.None);
        }
    }
}
