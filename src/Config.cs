/// <summary>
/// Compile-time settings; VideoURL prepends ASSETS_URL to each relative video path.
/// </summary>
public static class Config
{
    public const string API_URL = "http://api.example/api/";
    public const string ASSETS_URL = "http://assets.example/app/prod/";
    public const string PLATFORM = "android";
}
