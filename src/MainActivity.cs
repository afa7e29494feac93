/*
 * Android launcher activity hosting the MAUI app under a splash theme; the listed configuration
 * changes are handled without recreating it.
 */
using Android.App;
using Android.Content.PM;

namespace Privotia.TalleVo;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
}
