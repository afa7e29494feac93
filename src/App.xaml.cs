/*
 * Registers the Syncfusion license, exposes the injected service provider statically, then opens
 * MainPage inside a navigation stack.
 */
using Syncfusion.Licensing;

namespace Privotia.TalleVo
{
    public partial class App : Application
    {
        public static IServiceProvider ServiceProvider;
        public App(IServiceProvider provider)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // Assigned before MainPage is constructed, so that page can already resolve services
            // through it.
            ServiceProvider = provider;
            InitializeComponent();
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
