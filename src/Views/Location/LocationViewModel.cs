using Privotia.TalleVo.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Privotia.TalleVo.Views.Location;

public partial class LocationViewModel : ObservableObject
{
    private readonly CommunicationService _communicationService;

    /// <summary>
    /// Resolved from the app's service provider, as MainPageViewModel does.
    /// </summary>
    public LocationViewModel()
    {
        _communicationService = App.ServiceProvider.GetService<CommunicationService>();
    }

    // The dealer's details, as CommunicationService's defaults reach them.
    public string TelephoneNumber => CommunicationService.TelephoneNumber;
    public string EmailAddress => CommunicationService.EmailAddress;
    public string Address => CommunicationService.Address;

    /// <summary>
    /// Set by MainPageViewModel on each connectivity check; the map shows online, the image offline.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NotHasInternet))]
    private bool _hasInternet;

    public bool NotHasInternet => !HasInternet;

    [RelayCommand]
    void Call() => _communicationService.PhoneCall();

    [RelayCommand]
    Task SendEmail() => _communicationService.StartEmail();

    [RelayCommand]
    Task Directions() => _communicationService.Directions();
}
