using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Privotia.TalleVo.Resources.Styles
{
 [XamlCompilation(XamlCompilationOptions.Compile)]
 public partial class Icons : ResourceDictionary
 {
  public Icons()
  {
   // Each \x escape here uses all four hex digits, giving a one-character string; \x takes one to
   // four digits.
   // Keys must stay unique, because adding an existing key to a ResourceDictionary throws.
   this.Add("Location-Pin", "\xF041");
   this.Add("Contact", "\xF2BB");
   this.Add("Envelope-Open-Text", "\xF658");
   this.Add("Phone", "\xF095");
   this.Add("Cars", "\xF85B");
   this.Add("Bars", "\xF0C9");
   this.Add("Car", "\xF85B");
   this.Add("Motorbike", "\xF21C");
   this.Add("Van", "\xE2B7");
   this.Add("Motorhome", "\xF8FF");
   this.Add("Warehouse", "\xF494");
   this.Add("Home", "\xE487");
   this.Add("Movie", "\xF8A9");
   this.Add("Service", "\xF7D9");
   this.Add("Chat", "\xF27A");
   this.Add("Version", "\xE13A");
  }
 }
}
