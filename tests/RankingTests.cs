/*
 * Runs the online ranking against a ScoreServer on loopback. The game's requests reach it because
 * HttpClient.DefaultProxy is pointed at the server's port, whatever host the game uses. The tests
 * cover submitting a score under a typed or default name, listing entries highest first, the
 * fallback after 12 seconds with no reply, and a direct JSON request with digest authentication.
 * Dispose stops the server only when the test started it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankingTests : SceneTest
{
    private readonly ScoreServer server = new ScoreServer(Config.USER_NAME, Config.PASS);
    private bool serverStarted;

    /// <summary>Points the game's fixed host at a free loopback port through the HTTP proxy setting, as a run does with HTTP_PROXY.</summary>
    private static int ProxyToFreePort()
    {
        // Binding port 0 lets the OS choose a free port. The listener is stopped so ScoreServer
        // can bind that port, and every HttpClient made afterwards sends its requests there.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        HttpClient.DefaultProxy = new WebProxy($"http://127.0.0.1:{port}");
        return port;
    }

    private void StartServer()
    {
        server.Start(ProxyToFreePort());
        serverStarted = true;
    }

    public override void Dispose()
    {
        if (serverStarted)
        {
            server.Stop();
        }
        base.Dispose();
    }

    [Fact]
    public void HighScoreIsSubmittedWithTheTypedOrADefaultName()
    {
        StartServer();
        Load("play");
        // The name is typed after the new-high-score panel appears. btnDone sends it, saves it and
        // moves CanvasMenu back to y 0.
        Do("wait 0.5", "collide Player box", "wait 0.2", "type fieldName Ann", "click btnDone", "wait 0.5");
        Assert.Equal(0, At("CanvasMenu").y);
        Assert.Equal("Ann", PlayerPrefs.GetString("name"));
        // Each entry holds the name, the score and the device id.
        Assert.Equal(("Ann", PlayerPrefs.GetInt("score"), SystemInfo.deviceUniqueIdentifier), server.entries.Single());
        // Typing nothing into fieldName makes the game send "name default" followed by a number
        // from 1 to 999.
        Do("click btnRepeat", "wait 1", "collide Player box", "wait 0.2", "type fieldName", "click btnDone", "wait 0.5");
        var (name, score, _) = server.entries.Last();
        Assert.StartsWith("name default", name);
        Assert.InRange(int.Parse(name.Substring("name default".Length)), 1, 999);
        Assert.Equal(PlayerPrefs.GetInt("score"), score);
    }

    [Fact]
    public void RankListsTheServerEntriesHighestFirst()
    {
        StartServer();
        // Entries are added in low-to-high order, so the list is in score order only if the rank
        // scene sorts them.
        server.entries.Add(("Bob", 30, "another device"));
        server.entries.Add(("Ann", 120, SystemInfo.deviceUniqueIdentifier));
        PlayerPrefs.SetInt("HighScore", 120);
        Load("rank");
        Do("wait 0.1");
        Assert.Equal("Your High Score: 120 m", Find("yourHighScore").GetComponent<Text>().text);
        Assert.Equal(-15, At("loadingInRank").x);
        GameObject[] rows = Engine.objects.Where(o => o.name == "row").ToArray();
        Assert.All(rows, row => Assert.Same(Find("Rank").transform, row.transform.parent));
        Assert.Equal(new[] { "1 Ann 120 m", "2 Bob 30 m" }, rows.Select(row => string.Join(" ",
            new[] { "stt", "name", "score" }.Select(part => row.transform.Find(part).GetComponent<Text>().text))));
        // Only the first row, whose entry carries this device's identifier, is coloured
        // differently from white.
        Assert.NotEqual(Color.white, rows[0].GetComponent<Image>().color);
        Assert.Equal(Color.white, rows[1].GetComponent<Image>().color);
    }

    [Fact]
    public void WithNoReplyRankShowsTheFallbackAfter12Seconds()
    {
        // Nothing listens on the proxy port, so every request fails. The fallback panel must stay
        // at x 20 until 12 s, then move to x 0.
        ProxyToFreePort();
        Load("rank");
        Do("wait 11.9");
        Assert.Equal(20, At("canvasInfoLoadDataFalse").x);
        Do("wait 0.1");
        Assert.Equal(-15, At("loadingInRank").x);
        Assert.Equal(0, At("canvasInfoLoadDataFalse").x);
    }

    [Fact]
    public void JsonRequestAnswersTheDigestChallenge()
    {
        StartServer();
        Load("rank");
        MonoBehaviour caller = Find("Click").GetComponent<Click>();
        // Runs the digest-authenticated JSON request directly as a coroutine. The server records
        // the entry and replies, and the reply body is written to the console.
        caller.StartCoroutine(RequestData.getData(caller, Config.USER_NAME, Config.PASS, Config.HOST, Config.URI, Config.METHOD, Config.TYPE,
            new Dictionary<string, string> { { "Content-Type", Config.TYPE } }, "{\"name\":\"Json\",\"score\":77,\"device_id\":\"device\"}"));
        Do("wait 0.1");
        Assert.Equal(("Json", 77, "device"), server.entries.Single());
        Assert.Contains("body author: {\"result\":\"ok\"}", output.ToString());
    }
}
