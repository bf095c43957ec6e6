/*
 * Checks how a control definition row shows its post: the name NONE becomes the localized
 * default-setting text, any other path is kept as given, and null stays null.
 */
using CD_Compare.Models;
using CD_Compare.Resources.Strings;
using Xunit;

namespace CD_Compare.Tests
{
  public class ControlDefinitionItemTests
  {
    [Fact]
    public void PostNamedNoneShowsTheDefaultSettingText()
    {
      var row = new ControlDefinitionItem(MachineType.Mill, "NONE", true);

      Assert.Equal(Strings.DefaultSetting, row.PostProcessor);
      // This fails if the resource text is empty, which the equality check alone would accept.
      Assert.False(string.IsNullOrEmpty(row.PostProcessor));
    }

    [Fact]
    public void OtherPostsAreKept()
    {
      var row = new ControlDefinitionItem(MachineType.Lathe, @"C:\Posts\Lathe.pst", false);

      Assert.Equal(@"C:\Posts\Lathe.pst", row.PostProcessor);
    }

    [Fact]
    public void MissingPostStaysMissing()
    {
      var row = new ControlDefinitionItem(MachineType.Mill, null, true);

      Assert.Null(row.PostProcessor);
    }
  }
}
