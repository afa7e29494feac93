// Stand-in for the Syncfusion packages that the app names (Syncfusion.Licensing, Syncfusion.Maui.Core,
// Syncfusion.Maui.NavigationDrawer), which NuGet here does not serve.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Syncfusion.Licensing
{
	public static class SyncfusionLicenseProvider
	{
		/// <summary>A licence stand-in: it accepts no key, ever, so the app's controls stay unlicensed.</summary>
		public static void RegisterLicense(string licenseKey)
		{
		}
	}
}

namespace Syncfusion.Maui.Core.Hosting
{
	public static class AppHostBuilderExtensions
	{
		public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
	}
}

namespace Syncfusion.Maui.NavigationDrawer
{
	/// <summary>What the drawer holds: DrawerContentView, shown while the drawer is open.</summary>
	public class DrawerSettings : BindableObject
	{
		public View? DrawerContentView { get; set; }
	}

	/// <summary>A drawer that shows its DrawerContentView only while IsOpen, and raises DrawerClosed on closing.</summary>
	public class SfNavigationDrawer : ContentView
	{
		public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay,
			propertyChanged: (bindable, _, newValue) => ((SfNavigationDrawer)bindable).OnIsOpenChanged((bool)newValue));

		public event EventHandler? DrawerClosed;

		public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

		public DrawerSettings? DrawerSettings
		{
			get => field;
			set
			{
				field = value;
				Content = value?.DrawerContentView;
				ShowContent();
			}
		}

		void ShowContent()
		{
			if (Content != null)
			{
				Content.IsVisible = IsOpen;
			}
		}

		/// <summary>Runs on a change only, so a close always follows an open.</summary>
		void OnIsOpenChanged(bool isOpen)
		{
			ShowContent();
			if (!isOpen)
			{
				DrawerClosed?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
