using System.Net;

namespace Lordador.NativeShell;

/// <summary>
/// The placeholder shown when the app being wrapped cannot be reached. It is a document of its own
/// because there is nothing to talk to while the app's host is down.
/// </summary>
public static class OfflinePage
{
    /// <summary>Identifies the offline document.</summary>
    public const string Marker = "shell-offline";

    /// <param name="dark">The appearance the document should present. Left to the browser when absent.</param>
    /// <remarks>
    /// The retry asks the shell host to try again through <c>invokeCSharpAction</c>. After twenty seconds
    /// the page retries on its own, so connecting while the window is open recovers without anyone
    /// pressing anything.
    /// </remarks>
    public static string Render(ShellOptions options, bool? dark)
    {
        ShellTexts texts = options.Texts;
        ShellPalette lightPalette = options.App.Light;
        ShellPalette darkPalette = options.App.Dark;

        // Null means no explicit preference, so the page carries both palettes and lets the
        // browser choose.
        ShellPalette explicitPalette = dark is null ? null : dark.Value ? darkPalette : lightPalette;
        string scheme = dark is null ? "light dark" : dark.Value ? "dark" : "light";

        // An explicit answer needs one set of colours; left to the browser both are needed, so the
        // platform's own preference decides between them.
        string colours = explicitPalette is { } fixedPalette
            ? Palette("body", fixedPalette)
            : $$"""
              {{Palette("body", lightPalette)}}
                @media (prefers-color-scheme: dark) {
                {{Palette("body", darkPalette)}}
                }
              """;

        // Every text interpolated into markup goes through Encode; the palette values are placed
        // into CSS as written and are not encoded.
        return $$"""
            <!doctype html>
            <html lang="{{texts.Language}}" data-shell="offline">
            <head>
            <meta charset="utf-8">
            <meta name="viewport" content="width=device-width, initial-scale=1">
            <title>{{Encode(options.App.Name)}}</title>
            <style>
              :root { color-scheme: {{scheme}}; }
              body { margin: 0; min-height: 100vh; display: flex; align-items: center; justify-content: center;
                     font-family: system-ui, sans-serif; }
              main { max-width: 26rem; padding: 2rem; text-align: center; }
              h1 { font-size: 1.2rem; margin: 0 0 .5rem; font-weight: 600; }
              p { margin: 0; line-height: 1.5; }
              button { margin-top: 1.5rem; padding: .65rem 1.4rem; border: 0; border-radius: .5rem; font: inherit;
                       font-weight: 600; cursor: pointer; }
              button:focus-visible { outline: 2px solid currentColor; outline-offset: 3px; }
              {{colours}}
            </style>
            </head>
            <body>
            <main>
              <h1>{{Encode(texts.OfflineTitle)}}</h1>
              <p>{{Encode(texts.OfflineBody)}}</p>
              <button type="button" onclick="retry()">{{Encode(texts.Retry)}}</button>
            </main>
            <script>
              function retry() {
                if (typeof window.invokeCSharpAction === "function")
                  window.invokeCSharpAction(JSON.stringify({ type: "retry" }))
              }
              setTimeout(retry, 20000)
            </script>
            </body>
            </html>
            """;
    }

    /// <summary>
    /// Produces three rules scoped under the given selector; for "body" this gives "body { ... }
    /// body p { ... } body button { ... }".
    /// </summary>
    private static string Palette(string scope, ShellPalette palette) =>
        $"{scope} {{ background: {palette.Ground}; color: {palette.Ink}; }} "
        + $"{scope} p {{ color: {palette.Muted}; }} "
        + $"{scope} button {{ background: {palette.Button}; color: {palette.Label}; }}";

    /// <summary>
    /// Null text renders as empty instead of failing the whole page.
    /// </summary>
    private static string Encode(string text) => WebUtility.HtmlEncode(text ?? string.Empty);
}
