/*
 * Checks ShellRelease.Latest against a one-shot local HTTP server, and checks how IsNewer compares
 * versions. Serve answers a single request with the given body, then returns the parsed version
 * together with the query string the request carried.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Lordador.NativeShell.Tests;

/// <summary>The release check, against a latest.json served on this machine.</summary>
public class ShellReleaseTests
{
    /// <summary>Serves <paramref name="body"/> once on 127.0.0.1 and returns what Latest made of it and the query it sent.</summary>
    private static async Task<(Version Latest, string Query)> Serve(string body)
    {
        // Port 0 makes the system pick a free port, and the probe is stopped so that HttpListener
        // can bind that same port.
        TcpListener probe = new(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        using HttpListener listener = new();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // The single request is served on its own task, so Latest can be awaited meanwhile;
        // awaiting served afterwards yields the query.
        Task<string> served = Task.Run(async () =>
        {
            HttpListenerContext context = await listener.GetContextAsync();
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
            return context.Request.Url.Query;
        });

        // The feed URL carries old=1 so the test can see that Latest replaces the existing query.
        Version latest = await ShellRelease.Latest(new Uri($"http://127.0.0.1:{port}/latest.json?old=1"));
        return (latest, await served);
    }

    [Fact]
    public async Task LatestReadsTheFeedPastCaches()
    {
        (Version latest, string query) = await Serve("{\"version\": \"2.3.1-beta\"}");

        // The suffix of "2.3.1-beta" is dropped, leaving 2.3.1.
        Assert.Equal(new Version(2, 3, 1), latest);
        // The query is expected to be only t= followed by digits, replacing old=1.
        Assert.Matches("^\\?t=\\d+$", query);
        Assert.True(ShellRelease.IsNewer(latest, "2.3.0"));
    }

    [Theory]
    [InlineData("{\"version\": 3}")]
    [InlineData("{\"version\": \"next\"}")]
    [InlineData("{\"name\": \"2.0.0\"}")]
    public async Task AFeedWithoutAReadableVersionGivesNull(string body)
    {
        // A numeric version, a non-version string or a missing version key each give null.
        Assert.Null((await Serve(body)).Latest);
    }

    [Fact]
    public async Task NoFeedGivesNull()
    {
        Assert.Null(await ShellRelease.Latest(null));
    }

    /// <summary>
    /// Installed "2.3.1-beta" counts as 2.3.1, so it is not older; "2.3" is older. An unreadable
    /// installed version or a null available version gives false.
    /// </summary>
    [Theory]
    [InlineData("2.3.1", "2.3.1-beta", false)]
    [InlineData("2.3.1", "2.3", true)]
    [InlineData("2.3.1", "unknown", false)]
    [InlineData(null, "1.0", false)]
    public void IsNewerComparesWithoutSuffixes(string available, string installed, bool expected)
    {
        Assert.Equal(expected, ShellRelease.IsNewer(available is null ? null : new Version(available), installed));
    }
}
