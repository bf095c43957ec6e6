/*
 * Checks that RemoveDuplicates drops repeated paths from a recent-file list, keeping each path
 * once.
 */
using System.Collections.Specialized;
using CD_Compare.Extensions;
using Xunit;

namespace CD_Compare.Tests
{
  public class StringCollectionExtensionsTests
  {
    [Fact]
    public void RemoveDuplicatesKeepsEachFileOnce()
    {
      var history = new StringCollection();
      history.AddRange(new[] { "/data/a.MCAM-CONTROL", "/data/b.MCAM-CONTROL", "/data/a.MCAM-CONTROL" });

      history.RemoveDuplicates();

      // Three entries with one repeat leave two: a and b.
      Assert.Equal(2, history.Count);
      Assert.True(history.Contains("/data/a.MCAM-CONTROL"));
      Assert.True(history.Contains("/data/b.MCAM-CONTROL"));
    }
  }
}
