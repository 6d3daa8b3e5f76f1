/*
 * Checks the HTML that OfflinePage.Render builds from ShellOptions and an optional appearance. A
 * null appearance gives both palettes behind a prefers-color-scheme media query, while true or
 * false gives only the matching palette.
 */
namespace Lordador.NativeShell.Tests;

/// <summary>The page shown while the app cannot be reached.</summary>
public class OfflinePageTests
{
    /// <summary>
    /// The name and the reworded Retry text hold HTML-special characters, so the tests can see that
    /// they are encoded.
    /// </summary>
    private static readonly ShellOptions Options = ShellOptions.Create(new ShellApp
    {
        Name = "Notes & <Co>",
        Start = new Uri("https://notes.example.com/"),
        Wording = texts => texts with { Retry = "<Again>" },
    }, null, "data", "1.0.0", false);

    [Fact]
    public void RenderLeavesTheSchemeToTheBrowserWithEncodedTexts()
    {
        // A null appearance leaves the choice of colour scheme to the browser.
        string page = OfflinePage.Render(Options, null);

        Assert.StartsWith("<!doctype html>", page);
        Assert.Contains($"<html lang=\"{Options.Texts.Language}\"", page);
        Assert.Contains("<title>Notes &amp; &lt;Co&gt;</title>", page);
        Assert.Contains(">&lt;Again&gt;</button>", page);
        Assert.DoesNotContain("<Co>", page);
        Assert.Contains("color-scheme: light dark;", page);
        Assert.Contains("@media (prefers-color-scheme: dark)", page);
        Assert.Contains(ShellPalette.DefaultLight.Ground, page);
        Assert.Contains(ShellPalette.DefaultDark.Ground, page);
        // The retry button posts a JSON message through invokeCSharpAction, and the page also
        // retries by itself after 20000 ms.
        Assert.Contains("window.invokeCSharpAction(JSON.stringify({ type: \"retry\" }))", page);
        Assert.Contains("setTimeout(retry, 20000)", page);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnExplicitAppearanceCarriesOnlyItsPalette(bool dark)
    {
        string page = OfflinePage.Render(Options, dark);
        ShellPalette shown = dark ? ShellPalette.DefaultDark : ShellPalette.DefaultLight;
        ShellPalette hidden = dark ? ShellPalette.DefaultLight : ShellPalette.DefaultDark;

        Assert.Contains($"color-scheme: {(dark ? "dark" : "light")};", page);
        Assert.Contains($"body {{ background: {shown.Ground}; color: {shown.Ink}; }}", page);
        // The other palette's ground colour must not appear anywhere, and no media query may be
        // present.
        Assert.DoesNotContain(hidden.Ground, page);
        Assert.DoesNotContain("@media", page);
    }
}
