namespace Lordador.NativeShell;

public class ShellOptions
{
    public ShellApp App { get; init; }

    public ShellFeatures Features { get; init; }

    /// <summary>
    /// The words this copy speaks: the table for the app, with whatever wording the app supplies.
    /// Precomputed at startup so every caller reads one immutable value.
    /// </summary>
    public ShellTexts Texts { get; init; }

    /// <summary>Whether this build was packaged with the capability on.</summary>
    public bool Has(ShellFeatures feature) => (Features & feature) == feature;

    /// <summary>
    /// Hosts that should always stay inside the shell, because they are the app being wrapped. The
    /// app's own host is always among them, including from a start override.
    /// </summary>
    public bool IsAppHost(string host)
    {
        // An empty host, as on a mailto address, is never an app host.
        if (string.IsNullOrEmpty(host))
        {
            return false;
        }

        // Both the packaged start host and an override's host count, so an override stays inside
        // the shell.
        return string.Equals(host, App.Start.Host, StringComparison.OrdinalIgnoreCase)
            || string.Equals(host, Start?.Host, StringComparison.OrdinalIgnoreCase)
            || App.AppHosts.Contains(host, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether a page is this app's own, loaded over a web scheme on one of its hosts.
    /// </summary>
    public bool IsAppPage(Uri page) =>
        page is { IsAbsoluteUri: true } && page.Scheme is "https" or "http" && IsAppHost(page.Host);

    public string DataDirectory { get; init; }

    /// <summary>The installed version.</summary>
    public string Version { get; init; }

    /// <summary>Right-click inspection of the webview.</summary>
    public bool DevTools { get; init; }

    /// <summary>
    /// The DevTools protocol's port, when one was asked for.
    /// </summary>
    public int? DebugPort { get; init; }

    /// <summary>
    /// Where a fresh launch begins. The app's scheme, hosts and data are untouched, so an override
    /// exercises the same origin, cookies and update feed while showing the page of interest.
    /// </summary>
    public Uri Start { get; init; }

    /// <summary>
    /// Start falls back to the app's own start when no override is given, so Start is non-null
    /// whenever App.Start is.
    /// </summary>
    public static ShellOptions Create(ShellApp app, System.Reflection.Assembly head, string dataDirectory, string version, bool devTools, Uri start = null, int? debugPort = null) =>
        new()
        {
            App = app,
            Features = ShellFeatureSwitches.From(head),
            Texts = app.Texts(),
            Start = start ?? app.Start,
            DataDirectory = dataDirectory,
            Version = version,
            DevTools = devTools,
            DebugPort = debugPort,
        };

    /// <summary>
    /// The DevTools port from this app's own environment variable, when it is above 1024 and a valid port.
    /// </summary>
    public static int? DebugPortFromEnvironment(ShellApp app)
    {
        string value = Environment.GetEnvironmentVariable(app.DebugPortVariable);

        // Only ports from 1025 to 65535 are accepted; anything else, including unparsable text,
        // gives null.
        return int.TryParse(value, out int port) && port is > 1024 and < 65536 ? port : null;
    }

    public static Uri StartFromEnvironment(ShellApp app)
    {
        string value = Environment.GetEnvironmentVariable(app.UrlVariable);

        // Only absolute http or https addresses are accepted as an override; anything else gives
        // null.
        return Uri.TryCreate(value, UriKind.Absolute, out Uri uri) && uri.Scheme is "https" or "http" ? uri : null;
    }
}
