/*
 * Checks ShellTheme, which saves a colour to a file named "theme" in a folder and reads it back,
 * and IsDark, which classifies a colour by luma.
 */
using Avalonia.Media;

namespace Lordador.NativeShell.Tests;

/// <summary>The theme colour saved beside the app's data.</summary>
public class ShellThemeTests
{
    /// <summary>
    /// A new temporary folder per call keeps tests from sharing a theme file.
    /// </summary>
    private static string FreshFolder() => Directory.CreateTempSubdirectory("shell-theme").FullName;

    [Fact]
    public void SaveAndSavedRoundTrip()
    {
        string folder = FreshFolder();
        Color colour = Color.FromRgb(0x20, 0x40, 0x60);

        ShellTheme.Save(folder, colour);

        Assert.Equal(colour, ShellTheme.Saved(folder));
        Assert.True(File.Exists(Path.Combine(folder, "theme")));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("not a colour")]
    public void MissingOrUnparsableGivesNull(string content)
    {
        string folder = FreshFolder();
        if (content is not null)
        {
            File.WriteAllText(Path.Combine(folder, "theme"), content);
        }

        Assert.Null(ShellTheme.Saved(folder));
    }

    [Fact]
    public void AFailedSaveIsDropped()
    {
        string folder = FreshFolder();
        // A directory where the theme file belongs makes the write fail; Save must not throw, and
        // Saved then gives null.
        Directory.CreateDirectory(Path.Combine(folder, "theme"));

        ShellTheme.Save(folder, Colors.Black);

        Assert.Null(ShellTheme.Saved(folder));
    }

    /// <summary>
    /// Pure blue counts as dark and pure green does not, since green weighs most in luma. Grey 0x80
    /// counts as light and 0x7f as dark, so the threshold lies between them.
    /// </summary>
    [Theory]
    [InlineData("#0000ff", true)]
    [InlineData("#00ff00", false)]
    [InlineData("#808080", false)]
    [InlineData("#7f7f7f", true)]
    public void IsDarkByLuma(string colour, bool dark)
    {
        Assert.Equal(dark, ShellTheme.IsDark(Color.Parse(colour)));
    }
}
