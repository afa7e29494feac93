/*
 * Builds the page, then shows a connectivity alert each time a NoInternetMessage is broadcast.
 */
using Privotia.TalleVo.Messages;
using CommunityToolkit.Mvvm.Messaging;

namespace Privotia.TalleVo.Views.Location;

public partial class Location
{
    public Location()
    {
        InitializeComponent();
            
        WeakReferenceMessenger.Default.Register<NoInternetMessage>(this, (r, m) =>
        {
            // The message can be sent from any thread, so the alert is dispatched to the main
            // thread, where UI calls must run.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert("Connectivity", "No internet connection", "OK");
            });
        });
    }
}
