/*
 * Checks ShellTexts. For picks its language from the current UI culture, the app's Wording edits
 * apply on top of that, and In gives a complete text set for en, it and zh while falling back to
 * English for other codes.
 */
using System.Globalization;
using System.Reflection;

namespace Lordador.NativeShell.Tests;

/// <summary>The words the shell shows, in each language it speaks.</summary>
public class ShellTextsTests
{
    [Fact]
    public void ForSpeaksTheUiCultureAndTheAppsWordingAppliesOnTop()
    {
        // The UI culture is saved here and restored in finally, so that later tests run under the
        // culture they began with.
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
            ShellApp app = new() { Name = "Notes", Wording = texts => texts with { Quit = "Chiudi" } };

            Assert.Equal("Apri Notes", ShellTexts.For("Notes").Open);
            // Wording replaces only Quit, so Open stays in Italian.
            Assert.Equal("Chiudi", app.Texts().Quit);
            Assert.Equal("Apri Notes", app.Texts().Open);
            Assert.Equal("Esci", new ShellApp { Name = "Notes" }.Texts().Quit);
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Theory]
    [InlineData("en", "Saved to a.pdf", "Downloading: a.pdf")]
    [InlineData("it", "Salvato in a.pdf", "Download in corso: a.pdf")]
    [InlineData("zh", "已保存到 a.pdf", "正在下载：a.pdf")]
    public void EveryLanguageFillsEveryText(string language, string saved, string downloading)
    {
        ShellTexts texts = ShellTexts.In(language, "Notes");

        // Reflecting over every string property makes a text left unset in any language fail here,
        // with its property name.
        foreach (PropertyInfo property in typeof(ShellTexts).GetProperties().Where(p => p.PropertyType == typeof(string)))
        {
            Assert.False(string.IsNullOrWhiteSpace((string)property.GetValue(texts)), property.Name);
        }
        Assert.Equal(language, texts.Language);
        Assert.Contains("Notes", texts.OfflineTitle);
        Assert.Equal(saved, texts.Saved("a.pdf"));
        Assert.Equal(downloading, texts.Downloading("a.pdf"));
    }

    [Theory]
    [InlineData("IT")]
    [InlineData("zh-CN")]
    public void OtherCodesGetEnglish(string language)
    {
        Assert.Equal("en", ShellTexts.In(language, "Notes").Language);
    }
}
