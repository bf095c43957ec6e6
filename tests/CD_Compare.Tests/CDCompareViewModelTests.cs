/*
 * Checks that the view model takes each side's recent-file list from the user settings, and that a
 * file in the right list does not show up in the left one.
 */
using CD_Compare.Properties;
using CD_Compare.Services;
using CD_Compare.ViewModels;
using Microsoft.Practices.Unity;
using Xunit;

namespace CD_Compare.Tests
{
  public class CDCompareViewModelTests
  {
    [Fact]
    public void OffersBothFileHistoriesStoredInSettings()
    {
      // Settings.Default is a shared static instance, so these entries stay in memory for the rest
      // of the test run.
      Settings.Default.LeftFileHistory.Add("/data/left.MCAM-CONTROL");
      Settings.Default.RightFileHistory.Add("/data/right.MCAM-MMD");

      // The message box service needs WPF to load, and this path does not use it.
      var viewModel = new CDCompareViewModel(null, new UnityContainer(), new HelpBrowser());

      Assert.Contains("/data/left.MCAM-CONTROL", viewModel.LeftFileHistory);
      Assert.DoesNotContain("/data/right.MCAM-MMD", viewModel.LeftFileHistory);
      Assert.Contains("/data/right.MCAM-MMD", viewModel.RightFileHistory);
    }
  }
}
