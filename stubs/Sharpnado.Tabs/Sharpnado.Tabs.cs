// Stand-in for Sharpnado.Tabs.Maui, which NuGet here does not serve: the tab bar (TabHostView with its
// MaterialUnderlinedTabItem children) and the ViewSwitcher that shows the selected tab's view.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.Tabs")]

namespace Sharpnado.Tabs;

/// <summary>
/// Imitates the tabs as the app uses them: tapping a child of TabHostView sets SelectedIndex to
/// that child's position and raises SelectedTabIndexChanged, and ViewSwitcher shows only the child
/// at its own SelectedIndex.
/// </summary>
public static class MauiAppBuilderExtensions
{
	/// <summary>
	/// Returns the builder as it is and ignores loggerEnable, whereas the library's
	/// UseSharpnadoTabs uses that flag to switch its logging on.
	/// </summary>
	public static MauiAppBuilder UseSharpnadoTabs(this MauiAppBuilder builder, bool loggerEnable) => builder;
}

public enum IconOptions
{
	TopIcon,
}

/// <summary>A row of tab items; tapping one selects it, and SelectedTabIndexChanged follows the change.</summary>
public class TabHostView : HorizontalStackLayout
{
	public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TabHostView), -1, BindingMode.TwoWay,
		propertyChanged: (bindable, _, newValue) => ((TabHostView)bindable).SelectedTabIndexChanged?.Invoke(bindable, new SelectedPositionChangedEventArgs((int)newValue)));

	public event EventHandler<SelectedPositionChangedEventArgs>? SelectedTabIndexChanged;

	public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

	protected override void OnChildAdded(Element child)
	{
		base.OnChildAdded(child);
		if (child is View tab)
		{
			tab.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedIndex = Children.IndexOf(tab)) });
		}
	}
}

/// <summary>A tab showing its Label; the other properties are its look, which Stock.xaml's style sets.</summary>
public class MaterialUnderlinedTabItem : ContentView
{
	public static readonly BindableProperty LabelProperty = Create<string>(nameof(Label),
		(bindable, newValue) => ((Microsoft.Maui.Controls.Label)((ContentView)bindable).Content).Text = (string)newValue);
	public static readonly BindableProperty IconImageSourceProperty = Create<ImageSource>(nameof(IconImageSource));
	public static readonly BindableProperty SelectedTabColorProperty = Create<Color>(nameof(SelectedTabColor));
	public static readonly BindableProperty UnselectedLabelColorProperty = Create<Color>(nameof(UnselectedLabelColor));
	public static readonly BindableProperty IconSizeProperty = Create<double>(nameof(IconSize));
	public static readonly BindableProperty FontFamilyProperty = Create<string>(nameof(FontFamily));
	public static readonly BindableProperty LabelSizeProperty = Create<double>(nameof(LabelSize));
	public static readonly BindableProperty UnderlineAllTabProperty = Create<bool>(nameof(UnderlineAllTab));
	public static readonly BindableProperty UnderlineHeightProperty = Create<double>(nameof(UnderlineHeight));
	public static readonly BindableProperty IconOptionsProperty = Create<IconOptions>(nameof(IconOptions));

	/// <summary>
	/// Only the Label text is drawn: icon, colours, sizes and underline are stored but change
	/// nothing, unlike the library's tab, which draws them.
	/// </summary>
	public MaterialUnderlinedTabItem() => Content = new Microsoft.Maui.Controls.Label();

	public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
	public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
	public Color SelectedTabColor { get => (Color)GetValue(SelectedTabColorProperty); set => SetValue(SelectedTabColorProperty, value); }
	public Color UnselectedLabelColor { get => (Color)GetValue(UnselectedLabelColorProperty); set => SetValue(UnselectedLabelColorProperty, value); }
	public double IconSize { get => (double)GetValue(IconSizeProperty); set => SetValue(IconSizeProperty, value); }
	public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
	public double LabelSize { get => (double)GetValue(LabelSizeProperty); set => SetValue(LabelSizeProperty, value); }
	public bool UnderlineAllTab { get => (bool)GetValue(UnderlineAllTabProperty); set => SetValue(UnderlineAllTabProperty, value); }
	public double UnderlineHeight { get => (double)GetValue(UnderlineHeightProperty); set => SetValue(UnderlineHeightProperty, value); }
	public IconOptions IconOptions { get => (IconOptions)GetValue(IconOptionsProperty); set => SetValue(IconOptionsProperty, value); }

	static BindableProperty Create<T>(string name, Action<BindableObject, object>? changed = null) =>
		BindableProperty.Create(name, typeof(T), typeof(MaterialUnderlinedTabItem), default(T), propertyChanged: (bindable, _, newValue) => changed?.Invoke(bindable, newValue));
}

/// <summary>Shows only its child at SelectedIndex, and none while SelectedIndex is -1.</summary>
public class ViewSwitcher : Grid
{
	public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(ViewSwitcher), -1,
		propertyChanged: (bindable, _, _) => ((ViewSwitcher)bindable).ShowSelected());

	public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

	protected override void OnChildAdded(Element child)
	{
		base.OnChildAdded(child);
		ShowSelected();
	}

	void ShowSelected()
	{
		for (var i = 0; i < Children.Count; i++)
		{
			((View)Children[i]).IsVisible = i == SelectedIndex;
		}
	}
}
