// Stand-in for the game's ranking server: a small ASP.NET Core program on 127.0.0.1 that asks every
// POST for a digest answer (RFC 2617 style, as the game's DigestAuthenticationClient makes it), then
// keeps submitted scores in memory and lists them, highest first.
// Usage: ScoreServer PORT USER PASSWORD
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class ScoreServer
{
    public const string SaveUri = "/demos/blog/api/v1/rank";
    public const string ListUri = "/demos/blog/api/v2/rank";
    private const string Realm = "ranking";

    public readonly List<(string name, int score, string device_id)> entries = new List<(string, int, string)>();
    private readonly string user;
    private readonly string password;
    private readonly string nonce = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
    private readonly string opaque = RandomHex();
    private WebApplication app;

    public static void Main(string[] args)
    {
        new ScoreServer(args[1], args[2]).Start(int.Parse(args[0])).WaitForShutdown();
    }

    public ScoreServer(string user, string password)
    {
        this.user = user;
        this.password = password;
    }

    public WebApplication Start(int port)
    {
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        builder.Logging.ClearProviders();
        app = builder.Build();
        app.MapPost(SaveUri, context => Answer(context, true));
        app.MapPost(ListUri, context => Answer(context, false));
        app.StartAsync().Wait();
        return app;
    }

    public void Stop() => app.StopAsync().Wait();

    private static string RandomHex() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

    private static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();

    private async Task Answer(HttpContext context, bool save)
    {
        HttpRequest request = context.Request;
        Dictionary<string, string> fields;
        if (request.HasFormContentType)
        {
            fields = (await request.ReadFormAsync()).ToDictionary(f => f.Key, f => f.Value.ToString());
        }
        else
        {
            string body = await new StreamReader(request.Body).ReadToEndAsync();
            fields = body.Length == 0 ? new Dictionary<string, string>()
                : JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(body).ToDictionary(f => f.Key, f => f.Value.ToString());
            fields["Authorization"] = request.Headers.Authorization.ToString();
        }
        if (!Authorized(fields.GetValueOrDefault("Authorization", ""), request.Method, request.Path))
        {
            string challenge = $"Digest realm=\"{Realm}\", qop=\"auth\", nonce=\"{nonce}\", opaque=\"{opaque}\"";
            context.Response.Headers["WWW-Authenticate"] = challenge;
            context.Response.Headers["WWW-AuthenticateAPI"] = challenge;
            context.Response.StatusCode = 401;
            await context.Response.WriteAsJsonAsync(new { error = "unauthorized" });
            return;
        }
        object reply;
        lock (entries)
        {
            if (save)
            {
                entries.Add((fields.GetValueOrDefault("name", ""), int.Parse(fields.GetValueOrDefault("score", "0")), fields.GetValueOrDefault("device_id", "")));
            }
            reply = save ? new { result = "ok" }
                : entries.OrderByDescending(e => e.score).Select(e => new { e.name, e.score, e.device_id }).ToArray();
        }
        await context.Response.WriteAsJsonAsync(reply);
    }

    /// <summary>Recomputes the response for this server's account and nonce, the request's method and uri.</summary>
    private bool Authorized(string authorization, string method, string uri)
    {
        if (!authorization.StartsWith("Digest "))
        {
            return false;
        }
        Dictionary<string, string> parts = authorization.Substring(7).Split(',')
            .Select(part => part.Split('=', 2)).Where(p => p.Length == 2)
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim().Trim('"'));
        string expected = Md5(Md5($"{user}:{Realm}:{password}") + $":{nonce}:{parts.GetValueOrDefault("nc")}:{parts.GetValueOrDefault("cnonce")}:{parts.GetValueOrDefault("qop")}:" + Md5($"{method}:{uri}"));
        return parts.GetValueOrDefault("response") == expected;
    }
}
