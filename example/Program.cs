// A sample head: names its app, creates the shell's options as a head does at start-up, and runs each
// job once from the console instead of a window.
using Avalonia.Media;
using Lordador.NativeShell;

string feed = Environment.GetEnvironmentVariable("NOTES_EXAMPLE_FEED");
ShellApp app = new()
{
    Name = "Notes",
    EnvironmentPrefix = "NOTES",
    Start = new Uri("https://notes.example.com/"),
    AppHosts = ["api.notes.example.com"],
    StayDomains = ["login.example.org"],
    LatestRelease = string.IsNullOrEmpty(feed) ? null : new Uri(feed),
};

string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), app.FolderName);
Directory.CreateDirectory(data);
bool devTools = Environment.GetEnvironmentVariable(app.DevToolsVariable) is not null;
ShellOptions options = ShellOptions.Create(app, typeof(Program).Assembly, data, typeof(Program).Assembly.GetName().Version.ToString(3),
    devTools, ShellOptions.StartFromEnvironment(app), ShellOptions.DebugPortFromEnvironment(app));

Console.WriteLine($"start: {options.Start}");
if (options.DebugPort is int port)
{
    Console.WriteLine($"debug port: {port}");
}
Console.WriteLine($"features: {ShellFeatureSwitches.Describe(options.Features)}");

// An address that is not absolute reaches Decide as null, which it blocks.
foreach (string address in args)
{
    Uri target = Uri.TryCreate(address, UriKind.Absolute, out Uri parsed) ? parsed : null;
    Console.WriteLine($"{address}: {NavigationPolicy.Decide(target, options)}");
}

Color? saved = ShellTheme.Saved(data);
bool? dark = saved is Color colour ? ShellTheme.IsDark(colour) : null;
string offline = Path.Combine(data, "offline.html");
File.WriteAllText(offline, OfflinePage.Render(options, dark));
Console.WriteLine($"offline page: {offline}");

if (app.LatestRelease is not null)
{
    Version latest = await ShellRelease.Latest(app.LatestRelease);
    Console.WriteLine(ShellRelease.IsNewer(latest, options.Version)
        ? options.Texts.UpdateAvailableTitle
        : $"{app.Name} {options.Version} is up to date");
}
