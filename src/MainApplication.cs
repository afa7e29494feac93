using Android.App;
using Android.Runtime;

namespace Privotia.TalleVo;

/// <summary>
/// The app's Android start: Android creates this first, and its OnCreate builds the MauiApp.
/// </summary>
[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
