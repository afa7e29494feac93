/*
 * Code-behind for a MAUI content view that only loads its XAML layout.
 */
using Microsoft.Maui.Controls;

namespace Privotia.TalleVo.Views.Contact;

public partial class Contact : ContentView
{
    public Contact()
    {
        InitializeComponent();
    }
}
