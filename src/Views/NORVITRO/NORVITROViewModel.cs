/*
 * Tracks navigation state for the web view. Url starts at Home, Navigating sets IsNavigating only
 * when Url contains the site's domain, and Navigated records the reached address and, for that
 * domain, sends the message that hides the page header.
 */
using Privotia.TalleVo.Messages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace Privotia.TalleVo.Views.NORVITRO;

public partial class NORVITROViewModel : ObservableObject
{
    private const string Http = "https://";
    public const string Home = $"{Http}www.racingparts.example";
    
    [ObservableProperty]
    private string _url = Home;
    [ObservableProperty] 
    private bool _isNavigating;

    /// <summary>
    /// Plain field rather than an observable property, so bindings get no change notice when it is
    /// set.
    /// </summary>
    public string NavigatedUrl = string.Empty;

    [RelayCommand]
    private void Navigating()
    {
        // Tests Url, not the navigation target, lowercased so a mixed-case host still matches.
        if (Url.ToLower().Contains("racingparts.example"))
        {
            IsNavigating = true;
        }
    }

    [RelayCommand]
    private void Navigated(WebNavigatedEventArgs eventArgs)
    {
        try
        {
            NavigatedUrl = eventArgs.Url;
            if (NavigatedUrl.ToLower().Contains("racingparts.example"))
            {
                WeakReferenceMessenger.Default.Send(new ViewRemoveNorvitroHtmlMessage(NavigatedUrl));
            }
        }
        catch
        {
        }
        finally
        {
            // Runs in finally, so a null event URL, whose ToLower throws, still clears
            // IsNavigating.
            IsNavigating = false;
        }
    }
}
