using CommunityToolkit.Mvvm.Messaging;
using Privotia.TalleVo.Messages;
using Privotia.TalleVo.Views.NORVITRO;
using Privotia.TalleVo.Views.Stock;

namespace TalleVo.Tests;

/// <summary>The view models' own rules, which need no phone.</summary>
public class ViewModelRuleTests
{
	const string Listing = "https://www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_";

	[Theory]
	[InlineData(0, "cars&advertising-location=at_profile_cars")]
	[InlineData(1, "bikes&advertising-location=at_profile_bikes&channel=bikes")]
	[InlineData(2, "vans&advertising-location=at_profile_vans&channel=vans")]
	[InlineData(3, "motorhomes&advertising-location=at_profile_motorhomes&channel=motorhomes")]
	[InlineData(-1, "cars&advertising-location=at_profile_cars")]
	[InlineData(4, "cars&advertising-location=at_profile_cars")]
	public void StockTopTabPicksItsListingAndFallsBackToCars(int index, string listing)
	{
		var viewModel = new StockViewModel { Url = "" };

		viewModel.TopTabsIndexChangedCommand.Execute(index);

		Assert.Equal(Listing + listing, viewModel.Url);
	}

	[Theory]
	[InlineData("https://www.autotrader.co.uk/retailer/stock", true)]
	[InlineData("https://www.tallevo.com/?from=autotrader.co.uk", false)]
	[InlineData("https://www.racingparts.example", false)]
	public void StockNavigatedAsksToHideClutterOnlyOnTheListingSite(string url, bool sent)
	{
		var viewModel = new StockViewModel { IsNavigating = true };

		Assert.Equal(sent, Sends<ViewRemoveAutoHtmlMessage>(() => viewModel.NavigatedCommand.Execute(Navigated(url))));
		Assert.False(viewModel.IsNavigating);
	}

	[Theory]
	[InlineData("https://www.RacingParts.example/shop/", true)]
	[InlineData("https://www.autotrader.co.uk/retailer/stock", false)]
	public void WebsiteNavigatedAsksToHideTheHeaderOnlyOnItsOwnSite(string url, bool sent)
	{
		var viewModel = new NORVITROViewModel { IsNavigating = true };

		Assert.Equal(sent, Sends<ViewRemoveNorvitroHtmlMessage>(() => viewModel.NavigatedCommand.Execute(Navigated(url))));
		Assert.Equal(url, viewModel.NavigatedUrl);
		Assert.False(viewModel.IsNavigating);
	}

	static WebNavigatedEventArgs Navigated(string url) =>
		new(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, WebNavigationResult.Success);

	static bool Sends<TMessage>(Action action) where TMessage : class
	{
		var recipient = new object();
		var sent = false;
		WeakReferenceMessenger.Default.Register<TMessage>(recipient, (_, _) => sent = true);
		try
		{
			action();
		}
		finally
		{
			WeakReferenceMessenger.Default.Unregister<TMessage>(recipient);
		}
		return sent;
	}
}
