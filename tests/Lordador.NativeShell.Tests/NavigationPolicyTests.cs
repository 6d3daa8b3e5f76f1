/*
 * Checks NavigationPolicy.Decide against one fixed ShellOptions, and checks IsExternal for the
 * schemes handed off to the system.
 */
namespace Lordador.NativeShell.Tests;

/// <summary>Where a navigation may go.</summary>
public class NavigationPolicyTests
{
    /// <summary>
    /// The last argument is the start override, so localhost:5000 is treated as an app address
    /// alongside the app's own host.
    /// </summary>
    private static readonly ShellOptions Options = ShellOptions.Create(new ShellApp
    {
        Name = "Notes",
        Start = new Uri("https://notes.example.com/"),
        StayDomains = ["example.org"],
    }, null, "data", "1.0.0", false, new Uri("http://localhost:5000/"));

    [Fact]
    public void AppAndSignInStayAndTheRestOpensOutside()
    {
        Assert.Equal(NavigationDecision.Stay, NavigationPolicy.Decide(new Uri("https://notes.example.com/a"), Options));
        // login.example.org stays because it is a subdomain of the stay domain example.org.
        Assert.Equal(NavigationDecision.Stay, NavigationPolicy.Decide(new Uri("https://login.example.org/"), Options));
        Assert.Equal(NavigationDecision.External, NavigationPolicy.Decide(new Uri("https://elsewhere.example.net/"), Options));
    }

    [Theory]
    [InlineData("https://example.org/", NavigationDecision.Stay)]
    [InlineData("https://evilexample.org/", NavigationDecision.External)]
    [InlineData("http://login.example.org/", NavigationDecision.External)]
    [InlineData("http://localhost:5000/x", NavigationDecision.Stay)]
    [InlineData("mailto:someone@example.com", NavigationDecision.External)]
    [InlineData("about:blank", NavigationDecision.Stay)]
    [InlineData("about:config", NavigationDecision.Block)]
    [InlineData("file:///etc/passwd", NavigationDecision.Block)]
    [InlineData("/relative", NavigationDecision.Block)]
    [InlineData(null, NavigationDecision.Block)]
    public void DecideBySchemeAndHost(string address, NavigationDecision expected)
    {
        // RelativeOrAbsolute lets "/relative" become a relative Uri, which Decide blocks just like
        // null.
        Uri target = address is null ? null : new Uri(address, UriKind.RelativeOrAbsolute);

        Assert.Equal(expected, NavigationPolicy.Decide(target, Options));
    }

    /// <summary>
    /// IsExternal is true for a hand-off scheme such as tel, and false for file and for a relative
    /// Uri.
    /// </summary>
    [Theory]
    [InlineData("tel:+100", true)]
    [InlineData("file:///tmp/a", false)]
    [InlineData("/relative", false)]
    public void IsExternalForHandOffSchemesOnly(string address, bool expected)
    {
        Assert.Equal(expected, NavigationPolicy.IsExternal(new Uri(address, UriKind.RelativeOrAbsolute)));
    }
}
