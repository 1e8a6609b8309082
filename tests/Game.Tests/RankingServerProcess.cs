using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Starts the ranking server stand-in on a free loopback port for this test run, and points the
/// game's web requests at it through the standard https_proxy and SSL_CERT_FILE settings before any is sent.
/// </summary>
static class RankingServerProcess
{
    static Process server;
    public static string Url;

    /// <summary>The TLS library reads SSL_CERT_FILE from the process environment itself.</summary>
    [DllImport("libc")]
    static extern int setenv(string name, string value, int overwrite);

    [ModuleInitializer]
    internal static void Start()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string ca = Path.Combine(Path.GetTempPath(), "ranking-ca-" + Guid.NewGuid().ToString("N") + ".pem");
        Environment.SetEnvironmentVariable("https_proxy", Url);
        setenv("SSL_CERT_FILE", ca, 1);

        string build = AppContext.BaseDirectory;
        string root = build;
        while (!File.Exists(Path.Combine(root, "Game.sln")))
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        string configuration = new DirectoryInfo(build.TrimEnd('/')).Parent.Name;
        string dll = Path.Combine(root, "stubs", "RankingServer", "bin", configuration, "net10.0", "RankingServer.dll");
        server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url} --ca \"{ca}\"") { RedirectStandardOutput = true });
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => { server.Kill(true); File.Delete(ca); };
    }

    /// <summary>Waits until the server answers, for at most 30 s.</summary>
    public static HttpClient Client()
    {
        var client = new HttpClient(new HttpClientHandler { UseProxy = false }) { BaseAddress = new Uri(Url + "/api/version/1.0.1/") };
        for (int i = 0; i < 300; i++)
        {
            try
            {
                client.GetAsync("user/info?song_id=0").Result.EnsureSuccessStatusCode();
                return client;
            }
            catch (AggregateException) { Thread.Sleep(100); }
            catch (HttpRequestException) { Thread.Sleep(100); }
        }
        throw new TimeoutException("The ranking server did not start: " + server.StandardOutput.ReadToEnd());
    }
}
