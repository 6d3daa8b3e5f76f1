/*
 * Checks ShellOptions.Create, the environment readers a head calls before it, and the name
 * fallbacks of ShellApp. Every test takes a fresh random prefix, because the process environment
 * is shared and a variable set in one test would otherwise reach another.
 */
namespace Lordador.NativeShell.Tests;

/// <summary>Start-up options as a head creates them, and the overrides it reads from its environment.</summary>
public class ShellOptionsTests
{
    private static ShellApp App(string prefix) => new()
    {
        Name = "Notes",
        EnvironmentPrefix = prefix,
        Start = new Uri("https://notes.example.com/"),
        AppHosts = ["api.example.com"],
    };

    /// <summary>
    /// Appending a GUID in "N" form makes each prefix, and so each variable name, unique.
    /// </summary>
    private static string Prefix() => "NOTES" + Guid.NewGuid().ToString("N");

    [Fact]
    public void CreateTakesTheEnvironmentOverridesAndTheHeadsFeatures()
    {
        ShellApp app = App(Prefix());
        Environment.SetEnvironmentVariable(app.UrlVariable, "https://staging.example.com/inbox");
        Environment.SetEnvironmentVariable(app.DebugPortVariable, "9222");

        ShellOptions options = ShellOptions.Create(app, typeof(ShellOptionsTests).Assembly, "data", "1.2.0", true,
            ShellOptions.StartFromEnvironment(app), ShellOptions.DebugPortFromEnvironment(app));

        Assert.Equal(new Uri("https://staging.example.com/inbox"), options.Start);
        Assert.Equal(9222, options.DebugPort);
        Assert.Equal(app.EnvironmentPrefix + "_SHELL_DEVTOOLS", app.DevToolsVariable);
        // Features come from this test assembly's declaration, Tray and Camera.
        Assert.Equal(ShellFeatures.Tray | ShellFeatures.Camera, options.Features);
        Assert.True(options.Has(ShellFeatures.Camera));
        Assert.False(options.Has(ShellFeatures.Print));
        // The Open text is expected to end with the app's name.
        Assert.EndsWith(" Notes", options.Texts.Open);
        // IsAppHost ignores case and counts the override's host besides the configured hosts,
        // while an empty host is not an app host.
        Assert.True(options.IsAppHost("STAGING.example.com"));
        // A host listed in AppHosts counts over plain http too, but ftp on the app's own host is
        // not an app page.
        Assert.True(options.IsAppPage(new Uri("http://api.example.com/x")));
        Assert.False(options.IsAppPage(new Uri("ftp://notes.example.com/x")));
        Assert.False(options.IsAppHost(""));
    }

    [Fact]
    public void CreateFallsBackToTheAppsOwnStart()
    {
        // A null assembly gives All features, and without overrides the start is the app's own.
        ShellOptions options = ShellOptions.Create(App(Prefix()), null, "data", "1.2.0", false);

        Assert.Equal(new Uri("https://notes.example.com/"), options.Start);
        Assert.Null(options.DebugPort);
        Assert.Equal(ShellFeatures.All, options.Features);
        Assert.False(options.IsAppHost("staging.example.com"));
    }

    /// <summary>
    /// FolderName falls back to Name when Folder is null or empty, and DownloadsName falls back to
    /// FolderName. For example, folder "notes-data" with null downloads gives "notes-data" for
    /// both.
    /// </summary>
    [Theory]
    [InlineData("", "", "Notes", "Notes")]
    [InlineData("notes-data", null, "notes-data", "notes-data")]
    [InlineData(null, "Notes Downloads", "Notes", "Notes Downloads")]
    public void FolderNamesFallBackInTurn(string folder, string downloads, string folderName, string downloadsName)
    {
        ShellApp app = new() { Name = "Notes", Folder = folder, Downloads = downloads };

        Assert.Equal(folderName, app.FolderName);
        Assert.Equal(downloadsName, app.DownloadsName);
    }

    /// <summary>
    /// Only an absolute http address is taken as an override; ftp and relative values give null.
    /// </summary>
    [Theory]
    [InlineData("http://localhost:5000/", true)]
    [InlineData("ftp://notes.example.com/", false)]
    [InlineData("/relative", false)]
    public void StartOverrideIsAbsoluteHttpOnly(string value, bool taken)
    {
        ShellApp app = App(Prefix());
        Environment.SetEnvironmentVariable(app.UrlVariable, value);

        Assert.Equal(taken ? new Uri(value) : null, ShellOptions.StartFromEnvironment(app));
    }

    /// <summary>
    /// The port must lie in 1025 to 65535 inclusive, so 1024, 65536 and non-numbers give null.
    /// </summary>
    [Theory]
    [InlineData("1025", 1025)]
    [InlineData("65535", 65535)]
    [InlineData("1024", null)]
    [InlineData("65536", null)]
    [InlineData("port", null)]
    public void DebugPortIsAnUnprivilegedPort(string value, int? port)
    {
        ShellApp app = App(Prefix());
        Environment.SetEnvironmentVariable(app.DebugPortVariable, value);

        Assert.Equal(port, ShellOptions.DebugPortFromEnvironment(app));
    }
}
