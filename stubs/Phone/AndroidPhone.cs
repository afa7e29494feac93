// Stand-in for an Android phone and the MAUI platform on it: it starts the app as Android does
// (its [Application] class, then its MainLauncher activity), plays the screen (taps, dialogs, web views)
// and the device features the app calls, and prints what happens. It draws nothing.
using System.Collections.Concurrent;
using System.Reflection;
using Android.App;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;

namespace Phone;

/// <summary>The phone: one main thread, the device features, and the screen that typed lines act on.</summary>
public sealed class AndroidPhone : SynchronizationContext, IDispatcherProvider, IDispatcher, IKeyedServiceProvider,
	IConnectivity, IPhoneDialer, IEmail, ISms, IMap, IDeviceInfo
{
	readonly TextWriter _output;
	readonly int _mainThread = Environment.CurrentManagedThreadId;
	readonly BlockingCollection<Action> _queue = new();
	int _pending;
	readonly Assembly _app = Assembly.Load("TalleVo");
	IServiceProvider _appServices = null!;
	Microsoft.Maui.Controls.Window _window = null!;
	(string[] Buttons, Action<string> Answer)? _dialog;
	bool _network = true, _sms = true, _maps = true;

	public static void Main()
	{
		var phone = new AndroidPhone(Console.Out);
		phone.Start();
		while (Console.ReadLine() is { } line)
		{
			phone.Type(line);
		}
	}

	public AndroidPhone(TextWriter output) => _output = output;

	/// <summary>Turns the phone on and launches the app, as Android does.</summary>
	public void Start()
	{
		SetSynchronizationContext(this);
		DispatcherProvider.SetCurrent(this);
		SetDevice(typeof(Connectivity), "SetCurrent");
		SetDevice(typeof(PhoneDialer), "SetDefault");
		SetDevice(typeof(Email), "SetDefault");
		SetDevice(typeof(Sms), "SetDefault");
		SetDevice(typeof(Map), "SetDefault");
		SetDevice(typeof(DeviceInfo), "SetCurrent");

		var application = (MauiApplication)Activator.CreateInstance(ClassWith<ApplicationAttribute>(_ => true), IntPtr.Zero, JniHandleOwnership.DoNotTransfer)!;
		application.OnCreate();
		_appServices = application.Services;
		var activity = (MauiAppCompatActivity)Activator.CreateInstance(ClassWith<ActivityAttribute>(a => a.MainLauncher))!;
		activity.OnCreate();

		// The screen: the window and its page get the platform's handler, then each web view loads.
		_window = (Microsoft.Maui.Controls.Window)activity.Window;
		var context = new MauiContext(this);
		_window.Handler = new ScreenHandler(context);
		_window.Page!.Handler = new ScreenHandler(context);
		foreach (var webView in _window.Page.GetVisualTreeDescendants().OfType<WebView>())
		{
			var controller = (IWebViewController)webView;
			controller.EvaluateJavaScriptRequested += script =>
			{
				Say($"script: {script}");
				return Task.FromResult<string>(null!);
			};
			controller.ReloadRequested += (_, _) => Load(webView, Address(webView), "reload ");
			webView.PropertyChanged += (_, e) =>
			{
				if (e.PropertyName == WebView.SourceProperty.PropertyName)
				{
					Load(webView, Address(webView));
				}
			};
			Load(webView, Address(webView));
		}
		RunQueued();
	}

	/// <summary>Acts on one typed line.</summary>
	public void Type(string line)
	{
		// The calling thread is the phone's main thread: whatever the app awaits comes back to it.
		SetSynchronizationContext(this);
		var words = line.Trim().Split(' ', 2);
		var (verb, rest) = (words[0], words.Length > 1 ? words[1] : "");
		switch (verb, rest)
		{
			case ("tap", _): Tap(rest); break;
			case ("follow", _) when Visible().OfType<WebView>().LastOrDefault() is { } webView: Load(webView, rest); break;
			case ("show", ""): Show(); break;
			case ("network", "on" or "off"):
				_network = rest == "on";
				ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
				break;
			case ("sms", "on" or "off"): _sms = rest == "on"; break;
			case ("maps", "on" or "off"): _maps = rest == "on"; break;
			default: Say($"unknown line: {line}"); break;
		}
		RunQueued();
	}

	void Tap(string text)
	{
		if (_dialog is { } dialog)
		{
			if (dialog.Buttons.Contains(text))
			{
				_dialog = null;
				dialog.Answer(text);
			}
			else
			{
				Say($"no button {text} in the dialog");
			}
			return;
		}
		var page = CurrentPage;
		var taps = page.ToolbarItems.Where(item => item.Text == text).Select(item => (Action)(() => ((IMenuItemController)item).Activate()))
			.Concat(Visible().Select(element => element switch
			{
				Button button when button.Text == text => () => ((IButton)button).Clicked(),
				Label label when label.Text == text => () => TapGesture(label),
				_ => (Action?)null,
			}).OfType<Action>());
		if (taps.LastOrDefault() is { } tap)
		{
			tap();
		}
		else
		{
			Say($"nothing to tap: {text}");
		}
	}

	/// <summary>A label's tap goes to the nearest tap gesture recogniser on it or its parents.</summary>
	static void TapGesture(Element? element)
	{
		for (; element != null; element = element.Parent)
		{
			if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } recognizer)
			{
				recognizer.Command?.Execute(recognizer.CommandParameter);
				return;
			}
		}
	}

	void Show()
	{
		foreach (var item in CurrentPage.ToolbarItems)
		{
			Say($"toolbar: {item.Text}");
		}
		foreach (var element in Visible())
		{
			switch (element)
			{
				case Label label: Say($"label: {label.Text}"); break;
				case Button button: Say($"button: {button.Text}"); break;
				case WebView webView: Say($"webview: {Address(webView)}"); break;
				case Image { Source: FileImageSource file }: Say($"image: {file.File}"); break;
				case Image { Source: FontImageSource font }: Say($"image: glyph {(int)font.Glyph[0]:X4}"); break;
			}
		}
	}

	Page CurrentPage => ((NavigationPage)_window.Page!).CurrentPage;

	/// <summary>The elements of the page in tree order whose parents and selves are all visible.</summary>
	IEnumerable<IVisualTreeElement> Visible()
	{
		IEnumerable<IVisualTreeElement> Walk(IVisualTreeElement element) =>
			element is VisualElement { IsVisible: false } ? [] : element.GetVisualChildren().SelectMany(Walk).Prepend(element);
		return Walk(CurrentPage);
	}

	static string Address(WebView webView) => (webView.Source as UrlWebViewSource)?.Url ?? "";

	/// <summary>A page load, as the platform's web view reports it; a relative address is read from the app's folder.</summary>
	void Load(WebView webView, string url, string how = "")
	{
		if (url == "")
		{
			return;
		}
		var source = new UrlWebViewSource { Url = url };
		var controller = (IWebViewController)webView;
		controller.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url));
		var missing = !Uri.IsWellFormedUriString(url, UriKind.Absolute) && !File.Exists(Path.Combine(Path.GetDirectoryName(_app.Location)!, url));
		Say($"web: {how}{url}{(missing ? " missing" : "")}");
		controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
	}

	Task<bool> Alert(Page page, AlertArguments alert)
	{
		var buttons = new[] { alert.Accept, alert.Cancel }.OfType<string>().ToArray();
		var answer = new TaskCompletionSource<bool>();
		Open($"alert: {alert.Title} | {alert.Message}", buttons, button => answer.SetResult(button == alert.Accept));
		return answer.Task;
	}

	Task<string> Sheet(Page page, ActionSheetArguments sheet)
	{
		var buttons = sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).OfType<string>().ToArray();
		var answer = new TaskCompletionSource<string>();
		Open($"sheet: {sheet.Title}", buttons, answer.SetResult);
		return answer.Task;
	}

	void Open(string dialog, string[] buttons, Action<string> answer)
	{
		Say(string.Join(" | ", buttons.Prepend(dialog)));
		_dialog = (buttons, answer);
	}

	void Say(string line) => _output.WriteLine(line);

	Type ClassWith<TAttribute>(Func<TAttribute, bool> match) where TAttribute : Attribute =>
		_app.GetTypes().Single(type => type.GetCustomAttribute<TAttribute>() is { } attribute && match(attribute));

	/// <summary>Essentials' setters for their defaults are internal: the platform sets them.</summary>
	void SetDevice(Type feature, string setter) =>
		feature.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [this]);

	// The main thread: work dispatched or posted to it runs there, after the line that caused it. The line
	// ends once the app has settled: nothing queued, and no async work pending but a dialog's answer; a user
	// waits a few seconds at most for that.
	void RunQueued()
	{
		while (_queue.TryTake(out var work, _pending > 0 && _dialog is null ? TimeSpan.FromSeconds(5) : TimeSpan.Zero))
		{
			work();
		}
	}

	public override void OperationStarted() => Interlocked.Increment(ref _pending);
	public override void OperationCompleted() => Interlocked.Decrement(ref _pending);

	public override void Post(SendOrPostCallback work, object? state) => Dispatch(() => work(state));
	public IDispatcher? GetForCurrentThread() => Environment.CurrentManagedThreadId == _mainThread ? this : null;
	public bool IsDispatchRequired => Environment.CurrentManagedThreadId != _mainThread;
	public bool Dispatch(Action action)
	{
		_queue.Add(action);
		return true;
	}
	// The phone keeps no clock: delayed work runs with the rest, after the current line.
	public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);
	public IDispatcherTimer CreateTimer() => throw new NotSupportedException("The phone has no timers.");

	// The screen's services: the phone's dialogs, and the app's services for everything else.
	public object? GetService(Type serviceType) => _appServices.GetService(serviceType);
	public object? GetKeyedService(Type serviceType, object? serviceKey) => serviceKey switch
	{
		"Microsoft.Maui.Controls.DisplayAlert" => (Func<Page, AlertArguments, Task<bool>>)Alert,
		"Microsoft.Maui.Controls.DisplayActionSheet" => (Func<Page, ActionSheetArguments, Task<string>>)Sheet,
		_ => (_appServices as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
	};
	public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
		GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} for {serviceKey}");

	// The device.
	public NetworkAccess NetworkAccess => _network ? NetworkAccess.Internet : NetworkAccess.None;
	public IEnumerable<ConnectionProfile> ConnectionProfiles => _network ? [ConnectionProfile.WiFi] : [];
	public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;
	public bool IsSupported => true;
	public void Open(string number) => Say($"dialer: {number}");
	bool IEmail.IsComposeSupported => true;
	Task IEmail.ComposeAsync(EmailMessage? message)
	{
		Say($"email: {string.Join(", ", message?.To ?? [])}");
		return Task.CompletedTask;
	}
	bool ISms.IsComposeSupported => _sms;
	Task ISms.ComposeAsync(SmsMessage? message)
	{
		Say($"sms: {string.Join(", ", message?.Recipients ?? [])}");
		return Task.CompletedTask;
	}
	public Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
	{
		if (!_maps)
		{
			throw new FeatureNotSupportedException("No map app is installed.");
		}
		Say($"map: {latitude},{longitude} {options.Name} {options.NavigationMode}");
		return Task.CompletedTask;
	}
	public Task OpenAsync(Placemark placemark, MapLaunchOptions options) => throw new NotSupportedException();
	public Task<bool> TryOpenAsync(double latitude, double longitude, MapLaunchOptions options) => throw new NotSupportedException();
	public Task<bool> TryOpenAsync(Placemark placemark, MapLaunchOptions options) => throw new NotSupportedException();
	public string Model => "Phone";
	public string Manufacturer => "Phone";
	public string Name => "Phone";
	public string VersionString => "14";
	public Version Version => new(14, 0);
	public DevicePlatform Platform => DevicePlatform.Android;
	public DeviceIdiom Idiom => DeviceIdiom.Phone;
	public DeviceType DeviceType => DeviceType.Virtual;

	/// <summary>The platform's handler on the window and the page: the screen's MauiContext, and navigation done at once.</summary>
	sealed class ScreenHandler(IMauiContext context) : IViewHandler
	{
		public object? PlatformView => null;
		public IElement? VirtualView { get; private set; }
		IView? IViewHandler.VirtualView => VirtualView as IView;
		public IMauiContext? MauiContext { get; private set; } = context;
		public bool HasContainer { get; set; }
		public object? ContainerView => null;
		public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
		public void SetVirtualView(IElement view) => VirtualView = view;
		public void UpdateValue(string property) { }
		public void Invoke(string command, object? args = null)
		{
			if (args is NavigationRequest request)
			{
				((IStackNavigation)VirtualView!).NavigationFinished(request.NavigationStack);
			}
		}
		public void DisconnectHandler() => VirtualView = null;
		public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
		public void PlatformArrange(Rect frame) { }
	}
}
