using Avalonia.Media;

namespace Lordador.NativeShell;

public static class ShellTheme
{
    // Written next to the rest of the app's data rather than beside the executable, which an install
    // can replace on every update and a folder a store protects outright.
    private const string FileName = "theme";

    public static Color? Saved(string dataDirectory)
    {
        try
        {
            // A null directory becomes empty, so the file is looked up relative to the current
            // working directory.
            var path = Path.Combine(dataDirectory ?? string.Empty, FileName);
            // Anything unreadable or not parseable as a colour counts as no saved choice, so a
            // corrupt file falls back to the default.
            return File.Exists(path) && Color.TryParse(File.ReadAllText(path).Trim(), out var color)
                ? color
                : null;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException) { return null; }
    }

    public static void Save(string dataDirectory, Color color)
    {
        // A failed write is dropped quietly; the colour then holds only until the app restarts.
        try { File.WriteAllText(Path.Combine(dataDirectory ?? string.Empty, FileName), color.ToString()); }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException) { }
    }

    // Rec. 601 luma, compared against the midpoint. The colour is the background the page is drawn
    // over, so this is what the page ends up being judged against.
    public static bool IsDark(Color color) => color.R * 299 + color.G * 587 + color.B * 114 < 128_000;
}
