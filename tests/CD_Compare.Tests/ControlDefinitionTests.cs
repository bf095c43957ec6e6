/*
 * Checks a control definition's temp files and type name: each side has its data and post-text XML
 * under fixed names in the system temp folder, TypeName spells out the machine type, and disposing
 * one definition deletes only the files of its own side.
 */
using System.IO;
using CD_Compare.Models;
using Xunit;

namespace CD_Compare.Tests
{
  public class ControlDefinitionTests
  {
    [Theory]
    [InlineData(ControlDefinitionSide.Left, "Control_Data_Left.xml", "Control_Data_Left_TEXT.xml")]
    [InlineData(ControlDefinitionSide.Right, "Control_Data_Right.xml", "Control_Data_Right_TEXT.xml")]
    public void EachSideHasItsOwnTempFiles(ControlDefinitionSide side, string dataFile, string postTextFile)
    {
      // The null second argument is enough because these tests touch only file names, type and
      // disposal.
      using var definition = new ControlDefinition(side, null);

      Assert.Equal(Path.Combine(Path.GetTempPath(), dataFile), definition.DataFileName);
      Assert.Equal(Path.Combine(Path.GetTempPath(), postTextFile), definition.PostTextDataFileName);
    }

    [Theory]
    [InlineData(MachineType.Lathe, "Lathe")]
    [InlineData(MachineType.Mill_Turn, "Mill/Turn")]
    [InlineData(MachineType.Unknown, "Unknown")]
    public void TypeNameNamesTheMachineType(MachineType type, string expected)
    {
      using var definition = new ControlDefinition(ControlDefinitionSide.Left, null) { Type = type };

      Assert.Equal(expected, definition.TypeName);
    }

    [Fact]
    public void DisposeDeletesTheTempFilesOfItsSideOnly()
    {
      // Left has no using declaration because the test disposes it explicitly before checking the
      // files.
      var left = new ControlDefinition(ControlDefinitionSide.Left, null);
      using var right = new ControlDefinition(ControlDefinitionSide.Right, null);
      foreach (var file in new[] { left.DataFileName, left.PostTextDataFileName, right.DataFileName, right.PostTextDataFileName })
      {
        // Any content will do; each file only has to exist so that Dispose has something to
        // delete.
        File.WriteAllText(file, "<Control_Definition />");
      }

      left.Dispose();

      Assert.False(File.Exists(left.DataFileName));
      Assert.False(File.Exists(left.PostTextDataFileName));
      // Right's files still exist here; its using declaration deletes them when the test ends.
      Assert.True(File.Exists(right.DataFileName));
      Assert.True(File.Exists(right.PostTextDataFileName));
    }
  }
}
