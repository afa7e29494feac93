/*
 * Drives a tabbed web view of a dealer's stock listing. The selected tab picks the listing URL.
 * Navigating raises a busy flag for one domain. Navigated records the loaded URL, waits, then
 * messages the view to remove an element from listings pages before clearing the flag.
 */
using Privotia.TalleVo.Messages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace Privotia.TalleVo.Views.Stock;
public partial class StockViewModel : ObservableObject
{
	// Constants
	private const string _http = "https://";

	// Observables
	[ObservableProperty]
	private int _topTabsSelectedIndex;

	/// <summary>
	/// Url starts as the cars listing, the same value the default case in TopTabsIndexChanged
	/// assigns.
	/// </summary>
	[ObservableProperty]
	private string _url = "https://www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_cars&advertising-location=at_profile_cars";

	[ObservableProperty]
	private bool _isNavigating;

	// Plain strings
	public string NavigatedUrl = string.Empty;

	// TopTabsIndexChanged
	[RelayCommand]
	private void TopTabsIndexChanged(int index)
	{
		// Index 1, 2 and 3 select bikes, vans and motorhomes; any other index, including 0, falls
		// back to cars.
		switch (index)
		{
			case 1:
				Url = $"{_http}www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_bikes&advertising-location=at_profile_bikes&channel=bikes";
				break;
			case 2:
				Url = $"{_http}www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_vans&advertising-location=at_profile_vans&channel=vans";
				break;
			case 3:
				Url = $"{_http}www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_motorhomes&advertising-location=at_profile_motorhomes&channel=motorhomes";
				break;
			default:
				Url = $"{_http}www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_cars&advertising-location=at_profile_cars";
				break;
		}
	}

	// Navigating
	[RelayCommand]
	private void Navigating(WebNavigatingEventArgs eventArgs)
	{
		// This is a lower-cased substring test, so the domain anywhere in the URL, even inside a
		// query string, sets the flag.
		if (eventArgs.Url.ToLower().Contains("tallevo.com"))
		{
			IsNavigating = true;
		}
	}

	// Navigated
	[RelayCommand(AllowConcurrentExecutions = true)]
	private async Task Navigated(WebNavigatedEventArgs eventArgs)
	{
		// Concurrent executions are allowed, so a later navigation can overwrite this field during
		// the 500 ms delay, and the check below then uses the newest URL.
		NavigatedUrl = eventArgs.Url;
		try
		{
			// ** Wait just long enough, and then delete the AutoTrader HTML element
			await Task.Delay(500);
			// Only listings pages get the removal request; any URL containing "tallevo.com" is
			// skipped, even if it also contains "autotrader.co.uk".
			if (!NavigatedUrl.ToLower().Contains("tallevo.com") && NavigatedUrl.ToLower().Contains("autotrader.co.uk"))
			{
				WeakReferenceMessenger.Default.Send<ViewRemoveAutoHtmlMessage>(new(NavigatedUrl));
			}
		}
		catch
		{ /* Do nothing */ }
		finally
		{
			// The flag set in Navigating is cleared after every Navigated call, even when sending
			// throws.
			IsNavigating = false;
		}
	}
}
