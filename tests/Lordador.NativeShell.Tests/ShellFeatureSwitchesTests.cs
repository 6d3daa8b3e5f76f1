/*
 * Checks how ShellFeatureSwitches reads a feature declaration from an assembly, parses feature
 * lists, and writes features back as comma-separated names in flag order.
 */
namespace Lordador.NativeShell.Tests;

/// <summary>The feature list a head declares, as the shell reads it.</summary>
public class ShellFeatureSwitchesTests
{
    [Fact]
    public void FromReadsTheDeclarationAndDescribeListsIt()
    {
        // This test assembly declares tray and camera, while an assembly without a declaration,
        // such as the core library, gives All.
        ShellFeatures features = ShellFeatureSwitches.From(typeof(ShellFeatureSwitchesTests).Assembly);

        Assert.Equal("tray,camera", ShellFeatureSwitches.Describe(features));
        Assert.Equal(ShellFeatures.All, ShellFeatureSwitches.From(typeof(object).Assembly));
        Assert.Equal("tray,notifications,print,camera,microphone,update-notice", ShellFeatureSwitches.Describe(ShellFeatures.All));
        Assert.Equal("", ShellFeatureSwitches.Describe(ShellFeatures.None));
    }

    /// <summary>
    /// Parse starts from All unless "none" appears. Names are case-insensitive and may be split by
    /// commas, semicolons, spaces or tabs. A "-" removal beats an addition of the same name, and
    /// unknown names or a bare "-" change nothing; for example, "-print,print" gives All without
    /// Print.
    /// </summary>
    [Theory]
    [InlineData(null, ShellFeatures.All)]
    [InlineData("tray, NONE", ShellFeatures.Tray)]
    [InlineData("none;camera\tMicrophone", ShellFeatures.Camera | ShellFeatures.Microphone)]
    [InlineData("-print,print", ShellFeatures.All & ~ShellFeatures.Print)]
    [InlineData("none,update-notice,-", ShellFeatures.UpdateNotice)]
    [InlineData("bogus,-bogus", ShellFeatures.All)]
    public void ParseAppliesNoneThenAdditionsThenRemovals(string list, ShellFeatures expected)
    {
        Assert.Equal(expected, ShellFeatureSwitches.Parse(list));
    }
}
