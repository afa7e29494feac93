/*
 * Drives the app shell through a bottom tab index, a side drawer and a shared web view model whose
 * Url decides which page is shown. Every navigation command checks connectivity first. When
 * offline it selects tab 0 and broadcasts a NoInternetMessage; when online it sets the web address
 * and picks a tab. Start can instead ask the web view to reload through the messenger when the
 * home page is already showing. Chat passes the user's chosen contact action to the injected
 * CommunicationService.
 */
using Privotia.TalleVo.Messages;
using Privotia.TalleVo.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Privotia.TalleVo.Views.NORVITRO;
using Privotia.TalleVo.Views.Location;
using Privotia.TalleVo.Views.Stock;
using Privotia.TalleVo.Views.Contact;

namespace Privotia.TalleVo
{
    public partial class MainPageViewModel : ObservableObject
    {
        /// <summary>
        /// Resolved in the constructor from App.ServiceProvider, where MauiProgram registers it as
        /// a singleton; only Chat uses it.
        /// </summary>
        private readonly CommunicationService _communicationService;

        /// <summary>
        /// The child view models are created once and exposed read-only, so these instances never
        /// change after construction.
        /// </summary>
        public LocationViewModel LocationViewModel { get; } = new();
        public NORVITROViewModel NORVITROViewModel { get; } = new();
        public StockViewModel StockViewModel { get; } = new();
        public ContactViewModel ContactViewModel { get; } = new();



        public MainPageViewModel()
        {
            _communicationService = App.ServiceProvider.GetService<CommunicationService>();
        }

        /// <summary>
        /// Reads the current network access and copies the result into
        /// LocationViewModel.HasInternet, so every navigation check also refreshes that flag. Only
        /// NetworkAccess.Internet counts as online; local or constrained access is treated as
        /// offline.
        /// </summary>
        bool TestHasInternet()
        {
            if(Connectivity.Current.NetworkAccess == NetworkAccess.Internet)
            {
                LocationViewModel.HasInternet = true;
                return true;
            }
            else
            {
                LocationViewModel.HasInternet = false;
                return false;
            }
        }

        /// <summary>
        /// Starts at -1, outside the indexes the commands assign: 0 when offline, 1 for stock, 2
        /// for contact and 3 for the web page.
        /// </summary>
        [ObservableProperty]
        private int _bottomTabsSelectedIndex = -1;

        [ObservableProperty]
        private bool _isDrawerOpen;

        [ObservableProperty]
        private bool _isDrawerEnabled;




        [RelayCommand]
        void Start()
        {
            if (!TestHasInternet())
            {
                BottomTabsSelectedIndex = 0;
                WeakReferenceMessenger.Default.Send(new NoInternetMessage(""));
            }
            else
            {
                // Reloads only when the web view already shows the home address and its tab is
                // selected, because assigning the same Url again would not be a new value.
                if (NORVITROViewModel.NavigatedUrl == "https://www.dealer-garage.example" && BottomTabsSelectedIndex == 3)
                {
                    WeakReferenceMessenger.Default.Send(new ViewReloadRequestMessage(NORVITROViewModel.Url));
                }
                else
                {
                    // Clearing Url first makes the next assignment a change of value, even when
                    // Url still holds the home address but the page has since navigated elsewhere.
                    NORVITROViewModel.Url = "";
                    NORVITROViewModel.Url = "https://www.dealer-garage.example";
                }
                BottomTabsSelectedIndex = 3;
            }
            // Runs on both the offline and online paths, so the drawer always closes after Start.
            IsDrawerOpen = false;
        }

        [RelayCommand]
        void ShowMenu()
        {
            // A second tap closes the drawer; IsDrawerEnabled stays on until DrawerClosed turns it
            // off.
            if (IsDrawerOpen) { IsDrawerOpen = false; return; }
            // The drawer is enabled before it opens, so it can respond at the moment it is asked
            // to open.
            IsDrawerEnabled = true;
            IsDrawerOpen = true;
        }

        /// <summary>
        /// Turns the drawer off again; ShowMenu re-enables it before each opening.
        /// </summary>
        [RelayCommand]
        void DrawerClosed() => IsDrawerEnabled = false;
        /// <summary>
        /// Lowercases the drawer label so matching ignores case, then maps it to a web address on
        /// tab 3 or to the stock or contact tab. Any unknown label falls back to the home address.
        /// The offline branch closes the drawer itself because it returns early.
        /// </summary>
        [RelayCommand]
        void Menu(string item)
        {
            if (!TestHasInternet())
            {
                BottomTabsSelectedIndex = 0;
                WeakReferenceMessenger.Default.Send(new NoInternetMessage(""));
                IsDrawerOpen = false;
                return;
            }
            switch (item.ToLower())
            {
                case "about us":
                    NORVITROViewModel.Url = "https://www.dealer-garage.example/home/";
                    BottomTabsSelectedIndex = 3;
                    break;
                case "home":
                    NORVITROViewModel.Url = "https://www.dealer-garage.example";
                    BottomTabsSelectedIndex = 3;
                    break;
                case "campers":
                    NORVITROViewModel.Url = "https://www.dealer-garage.example/camper-vans/";
                    BottomTabsSelectedIndex = 3;
                    break;
                case "service/repair":
                    NORVITROViewModel.Url = "https://www.dealer-garage.example/service-repair/";
                    BottomTabsSelectedIndex = 3;
                    break;
                case "vehicle storage":
                    NORVITROViewModel.Url = "https://www.dealer-garage.example/vehicle-storage/";
                    BottomTabsSelectedIndex = 3;
                    break;
                case "tv/film":
                    NORVITROViewModel.Url = "https://www.dealer-garage.example/location-servicesmovie-cars/";
                    BottomTabsSelectedIndex = 3;
                    break;
                // Contact and stock only switch tabs and leave the web view's Url unchanged.
                case "contact":
                    BottomTabsSelectedIndex = 2;
                    break;
                case "stock":
                    BottomTabsSelectedIndex = 1;
                    break;
                default:
                    NORVITROViewModel.Url = "https://www.dealer-garage.example";
                    BottomTabsSelectedIndex = 3;
                    break;
            }
            
            IsDrawerOpen=false;
        }

        [RelayCommand]
        async Task Chat()
        {
            // Choosing Cancel returns a value that matches no case below, so nothing happens.
            string action = await Application.Current.MainPage.DisplayActionSheet("Contact TalleVo... ", "Cancel", null, "Call", "Email", "Text", "Directions");

            // Handle the response
            switch (action)
            {
                // PhoneCall is the only action not awaited; the other three are awaited before the
                // command completes.
                case "Call":
                    _communicationService.PhoneCall("01632960000");
                    break;
                case "Email":
                    await _communicationService.StartEmail("sales@dealer-garage.example");
                    break;
                case "Text":
                    await _communicationService.StartText("07700 900000");
                    break;
                case "Directions":
                    await _communicationService.Directions("1 Sample Road Exampleton EX1 1AA");
                    break;
            }
        }
    }
}
