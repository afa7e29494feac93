/*
 * Drives the app through an AndroidPhone that writes to a StringWriter, and checks each user job
 * by the lines the phone prints. The constructor resets the static messenger, starts the phone and
 * keeps the launch output. Type then feeds lines one at a time and returns only what was printed
 * since its previous call. Parallel runs are turned off because the messenger and the Essentials
 * defaults that Start sets are static and shared by every test.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.Messaging;
using Phone;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalleVo.Tests;

/// <summary>Each job of the app, driven through the phone the way a user does.</summary>
public class PhoneJobTests
{
	const string Home = "https://www.dealer-garage.example";
	const string ContactPage = "https://www.northfieldcars.example/contact-us-2/";
	/// <summary>
	/// Ends in at_ so that a kind can be appended: for cars the tests expect Listing +
	/// "cars&amp;advertising-location=at_profile_cars".
	/// </summary>
	const string Listing = "https://www.autotrader.co.uk/retailer/stock?sort=price-asc&page=1&dealer=10008241&onesearchad=Used&onesearchad=Nearly%20New&onesearchad=New&advertising-location=at_";
	/// <summary>
	/// The line the phone prints when the app asks a web view to hide the element with id masthead.
	/// </summary>
	const string HeaderScript = "script: var ele = document.getElementById(\"masthead\"); if (ele) { ele.style.display='none';}";

	readonly StringWriter _output = new();
	readonly AndroidPhone _phone;
	readonly string[] _launch;
	/// <summary>
	/// Length of _output already handed out by Type; it starts at 0, so the first call returns the
	/// launch.
	/// </summary>
	int _read;

	public PhoneJobTests()
	{
		// Each test launches the app afresh, as a new process would: the views of earlier launches
		// must not stay registered with the static messenger.
		WeakReferenceMessenger.Default.Reset();
		_phone = new AndroidPhone(_output);
		_phone.Start();
		// Type with no lines types nothing and only reads, so _launch holds everything Start
		// printed.
		_launch = Type();
	}

	/// <summary>Types the lines and returns what the phone printed since the last call.</summary>
	string[] Type(params string[] lines)
	{
		foreach (var line in lines)
		{
			_phone.Type(line);
		}
		var printed = _output.ToString();
		// Slices from _read: if the output held 120 characters at the last call and 150 now, only
		// the last 30 are split. Empty entries are dropped, so a trailing newline gives no blank
		// line.
		var result = printed[_read..].Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		_read = printed.Length;
		return result;
	}

	[Fact]
	public void StartOpensTheHomePageAndReloadsItWhenTappedThere()
	{
		// Start prints one web line per web view it loads; the last of them must be the home
		// address.
		Assert.Equal($"web: {Home}", _launch.Last(line => line.StartsWith("web: ")));
		Assert.Contains($"webview: {Home}", Type("show"));

		// Tapping Start while it is showing prints exactly one line, with the reload prefix that
		// ReloadRequested adds.
		Assert.Equal([$"web: reload {Home}"], Type("tap Start"));
	}

	[Fact]
	public void OfflineStartAndMenuItemsShowTheNoInternetAlertOnTheLocationTab()
	{
		var screen = Type("network off", "tap Start", "show");

		// The alert prints first; Show ignores the open dialog, so the location tab's image and
		// phone label are listed beneath it, with no web view.
		Assert.Equal("alert: Connectivity | No internet connection | OK", screen[0]);
		Assert.Contains("image: location.png", screen);
		Assert.Contains("label: 01632960000", screen);
		Assert.DoesNotContain(screen, line => line.StartsWith("webview:"));

		// While an alert is open Tap matches only its buttons, so OK closes it first; the menu
		// item then brings up the same alert instead of loading a page.
		Assert.Equal(["alert: Connectivity | No internet connection | OK"], Type("tap OK", "tap Menu", "tap Campers"));
		Assert.DoesNotContain("button: Campers", Type("tap OK", "show"));
	}

	[Fact]
	public void MenuOpensAndClosesTheDrawer()
	{
		string[] items = ["Home", "About Us", "Campers", "Service/Repair", "Vehicle Storage", "TV/Film", "Contact", "Stock"];

		// Menu opens the drawer, and show lists its buttons in this order.
		Assert.Equal(items, Type("tap Menu", "show").Where(line => line.StartsWith("button: ")).Select(line => line["button: ".Length..]));
		// A second Menu tap closes the drawer, so no buttons remain visible.
		Assert.DoesNotContain(Type("tap Menu", "show"), line => line.StartsWith("button: "));
	}

	[Theory]
	[InlineData("About Us", Home + "/home/")]
	[InlineData("Campers", Home + "/camper-vans/")]
	[InlineData("Service/Repair", Home + "/service-repair/")]
	[InlineData("Vehicle Storage", Home + "/vehicle-storage/")]
	[InlineData("TV/Film", Home + "/location-servicesmovie-cars/")]
	[InlineData("Home", Home)]
	[InlineData("Contact", ContactPage)]
	[InlineData("Stock", Listing + "cars&advertising-location=at_profile_cars")]
	public void MenuItemEndsOnItsTabAndAddress(string item, string address)
	{
		// Starting from another tab checks that each item switches the tab as well as the address.
		Type("tap Location");

		Assert.Contains($"webview: {address}", Type("tap Menu", $"tap {item}", "show"));
	}

	[Fact]
	public void StockTopTabsLoadTheirListingsAndHideClutter()
	{
		Type("tap Stock");

		foreach (var (tab, listing) in new[] { ("MotorBikes", "bikes"), ("Vans", "vans"), ("Motorhomes", "motorhomes"), ("Cars", "cars") })
		{
			var printed = Type($"tap {tab}");
			Assert.StartsWith($"web: {Listing}{listing}&advertising-location=at_profile_{listing}", printed[0]);
			// Each top tab prints its listing load first, then eight class-hiding scripts.
			Assert.Equal(8, printed.Count(line => line.StartsWith("script: var ele0 = document.getElementsByClassName(")));
			// The scripts run one after another in the same page: a global const or let declared twice throws there.
			var globals = printed.SelectMany(line => Regex.Matches(line, @"\b(?:const|let) (\w+)")).Select(match => match.Groups[1].Value).ToArray();
			// Distinct keeps first occurrences in order, so equality fails as soon as any name
			// repeats.
			Assert.Equal(globals.Distinct(), globals);
		}
	}

	[Fact]
	public void ContactTabShowsTheContactPageWithItsHeaderHidden()
	{
		// The search starts at the contact page's load line, so the header script must come after
		// that load during launch.
		Assert.Contains(HeaderScript, _launch[Array.IndexOf(_launch, $"web: {ContactPage}")..]);
		Assert.Contains($"webview: {ContactPage}", Type("tap Contact", "show"));
	}

	[Fact]
	public void WebsiteHidesTheHeaderOnlyOnItsOwnSite()
	{
		// Follow loads into the last visible web view. The first address is followed by the header
		// script, the second by nothing.
		Assert.Equal(["web: https://www.racingparts.example/shop/", HeaderScript], Type("follow https://www.racingparts.example/shop/"));
		Assert.Equal(["web: https://www.other.example/"], Type("follow https://www.other.example/"));
	}

	[Theory]
	[InlineData("Call", "dialer: 01632960000")]
	[InlineData("Email", "email: sales@dealer-garage.example")]
	[InlineData("Text", "sms: 07700 900000")]
	[InlineData("Directions", "map: 51.72262874828681,-0.36222540253208463 Northfield Cars Driving")]
	public void ChatReachesTheDealer(string choice, string reached)
	{
		// The title is printed as given, trailing space included, so a double space comes before
		// the first button; Cancel comes last.
		Assert.Equal(["sheet: Contact TalleVo...  | Call | Email | Text | Directions | Cancel"], Type("tap Chat"));
		Assert.Equal([reached], Type($"tap {choice}"));
	}

	[Theory]
	[InlineData("sms off", "Text", "alert: Text | Text Message Creation Not Allowed | Cancel")]
	[InlineData("maps off", "Directions", "alert: Directions | No Mapping Application Found | Cancel")]
	public void ChatTellsWhenTheDeviceCannotReachTheDealer(string device, string choice, string alert)
	{
		Type(device);

		// Last is taken because the sheet line prints first; with the feature off, the choice ends
		// in an alert instead of the feature's own line.
		Assert.Equal(alert, Type("tap Chat", $"tap {choice}").Last());
	}

	[Fact]
	public void LocationDetailsReachTheDealer()
	{
		Type("tap Location");

		// Each detail label is tapped by its text, and the tap goes to the nearest tap recogniser
		// on it or a parent.
		Assert.Equal(
			["dialer: 01632960000", "email: sales@northfieldcars.example", "map: 51.72262874828681,-0.36222540253208463 Northfield Cars Driving"],
			Type("tap 01632960000", "tap sales@northfieldcars.example", "tap 1 Sample Road Exampletown EX1 1AA"));
	}
}
