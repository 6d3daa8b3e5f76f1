namespace Lordador.NativeShell;

/// <summary>
/// Decides what a navigation target is allowed to do. Addresses arrive as raw strings: this is the one
/// place where they are given meaning.
/// </summary>
public static class NavigationPolicy
{
    /// <summary>
    /// The schemes a navigation can hand to something outside the shell.
    /// </summary>
    public static readonly string[] ExternalSchemes = ["https", "http", "mailto", "tel", "sms"];

    /// <summary>
    /// Null and relative addresses are blocked before anything reads Scheme or Host, which a
    /// relative Uri does not support.
    /// </summary>
    public static NavigationDecision Decide(Uri target, ShellOptions options)
    {
        if (target == null || !target.IsAbsoluteUri)
        {
            return NavigationDecision.Block;
        }

        switch (target.Scheme)
        {
            case "https":
                // Your own site, and the sign-in providers it delegates to, stay inside the shell:
                // those are credential pages and belong next to your own UI. Everything else opens
                // in the default browser.
                return options.IsAppHost(target.Host) || Stays(target.Host, options.App.StayDomains)
                    ? NavigationDecision.Stay
                    : NavigationDecision.External;
            case "http":
                // Plain http stays only on the app's own hosts; sign-in providers are not trusted
                // over http, so they go to the default browser.
                return options.IsAppHost(target.Host) ? NavigationDecision.Stay : NavigationDecision.External;
            case "mailto":
            case "tel":
            case "sms":
                return NavigationDecision.External;
            case "about":
                // Only the exact blank page stays; any other about: address is blocked rather than
                // opened.
                return target.AbsoluteUri == "about:blank" ? NavigationDecision.Stay : NavigationDecision.Block;
            default:
                // Any scheme not listed, such as file or javascript, is blocked, so a new scheme
                // must be added here explicitly.
                return NavigationDecision.Block;
        }
    }

    public static bool IsExternal(Uri target) =>
        target != null && target.IsAbsoluteUri && ExternalSchemes.Contains(target.Scheme);

    /// <summary>
    /// Matches the domain itself or any subdomain; the leading dot keeps "evilexample.com" from
    /// matching "example.com".
    /// </summary>
    private static bool Stays(string host, string[] domains) => domains.Any(domain =>
        host.Equals(domain, StringComparison.OrdinalIgnoreCase)
        || host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase));
}
