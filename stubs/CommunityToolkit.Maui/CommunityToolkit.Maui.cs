// Stand-in for CommunityToolkit.Maui, which NuGet here does not serve: UseMauiCommunityToolkit and the
// EventToCommandBehavior that the views attach to their web views, tab bars and pages.
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui
{
	public static class AppBuilderExtensions
	{
		public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
	}
}

namespace CommunityToolkit.Maui.Behaviors
{
	/// <summary>
	/// Runs Command when the named event of the element it is attached to is raised, with
	/// CommandParameter, or with the event's args when no CommandParameter is set.
	/// </summary>
	public class EventToCommandBehavior : Behavior<VisualElement>
	{
		public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

		static readonly MethodInfo OnEventMethod = typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance)!;

		EventInfo? _event;
		Delegate? _handler;

		public string? EventName { get => (string?)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
		public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
		public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

		protected override void OnAttachedTo(VisualElement bindable)
		{
			base.OnAttachedTo(bindable);
			BindingContext = bindable.BindingContext;
			bindable.BindingContextChanged += OnElementBindingContextChanged;
			_event = bindable.GetType().GetEvent(EventName!) ?? throw new ArgumentException($"No event {EventName} on {bindable.GetType().Name}");
			_handler = Delegate.CreateDelegate(_event.EventHandlerType!, this, OnEventMethod);
			_event.AddEventHandler(bindable, _handler);
		}

		protected override void OnDetachingFrom(VisualElement bindable)
		{
			_event?.RemoveEventHandler(bindable, _handler);
			bindable.BindingContextChanged -= OnElementBindingContextChanged;
			base.OnDetachingFrom(bindable);
		}

		void OnElementBindingContextChanged(object? sender, EventArgs e) => BindingContext = ((BindableObject)sender!).BindingContext;

		void OnEvent(object? sender, object? eventArgs)
		{
			var parameter = IsSet(CommandParameterProperty) ? CommandParameter : eventArgs;
			if (Command?.CanExecute(parameter) == true)
			{
				Command.Execute(parameter);
			}
		}
	}

	/// <summary>The same behaviour, for events whose args the command takes as TType.</summary>
	public class EventToCommandBehavior<TType> : EventToCommandBehavior
	{
	}
}
