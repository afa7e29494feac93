/*
 * Hosts a web view that reacts to two messenger messages: a reload request reloads the page, and a
 * header message runs script hiding the element with id masthead. Both handlers move their work
 * onto the main thread, where the web view must be called.
 */
using Privotia.TalleVo.Messages;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;

namespace Privotia.TalleVo.Views.NORVITRO;

public partial class NORVITRO : ContentView
{
    public NORVITRO()
    {
        InitializeComponent();

        // NORVITRO View reload request
        WeakReferenceMessenger.Default.Register<ViewReloadRequestMessage>(this, (_, _) =>
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NorvitroWebView.Reload();
            });
        });

        // Hide header
        WeakReferenceMessenger.Default.Register<ViewRemoveNorvitroHtmlMessage>(this, (_, _) =>
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The if check makes the script do nothing on pages without a masthead
                    // element.
                    NorvitroWebView.EvaluateJavaScriptAsync("var ele = document.getElementById(\"masthead\"); if (ele) { ele.style.display='none';}");
                }
                catch
                {
                }
            });
        });
    }
}
