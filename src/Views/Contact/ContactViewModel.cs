/*
 * View model for a web view page that hides page chrome after each navigation and exposes a busy
 * flag. The Navigating command sets IsNavigating only for URLs on the configured site domain. The
 * Navigated command waits, then injects JavaScript chosen by which domain the Url contains. It
 * clears IsNavigating in every case, even when script injection throws.
 */
using Privotia.TalleVo.Messages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Diagnostics.CodeAnalysis;

namespace Privotia.TalleVo.Views.Contact;

public partial class ContactViewModel : ObservableObject
{
    private const string _http = "https://";

    [ObservableProperty]
    [NotNull]
    private string? _url = "https://www.northfieldcars.example/contact-us-2/";

    [ObservableProperty]
    private bool _isNavigating;

    [RelayCommand]
    private void Navigating()
    {
        // Url is lowercased before matching, so mixed-case hosts still match; URLs on other
        // domains leave the flag unchanged.
        if (Url.ToLower().Contains("northfieldcars.example"))
        {
            IsNavigating = true;
        }
    }

    [RelayCommand(AllowConcurrentExecutions = true)]
    private async Task Navigated(WebView webView)
    {
        try
        {
            // Concurrent executions are allowed, so overlapping navigations each wait their own
            // 500 ms before injecting scripts.
            await Task.Delay(500);
            if (Url.ToLower().Contains("northfieldcars.example"))
            {
                // Script tasks are discarded rather than awaited, so the catch only sees
                // synchronous exceptions; each script checks the element exists, making a missing
                // element a no-op.
                _ = webView.EvaluateJavaScriptAsync("var ele = document.getElementById(\"masthead\"); if (ele) { ele.style.display='none';}");
            }
            else if (Url.ToLower().Contains("autotrader.co.uk"))
            {
                _ = webView.EvaluateJavaScriptAsync("var ele = document.getElementsByClassName(\"group\");if (ele[0]) { ele[0].style.display='none';}");
                _ = webView.EvaluateJavaScriptAsync("var ele = document.getElementsByClassName(\"atc-signpost--primary\"); if (ele[0]) { ele[0].style.display='none';}");
                _ = webView.EvaluateJavaScriptAsync("var ele = document.getElementsByClassName(\"atds-header-wrapper\"); if (ele[0]) { ele[0].style.display='none';}");
            }
        }
        catch
        {
            return;
        }
        finally
        {
            IsNavigating = false;
        }
    }
}
