using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Lordador.NativeShell;

/// <summary>
/// What Android lent this shell: text, an image or page a browser or podcast app passed to "Send
/// to web" — or, equally, the address of a page inside this
/// same engine, back again. A
/// copy, not a handle: the file it came from is only good while Android holds its grant, and none
/// of this is worth keeping.
/// </summary>
public class IncomingShare
{
	/// <summary>
	/// AsksForShared matches any type starting with this, so it also matches each share's own
	/// AcceptType.
	/// </summary>
	public const string FilesType = "application/x-shell-shared";
	public const int MaxFiles = 10, MaxText = 100_000, MaxSubject = 300;

	/// <summary>
	/// Formatted "N": 32 hex digits without hyphens, which keeps AcceptType a single token.
	/// </summary>
	public string Id { get; init; }  // filled in by Of — what the page's acceptType has to name
	public string Text { get; init; }
	public string Subject { get; init; }
	public SharedFile[] Files { get; init; } = [];
	/// <summary>
	/// Count of usable files dropped past MaxFiles, so a page can tell the list was cut: 13
	/// non-null files keep 10 and give More = 3.
	/// </summary>
	public int More { get; init; }

	[JsonIgnore] public bool IsEmpty => string.IsNullOrWhiteSpace(Text) && string.IsNullOrWhiteSpace(Subject) && Files.Length == 0;

	/// <summary>Keeps what's usable and trims it: a SEND intent can say anything, and real share
	/// sheets say plenty.</summary>
	public static IncomingShare Of(string text, string subject, IEnumerable<SharedFile> files)
	{
		// A null list and null entries are dropped before counting, so neither Files nor More ever
		// counts them.
		var all = (files ?? []).Where(file => file != null).ToArray();
		return new()
		{
			Id = Guid.NewGuid().ToString("N"),
			Text = Clip(text, MaxText),
			Subject = Clip(subject?.ReplaceLineEndings(" "), MaxSubject),
			Files = all.Take(MaxFiles).ToArray(),
			More = Math.Max(0, all.Length - MaxFiles),
		};
	}

	/// <summary>The type a page names in its acceptType to be sent this — unique to this share,
	/// so a bare MIME type, which a browser-style single-file share sends, never matches it and is
	/// turned away instead of mistaken for this.</summary>
	[JsonIgnore] public string AcceptType => FilesType + "-" + Id;

	/// <summary>
	/// Needs an exact match after trimming, ignoring case; a null list or null entries never match.
	/// </summary>
	public bool AskedBy(IEnumerable<string> acceptTypes) =>
		(acceptTypes ?? []).Any(type => string.Equals(type?.Trim(), AcceptType, StringComparison.OrdinalIgnoreCase));

	/// <summary>Whether a page asked for shares of its own — any type named x-shell-shared.</summary>
	public static bool AsksForShared(IEnumerable<string> acceptTypes) =>
		(acceptTypes ?? []).Any(type => type?.Trim().StartsWith(FilesType, StringComparison.OrdinalIgnoreCase) == true);

	/// <summary>Honoured only from a host the user actually registered — any page this container
	/// loads could run this, and must never reach another app's shared input just by doing so.</summary>
	public string Script(IEnumerable<string> hosts) => $$"""
		(function (s, hosts) {
		  if (hosts.indexOf(location.hostname.toLowerCase()) < 0) return "refused";
		  window.__shellShared = s;
		  if (typeof window.appShellShared === "function") window.appShellShared(s);
		  return "offered";
		})({{JsonSerializer.Serialize(this, ShareJson.Default.IncomingShare)}}, {{JsonSerializer.Serialize(hosts.Where(h => !string.IsNullOrEmpty(h)).Select(h => h.ToLowerInvariant()).Distinct().ToArray(), ShareJson.Default.StringArray)}})
		""";

	private static string Clip(string value, int max)
	{
		var text = value?.Trim();
		// Trimmed before the cut, and whitespace-only input becomes null, so IsEmpty treats it as
		// absent. A 100,005-character text keeps its first 100,000.
		return string.IsNullOrEmpty(text) ? null : text.Length > max ? text[..max] : text;
	}
}

/// <summary>
/// Only Name, Mime and Size reach the page's JSON; Source is left out of it.
/// </summary>
public class SharedFile
{
	public string Name { get; init; }
	public string Mime { get; init; }
	public long Size { get; init; }
	/// <summary>file:// from Android's private cache — only Android, whose own service wrote it there,
	/// ever sets this.</summary>
	[JsonIgnore] public string Source { get; init; }
}
