/// <summary>
/// Endpoint constants for the ranking service. The base URL embeds VERSION, and the action paths
/// that end in '=' expect a song id appended.
/// </summary>
public class ServiceConfig {
	public const string VERSION = "1.0.1";
	public const string BASE_URL = "https://api.ranking-service.example/api/version/"+VERSION;
	public const string ACTION_CHECKING = "/checking";
	public const string ACTION_POST_RANKING = "/post-ranking";
	public const string ACTION_GET_SONG_SCORE_RANKING = "/list-ranking?song_id=";
	public const string ACTION_GET_ALL_SONG_SCORE_RANKING = "/list-ranking";
	public const string ACTION_GET_USER_INFO = "/user/info?song_id=";
}
