/*
 * Tests drive StockViewModel commands directly and check the Url and IsNavigating they leave
 * behind, and whether a ViewRemoveAutoHtmlMessage goes out on the shared default messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using Privotia.TalleVo.Messages;
using Privotia.TalleVo.Views.Stock;

namespace TalleVo.Tests;

/// <summary>The view models' rules that no tap reaches.</summary>
public class ViewModelRuleTests
{
	[Fact]
	public void StockTopTabOutOfRangeFallsBackToTheCarsListing()
	{
		var viewModel = new StockViewModel { Url = "" };

		// -1 is outside the tab range, which forces the fallback branch.
		viewModel.TopTabsIndexChangedCommand.Execute(-1);

		Assert.EndsWith("advertising-location=at_cars&advertising-location=at_profile_cars", viewModel.Url);
	}

	[Theory]
	[InlineData("https://www.tallevo.com/?from=autotrader.co.uk")]
	[InlineData("https://www.racingparts.example")]
	public async Task StockNavigatedLeavesOtherSitesAloneAndStopsTheSpinner(string url)
	{
		// Starting true makes the final assertion show the command cleared it.
		var viewModel = new StockViewModel { IsNavigating = true };
		var recipient = new object();
		var sent = false;
		WeakReferenceMessenger.Default.Register<ViewRemoveAutoHtmlMessage>(recipient, (_, _) => sent = true);

		await viewModel.NavigatedCommand.ExecuteAsync(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, WebNavigationResult.Success));

		// Unregistering before asserting keeps the shared default messenger free of this handler
		// for later tests.
		WeakReferenceMessenger.Default.Unregister<ViewRemoveAutoHtmlMessage>(recipient);
		Assert.False(sent);
		Assert.False(viewModel.IsNavigating);
	}
}
