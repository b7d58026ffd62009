// Stand-in for the Facebook helper Util, not the SDK's own: the graph address of a picture, and the
// profile and scores read from the graph's JSON with System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Util
{
    public static string GetPictureURL(string facebookID, int width, int height)
    {
        return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
    }

    public static Dictionary<string, string> DeserializeJSONProfile(string response)
    {
        using (JsonDocument document = JsonDocument.Parse(response))
            return document.RootElement.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ToString());
    }

    /// <summary>One Dictionary a score: "score" and "user", a Dictionary with "id" and "name".</summary>
    public static List<object> DeserializeScores(string response)
    {
        using (JsonDocument document = JsonDocument.Parse(response))
            return document.RootElement.GetProperty("data").EnumerateArray().Select(entry => (object)new Dictionary<string, object>
            {
                ["score"] = entry.GetProperty("score").GetInt64(),
                ["user"] = entry.GetProperty("user").EnumerateObject().ToDictionary(p => p.Name, p => (object)p.Value.ToString()),
            }).ToList();
    }
}
