// Stand-in for the Facebook SDK for Unity, not the service: sign-in answers at once with the
// player named by the settings FB_USER_ID and FB_FIRST_NAME, and API answers from a small graph
// held in memory, as JSON text like the real one; posts and invitations are only kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST }
}

public class FBResult
{
    public string Error { get; internal set; }
    public string Text { get; internal set; }
    public Texture2D Texture { get; internal set; }
}

public static class FB
{
    static readonly Dictionary<string, string> names = new Dictionary<string, string>();
    static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = string.Empty;
    public static string AppId { get { return Setting("FB_APP_ID", "0"); } }

    /// <summary>Not in the SDK: what Feed posted (link, linkName, linkCaption, picture), in order.</summary>
    public static List<string[]> Posts { get; } = new List<string[]>();
    /// <summary>Not in the SDK: what AppRequest sent (message, title), in order.</summary>
    public static List<string[]> Requests { get; } = new List<string[]>();
    /// <summary>Not in the SDK: a test sets how many of the next API calls fail.</summary>
    public static int FailingCalls;

    public static void Init(Action onInitComplete, Action<bool> onHideUnity)
    {
        IsInitialized = true;
        onInitComplete();
    }

    public static void Login(string scope, Action<FBResult> callback)
    {
        IsLoggedIn = true;
        UserId = Setting("FB_USER_ID", "1");
        names[UserId] = Setting("FB_FIRST_NAME", Environment.UserName);
        callback(new FBResult { Text = JsonSerializer.Serialize(new { user_id = UserId }) });
    }

    public static void Feed(string link = "", string linkName = "", string linkCaption = "", string picture = "")
    {
        Posts.Add(new[] { link, linkName, linkCaption, picture });
    }

    public static void AppRequest(string message, string title = "")
    {
        Requests.Add(new[] { message, title });
    }

    public static void API(string query, HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData = null)
    {
        callback(Answer(query, method, formData));
    }

    static FBResult Answer(string query, HttpMethod method, Dictionary<string, string> formData)
    {
        if (!IsLoggedIn) return new FBResult { Error = "An active access token must be used" };
        if (FailingCalls > 0)
        {
            FailingCalls--;
            return new FBResult { Error = "The request failed" };
        }
        if (method == HttpMethod.GET && query == "/me?fields=id,first_name")
            return new FBResult { Text = JsonSerializer.Serialize(new { id = UserId, first_name = names[UserId] }) };
        if (method == HttpMethod.POST && query == "/me/scores")
        {
            scores[UserId] = int.Parse(formData["score"]);
            return new FBResult { Text = JsonSerializer.Serialize(new { success = true }) };
        }
        if (method == HttpMethod.GET && query == "/app/scores?fields=score,user.limit(30)")
        {
            var data = scores.Select(s => new { score = s.Value, user = new { id = s.Key, name = names[s.Key] } });
            return new FBResult { Text = JsonSerializer.Serialize(new { data }) };
        }
        Match picture = Regex.Match(query, @"^/\w+/picture\?width=(\d+)&height=(\d+)$");
        if (method == HttpMethod.GET && picture.Success)
            return new FBResult { Text = string.Empty, Texture = new Texture2D(int.Parse(picture.Groups[1].Value), int.Parse(picture.Groups[2].Value)) };
        return new FBResult { Error = "Unknown path components: " + query };
    }

    static string Setting(string name, string otherwise)
    {
        return Environment.GetEnvironmentVariable(name) ?? otherwise;
    }

    internal static void ResetStandIn()
    {
        IsInitialized = IsLoggedIn = false;
        UserId = string.Empty;
        FailingCalls = 0;
        names.Clear();
        scores.Clear();
        Posts.Clear();
        Requests.Clear();
    }
}
