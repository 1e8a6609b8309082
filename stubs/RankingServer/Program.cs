// Stand-in for the game's ranking server (not the real server). It keeps the entries in memory, one
// per player token (the User-Token header) and song, and computes every answer from what was posted.
// It answers by path, whatever the host name the game used.
var app = WebApplication.CreateBuilder(args).Build();
var entries = new List<Entry>();
const string Api = "/api/version/1.0.1";

List<Entry> Ranked(int songId) =>
    entries.Where(e => e.song_id == songId).OrderByDescending(e => e.score).ThenBy(e => e.id).ToList();

object Place(Entry e, int index) =>
    new { e.id, index_number = index + 1, e.song_id, e.character_id, e.name, e.score, e.token };

app.MapPost(Api + "/post-ranking", (HttpRequest request) =>
{
    IFormCollection form = request.Form;
    string token = request.Headers["User-Token"];
    lock (entries)
    {
        int songId = int.Parse(form["song_id"]);
        entries.RemoveAll(e => e.token == token && e.song_id == songId);
        var posted = new Entry(entries.Count == 0 ? 1 : entries.Max(e => e.id) + 1, token, form["name"],
            int.Parse(form["score"]), songId, int.Parse(form["character_id"]));
        entries.Add(posted);
        List<Entry> ranked = Ranked(songId);
        return Results.Json(new { data = new { list_ranking = ranked.Select(Place), user = Place(posted, ranked.IndexOf(posted)) } });
    }
});

app.MapGet(Api + "/list-ranking", (int song_id, HttpRequest request) =>
{
    lock (entries)
    {
        List<Entry> ranked = Ranked(song_id);
        int mine = ranked.FindIndex(e => e.token == request.Headers["User-Token"]);
        return Results.Json(new { data = new { top20 = ranked.Take(20).Select(Place), user_ranking = mine < 0 ? null : Place(ranked[mine], mine) } });
    }
});

app.MapGet(Api + "/user/info", (int song_id, HttpRequest request) =>
{
    lock (entries)
    {
        Entry mine = entries.FirstOrDefault(e => e.token == request.Headers["User-Token"] && e.song_id == song_id);
        return Results.Json(new { data = new { name = mine?.name ?? "", score = mine?.score ?? 0 } });
    }
});

app.Run();

record Entry(int id, string token, string name, int score, int song_id, int character_id);
