/// <summary>
/// Holds static read-only settings for the score server: account name, password, host, two API
/// paths, HTTP method and JSON content type.
/// </summary>
public class Config
{
    public static readonly string USER_NAME = "accountTest";
    public static readonly string PASS = "PASSWORD_PLACEHOLDER";

    public static readonly string HOST = "http://scoreboard.example/";
    public static readonly string URI = "demos/blog/api/v1/rank";
    public static readonly string URI_LIST = "demos/blog/api/v2/rank";
    public static readonly string METHOD = "POST";
    public static readonly string TYPE = "application/json";
}
