using Xunit;

namespace CD_Compare.Tests
{
  /// <summary>
  /// The tests that write or delete the fixed temp files of ControlDefinition run one after another.
  /// </summary>
  [CollectionDefinition(Name)]
  public class TempFilesCollection
  {
    public const string Name = "Temp files";
  }
}
