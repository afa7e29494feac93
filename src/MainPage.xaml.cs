namespace Privotia.TalleVo;

/// <summary>
/// The title bar, the four tabs and the drawer menu, bound to a new MainPageViewModel in XAML.
/// </summary>
public partial class MainPage : ContentPage
{
	public MainPage()
	{
		InitializeComponent();
	}
}
