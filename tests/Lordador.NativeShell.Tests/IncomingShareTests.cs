/*
 * Checks how IncomingShare.Of trims, clips and filters what another app shared, and how the share
 * reaches a page. Script builds the code that hands the share to a page, and the accept types let
 * a page's file picker ask for it. Each test builds shares from fixed text and files, then asserts
 * on the resulting fields or on the generated script text.
 */
namespace Lordador.NativeShell.Tests;

/// <summary>What another app shared with the shell, and how a page is offered it.</summary>
public class IncomingShareTests
{
    /// <summary>
    /// File n gets size n and a file URL as its source, which the generated script must never
    /// carry.
    /// </summary>
    private static SharedFile File(int n) => new() { Name = $"f{n}.png", Mime = "image/png", Size = n, Source = "file:///cache/f" + n };

    [Fact]
    public void OfKeepsWhatIsUsableAndScriptOffersItOnlyToListedHosts()
    {
        // Thirteen files and a null entry: ten are expected to be kept and More to be 3, so the
        // null is dropped without being counted.
        SharedFile[] files = Enumerable.Range(1, 13).Select(File).Append(null).ToArray();

        IncomingShare share = IncomingShare.Of("  see this  ", "line\none", files);
        // The host list mixes case and includes a duplicate, an empty string and a null; the
        // script is expected to list only "notes.example.com", once and in lower case.
        string script = share.Script(["Notes.Example.com", "notes.example.com", "", null]);

        Assert.Equal("see this", share.Text);
        // The newline in the subject is expected to become a single space.
        Assert.Equal("line one", share.Subject);
        Assert.Equal(10, share.Files.Length);
        Assert.Equal(3, share.More);
        Assert.Contains($"{{\"id\":\"{share.Id}\",\"text\":\"see this\",\"subject\":\"line one\",\"files\":[{{\"name\":\"f1.png\",\"mime\":\"image/png\",\"size\":1}}", script);
        Assert.Contains(",\"more\":3}, [\"notes.example.com\"])", script);
        // The page itself checks its lowercased hostname against the list and answers "refused"
        // when the hostname is not in it.
        Assert.Contains("if (hosts.indexOf(location.hostname.toLowerCase()) < 0) return \"refused\";", script);
        Assert.DoesNotContain("source", script, StringComparison.OrdinalIgnoreCase);
        Assert.DoesNotContain("isEmpty", script);
        Assert.DoesNotContain("acceptType", script);
    }

    [Fact]
    public void OfDropsBlanksAndClipsLongText()
    {
        // Whitespace-only text with a null subject and null files gives a null Text and an empty
        // share, and its script leaves out the text key.
        IncomingShare blank = IncomingShare.Of(" \n ", null, null);
        // Text MaxText + 5 long and a 400-character subject are expected to be cut to MaxText and
        // MaxSubject; an empty file array gives More of 0.
        IncomingShare large = IncomingShare.Of(new string('a', IncomingShare.MaxText + 5), new string('b', 400), []);

        Assert.Null(blank.Text);
        Assert.True(blank.IsEmpty);
        Assert.DoesNotContain("\"text\"", blank.Script([]));
        Assert.Equal(IncomingShare.MaxText, large.Text.Length);
        Assert.Equal(IncomingShare.MaxSubject, large.Subject.Length);
        Assert.Equal(0, large.More);
        Assert.False(large.IsEmpty);
    }

    [Fact]
    public void OnlyThisSharesOwnTypeAsksForIt()
    {
        IncomingShare share = IncomingShare.Of("x", null, []);
        IncomingShare other = IncomingShare.Of("y", null, []);

        // Each share gets its own accept type: a fixed prefix followed by 32 lowercase hex digits.
        Assert.Matches("^application/x-shell-shared-[0-9a-f]{32}$", share.AcceptType);
        // AskedBy is expected to match its own type in any case and with surrounding spaces.
        Assert.True(share.AskedBy(["image/*", " " + share.AcceptType.ToUpperInvariant() + " "]));
        Assert.False(share.AskedBy([other.AcceptType, "image/png", null]));
        Assert.False(share.AskedBy(null));
        // AsksForShared matches the bare prefix in any case, or any share's own type, and
        // tolerates null entries and a null list.
        Assert.True(IncomingShare.AsksForShared([null, "Application/X-Shell-Shared"]));
        Assert.True(IncomingShare.AsksForShared([other.AcceptType]));
        Assert.False(IncomingShare.AsksForShared(["image/png"]));
        Assert.False(IncomingShare.AsksForShared(null));
    }
}
