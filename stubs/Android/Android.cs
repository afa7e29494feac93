// Stand-in for the Android types that MainActivity.cs, Resource.Designer.cs and MainApplication.cs name
// (Mono.Android and the Android build). There is no Android here: the phone (stubs/Phone) reads these
// attributes to find the app's classes, as Android reads the manifest that they make.

namespace Android.App
{
	/// <summary>Marks the app's activity; the phone starts the one whose MainLauncher is set.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string? Theme { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}

	/// <summary>Marks the app's application class, which the phone creates first.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
	}
}

namespace Android.Content.PM
{
	/// <summary>The configuration changes an activity handles itself, with Android's values.</summary>
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 0x80,
		ScreenLayout = 0x100,
		UiMode = 0x200,
		ScreenSize = 0x400,
		SmallestScreenSize = 0x800,
		Density = 0x1000,
	}
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ResourceDesignerAttribute(string fullName) : Attribute
	{
		public string FullName { get; } = fullName;
		public bool IsApplication { get; set; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
	}
}

namespace _Microsoft.Android.Resource.Designer
{
	/// <summary>Base of the app's Resource class; the app declares no resource ids of its own.</summary>
	public class ResourceConstant
	{
	}
}

namespace Microsoft.Maui
{
	using global::Android.Runtime;
	using Microsoft.Extensions.DependencyInjection;
	using Microsoft.Maui.Hosting;

	/// <summary>The app's Android application: builds the MauiApp and holds its IApplication.</summary>
	public abstract class MauiApplication
	{
		protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
		{
			Current = this;
		}

		public static MauiApplication Current { get; private set; } = null!;

		public IServiceProvider Services { get; private set; } = null!;

		public IApplication Application { get; private set; } = null!;

		protected abstract MauiApp CreateMauiApp();

		public virtual void OnCreate()
		{
			Services = CreateMauiApp().Services;
			Application = Services.GetRequiredService<IApplication>();
		}
	}

	/// <summary>The app's activity: creates the app's window, which the phone then draws.</summary>
	public class MauiAppCompatActivity
	{
		public IWindow Window { get; private set; } = null!;

		public virtual void OnCreate()
		{
			var services = MauiApplication.Current.Services;
			Window = MauiApplication.Current.Application.CreateWindow(new ActivationState(new MauiContext(services)));
		}
	}
}
