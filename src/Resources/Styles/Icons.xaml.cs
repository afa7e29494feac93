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
   string locationPin = "\xF041";
   string contact = "\xF2BB";
   string envelopeOpenText = "\xF658";
   string phone = "\xF095";
   string cars = "\xF85B";
   string bars = "\xF0C9";
   string car = "\xF85B";
   string motorbike = "\xF21C";
   string van = "\xE2B7";
   string motorhome = "\xF8FF";
   string warehouse = "\xF494";
   string home = "\xE487";
   string movie = "\xF8A9";
   string service = "\xF7D9";
   string chat = "\xF27A";
   string version = "\xE13A";

   // Keys must stay unique, because adding an existing key to a ResourceDictionary throws.
   this.Add("Location-Pin", locationPin);
   this.Add("Contact", contact);
   this.Add("Envelope-Open-Text", envelopeOpenText);
   this.Add("Phone", phone);
   this.Add("Cars", cars);
   this.Add("Bars", bars);
   this.Add("Car", car);
   this.Add("Motorbike", motorbike);
   this.Add("Van", van);
   this.Add("Motorhome", motorhome);
   this.Add("Warehouse", warehouse);
   this.Add("Home", home);
   this.Add("Movie", movie);
   this.Add("Service", service);
   this.Add("Chat", chat);
   this.Add("Version", version);
  }
 }
}
