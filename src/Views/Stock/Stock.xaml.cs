/*
 * Hides parts of the page shown in StockWebView whenever a ViewRemoveAutoHtmlMessage arrives
 * through the default weak-reference messenger. The handler moves to the main thread, then runs a
 * series of JavaScript snippets with short pauses between them, each hiding only the first element
 * that carries one class name.
 */
using Privotia.TalleVo.Messages;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace Privotia.TalleVo.Views.Stock;

public partial class Stock : ContentView
{
    public Stock()
    {
        InitializeComponent();

        // register for ViewRemoveAutoHtmlMessage messages
        WeakReferenceMessenger.Default.Register<ViewRemoveAutoHtmlMessage>(this, (r, m) =>
        {
            // The WebView is touched from the UI thread here because the message may be sent from
            // any thread.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // The empty catch swallows exceptions from the delays or from starting a script,
                // so a failure never reaches the message sender.
                try
                {
                    // Each script's task is discarded without being awaited, so a script that
                    // fails inside the page is not caught by the catch below.
                    await Task.Delay(50);
                    // If no element has the class, the if guard skips it, so a missing element
                    // causes no script error.
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"group\"); if (ele0[0]) { ele0[0].style.display='none';}");
                    await Task.Delay(50);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"atc-signpost--primary\"); if (ele0[0]) { ele0[0].style.display='none';}");
                    await Task.Delay(50);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"atds-header-wrapper\"); if (ele0[0]) { ele0[0].style.display='none';}");
                    await Task.Delay(50);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"at__sc-6sdn0z-16\"); if (ele0[0]) { ele0[0].style.display='none';}");
                    await Task.Delay(50);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"kxjjcf\"); if (ele0[0]) { ele0[0].style.display='none';}");
                    await Task.Delay(50);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"bgcrmH\"); if (ele0[0]) { ele0[0].style.display='none';}");

                    // The pause grows from 50 ms to 100 ms for the last two scripts.
                    await Task.Delay(100);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"branch-animation\"); if (ele0[0]) { ele0[0].style.display='none';}");

                    await Task.Delay(100);
                    _ = StockWebView.EvaluateJavaScriptAsync("var ele0 = document.getElementsByClassName(\"branch-banner\"); if (ele0[0]) { ele0[0].style.display='none';}");
                }
                catch { }
            });
        });
    }
}
