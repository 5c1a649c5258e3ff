/*
 * Checks that DigestAuthenticationClient reads a Digest challenge and answers it with an
 * Authorization header. The header's response field is recomputed here as the qop=auth digest: MD5
 * of HA1, nonce, nc, cnonce, qop and HA2, joined with colons.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DigestTests
{
    private static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.Default.GetBytes(text))).ToLowerInvariant();

    [Fact]
    public void ChallengeIsParsedAndAnsweredWithTheDigestResponse()
    {
        var client = new DigestAuthenticationClient("user", "secret", "POST", "/api/rank");
        client.setChallenge("Digest realm=\"game\", qop=\"auth\", nonce=\"abc123\", opaque=\"ff0=\", extra=\"a=b\"");

        // Strips "Digest ", splits on ", ", then splits each part at its first '=', so a value
        // such as "ff0=" keeps its trailing '='.
        var fields = client.getAuthorization().Substring("Digest ".Length).Split(", ")
            .Select(part => part.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

        Assert.Equal("game", fields["realm"]);
        Assert.Equal("auth", fields["qop"]);
        Assert.Equal("abc123", fields["nonce"]);
        Assert.Equal("ff0=", fields["opaque"]);
        Assert.DoesNotContain("extra", fields.Keys);
        // nc and cnonce are read back from the header because the client picks them itself.
        string expected = Md5(Md5("user:game:secret") + ":abc123:" + fields["nc"] + ":" + fields["cnonce"] + ":auth:" + Md5("POST:/api/rank"));
        Assert.Equal(expected, fields["response"]);
    }
}
