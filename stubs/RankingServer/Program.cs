// Stand-in for the game's ranking server (not the real server). It keeps the entries in memory, one
// per player token (the User-Token header) and song, and computes every answer from what was posted.
// It answers by path, whatever the host name the game used.
// The game's URLs are https: through the standard https_proxy setting the game asks this server to
// CONNECT to the host, then speaks TLS in that tunnel. The server answers with a certificate it makes
// for the host, signed by a CA of its own whose certificate it writes to the file that --ca names
// (the game trusts it through the standard SSL_CERT_FILE setting).
using System.Buffers;
using System.IO.Pipelines;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Nerdbank.Streams;

var builder = WebApplication.CreateBuilder(args);
DateTimeOffset now = DateTimeOffset.UtcNow;
var caRequest = new CertificateRequest("CN=Ranking server stand-in CA", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
caRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
X509Certificate2 ca = caRequest.CreateSelfSigned(now.AddDays(-1), now.AddYears(1));
string caFile = Path.GetFullPath(builder.Configuration["ca"] ?? Path.Combine(Path.GetTempPath(), "ranking-ca.pem"));
File.WriteAllText(caFile, ca.ExportCertificatePem());
Console.WriteLine("CA certificate: " + caFile);

X509Certificate2 CertificateFor(string host)
{
    RSA key = RSA.Create(2048);
    var request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddDnsName(host);
    request.CertificateExtensions.Add(names.Build());
    using X509Certificate2 certificate = request.Create(ca, now.AddDays(-1), now.AddDays(30), RandomNumberGenerator.GetBytes(8));
    return certificate.CopyWithPrivateKey(key);
}

builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureEndpointDefaults(listen => listen.Use(next => async connection =>
{
    PipeReader input = connection.Transport.Input;
    ReadResult read = await input.ReadAsync();
    string head = Encoding.ASCII.GetString(read.Buffer.ToArray());
    if (!head.StartsWith("CONNECT "))
    {
        input.AdvanceTo(read.Buffer.Start);
        await next(connection);
        return;
    }
    // The client sends nothing more until it has the answer, so the head ends the bytes read.
    while (!head.EndsWith("\r\n\r\n") && !read.IsCompleted)
    {
        input.AdvanceTo(read.Buffer.Start, read.Buffer.End);
        read = await input.ReadAsync();
        head = Encoding.ASCII.GetString(read.Buffer.ToArray());
    }
    input.AdvanceTo(read.Buffer.End);
    await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
    var tls = new SslStream(connection.Transport.AsStream());
    await tls.AuthenticateAsServerAsync(CertificateFor(head.Split(' ')[1].Split(':')[0]));
    connection.Transport = tls.UsePipe();
    await next(connection);
})));
var app = builder.Build();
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
