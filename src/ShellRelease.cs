namespace Lordador.NativeShell;

using System.Net.Http;
using System.Text.Json;

/// <summary>
/// The newest release behind an app's <c>latest.json</c>, and whether that outranks what is installed.
/// </summary>
public static class ShellRelease
{
    /// <summary>
    /// One client for the process, shared across calls; each request fails after twenty seconds.
    /// </summary>
    private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

    /// <summary>
    /// Null when there is no feed, or when the feed holds no readable version.
    /// </summary>
    public static async Task<Version> Latest(Uri latestJson, CancellationToken ct = default)
    {
        if (latestJson is null)
        {
            return null;
        }

        // The ticks query replaces any existing query so cached copies of the feed are bypassed.
        UriBuilder cacheBusting = new(latestJson) { Query = $"t={DateTime.UtcNow.Ticks}" };
        using JsonDocument document = JsonDocument.Parse(await Http.GetStringAsync(cacheBusting.Uri, ct));
        // A pre-release suffix is dropped before parsing, so "2.3.1-beta" compares as 2.3.1.
        return document.RootElement.TryGetProperty("version", out JsonElement version)
            && version.ValueKind == JsonValueKind.String
            && Version.TryParse(version.GetString()?.Split('-')[0], out Version latest)
                ? latest
                : null;
    }

    /// <summary>Whether the feed holds something newer than the one installed.</summary>
    public static bool IsNewer(Version available, string installed) =>
        available is not null && Version.TryParse(installed?.Split('-')[0], out Version current) && available > current;

}
