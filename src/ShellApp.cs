using System.Reflection;
using Avalonia.Media;

namespace Lordador.NativeShell;

/// <summary>
/// What makes one app different from the others that use this shell. Changing a default changes every
/// app that leaves the field alone.
/// </summary>
public class ShellApp
{
    /// <summary>The app's name.</summary>
    public string Name { get; init; }

    public string Id { get; init; }

    /// <summary>The folder's name when it differs from <see cref="Name"/>.</summary>
    public string Folder { get; init; }

    /// <summary>The folder name in use: <see cref="Folder"/>, or <see cref="Name"/> when none is set.</summary>
    public string FolderName
    {
        // An empty Folder counts as unset, the same as null.
        get => !string.IsNullOrEmpty(Folder) ? Folder : Name;
    }

    /// <summary>The downloads folder's name when it differs from <see cref="FolderName"/>.</summary>
    public string Downloads { get; init; }

    /// <summary>The downloads folder name in use: <see cref="Downloads"/>, or <see cref="FolderName"/> when none is set.</summary>
    public string DownloadsName
    {
        // Falls back through FolderName, so with neither Downloads nor Folder set this is Name.
        get => !string.IsNullOrEmpty(Downloads) ? Downloads : FolderName;
    }

    /// <summary>The prefix of this app's own environment variables.</summary>
    public string EnvironmentPrefix { get; init; }

    /// <summary>The start URL override variable.</summary>
    public string UrlVariable
    {
        // With prefix "ABC" this reads ABC_SHELL_URL; a null prefix leaves just "_SHELL_URL".
        get => EnvironmentPrefix + "_SHELL_URL";
    }

    /// <summary>The developer-tools switch.</summary>
    public string DevToolsVariable
    {
        get => EnvironmentPrefix + "_SHELL_DEVTOOLS";
    }

    /// <summary>The remote-debugging port variable.</summary>
    public string DebugPortVariable
    {
        get => EnvironmentPrefix + "_SHELL_DEBUG_PORT";
    }

    /// <summary>Where a fresh launch begins. See <see cref="ShellOptions.Start"/>.</summary>
    public Uri Start { get; init; }

    public Uri NotificationsPage { get; init; }

    public bool ReceivesShares { get; init; }

    public Uri WindowsFeed { get; init; }

    /// <summary>The release feed <see cref="ShellRelease.Latest"/> reads.</summary>
    public Uri LatestRelease { get; init; }

    public Uri GetTheApp { get; init; }

    public string IconResource { get; init; }

    public string IconFile { get; init; }

    /// <summary>Adjusts the words the shell shows.</summary>
    public Func<ShellTexts, ShellTexts> Wording { get; init; }

    /// <summary>This copy's words, from the table compiled in and the wording this head supplies.</summary>
    public ShellTexts Texts()
    {
        // The wording hook receives the table for Name and may return a changed copy; with no hook
        // the table is used unchanged.
        ShellTexts words = ShellTexts.For(Name);

        return Wording is null ? words : Wording(words);
    }

    /// <summary>
    /// Hosts that are the app itself. The start host is always counted as well
    /// (see <see cref="ShellOptions.IsAppHost"/>).
    /// </summary>
    public string[] AppHosts { get; init; } = [];

    /// <summary>
    /// Provider domains for single sign-on: these open inside the shell rather than in the default
    /// browser.
    /// </summary>
    public string[] StayDomains { get; init; } = [];

    /// <summary>The title bar's colour.</summary>
    public Color Bar { get; init; } = Colors.White;

    public ShellPalette Light { get; init; } = ShellPalette.DefaultLight;

    public ShellPalette Dark { get; init; } = ShellPalette.DefaultDark;
}

/// <summary>
/// The colours the shell's own pages paint their fixed surfaces in. Each is handed to CSS as written.
/// </summary>
public record ShellPalette(string Ground, string Ink, string Muted, string Button, string Label)
{
    /// <summary>
    /// Argument order is Ground, Ink, Muted, Button, Label, matching the record's parameters.
    /// </summary>
    public static readonly ShellPalette DefaultLight = new("#fafafa", "#1d1d1f", "#5f6368", "#1d1d1f", "#ffffff");

    public static readonly ShellPalette DefaultDark = new("#141414", "#ececec", "#a3a3a3", "#ececec", "#141414");
}

/// <summary>
/// Which host capabilities a build wants. Declaring <c>none</c> switches every one of them off.
/// </summary>
public static class ShellFeatureSwitches
{
    /// <summary>The assembly metadata key the list is read from.</summary>
    public const string MetadataKey = "Lordador.NativeShell.Features";

    /// <summary>
    /// Lookups ignore case, so "Tray" and "tray" name the same capability.
    /// </summary>
    private static readonly Dictionary<string, ShellFeatures> Names = new(StringComparer.OrdinalIgnoreCase)
    {
        ["tray"] = ShellFeatures.Tray,
        ["notifications"] = ShellFeatures.Notifications,
        ["print"] = ShellFeatures.Print,
        ["camera"] = ShellFeatures.Camera,
        ["microphone"] = ShellFeatures.Microphone,
        ["update-notice"] = ShellFeatures.UpdateNotice,
    };

    /// <summary>
    /// The capabilities described by a comma separated list; <c>;</c> and whitespace are accepted as
    /// well so a hand-typed value does not have to get separators exactly right.
    /// </summary>
    public static ShellFeatures Parse(string list)
    {
        // A null or blank list yields no tokens, so the result is All.
        string[] tokens = (list ?? string.Empty).Split(new[] { ',', ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // "none" anywhere in the list clears the starting set, whatever its position; named tokens
        // then add back.
        ShellFeatures enabled = tokens.Any(token => token.Equals("none", StringComparison.OrdinalIgnoreCase))
            ? ShellFeatures.None
            : ShellFeatures.All;

        // Additions are applied before removals, so "-print,print" still ends without Print.
        foreach (string token in tokens.Where(token => !token.StartsWith('-')))
        {
            // Unknown names are ignored rather than rejected.
            if (Names.TryGetValue(token, out ShellFeatures feature))
            {
                enabled |= feature;
            }
        }

        // A leading minus takes one back, so a list reads as "everything except this".
        foreach (string token in tokens.Where(token => token.StartsWith('-')))
        {
            // token[1..] strips only the first minus; a bare "-" looks up an empty name and
            // matches nothing.
            if (Names.TryGetValue(token[1..], out ShellFeatures feature))
            {
                enabled &= ~feature;
            }
        }

        return enabled;
    }

    /// <summary>The declaration a package carried, or everything when none did.</summary>
    public static ShellFeatures From(Assembly assembly)
    {
        // A null assembly or a missing key gives a null value, which Parse treats as everything
        // enabled.
        string value = assembly?.GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(attribute => attribute.Key == MetadataKey)?.Value;

        return Parse(value);
    }

    /// <summary>The list in the order the name table holds it.</summary>
    public static string Describe(ShellFeatures features) =>
        string.Join(",", Names.Where(pair => features.HasFlag(pair.Value)).Select(pair => pair.Key));
}
