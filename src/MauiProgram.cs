/*
 * Builds the MAUI app. It registers the App class, the community toolkit, the tab library with
 * logging off, the Syncfusion core controls and four fonts under short aliases, then adds
 * CommunicationService as one shared instance.
 */
using CommunityToolkit.Maui;
using Sharpnado.Tabs;
using Syncfusion.Maui.Core.Hosting;
using Privotia.TalleVo.Services;

namespace Privotia.TalleVo;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkit()
			.UseSharpnadoTabs(loggerEnable: false)
			.ConfigureSyncfusionCore()
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-SemiBold.ttf", "OpenSansSemiBold");
				fonts.AddFont("Font Awesome 6 Sharp-Light-300.otf", "FontAwesomeLight");
				fonts.AddFont("Font Awesome 6 Sharp-Solid-900.otf", "FontAwesomeSolid");
			});

		// As a singleton, the instance MainPageViewModel resolves is the same one every other
		// resolver receives.
		builder.Services.AddSingleton<CommunicationService>();
		return builder.Build();
	}
}
