/*
 * Opens the device's phone dialer, email composer, SMS composer or map app, each defaulting to a
 * built-in contact constant. Each method first checks the platform capability or catches the
 * launch failure. Unsupported dialing or email silently does nothing, while unsupported SMS or a
 * failed map launch shows an alert on the current main page.
 */
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices.Sensors;

namespace Privotia.TalleVo.Services;

public class CommunicationService
{
    public const string TelephoneNumber = "01632960000";
    public const string EmailAddress = "sales@northfieldcars.example";
    public const string Address = "1 Sample Road Exampletown EX1 1AA";
    private const string Mobile = "07700 900000";

    public CommunicationService()
    {
    }

    public void PhoneCall(string number = TelephoneNumber)
    {
        // When the device has no dialer the call returns without any feedback to the caller.
        if (PhoneDialer.Default.IsSupported)
        {
            PhoneDialer.Default.Open(number);
        }
    }

    public async Task StartEmail(string emailAddress = EmailAddress)
    {
        if (Email.Default.IsComposeSupported)
        {
            string[] recipients = [emailAddress];
            // Subject and body start empty, so the user writes the message in the composer; only
            // the recipient is filled in.
            var message = new EmailMessage
            {
                Subject = String.Empty,
                Body = String.Empty,
                BodyFormat = EmailBodyFormat.Html,
                To = new List<string>(recipients)
            };

            await Email.Default.ComposeAsync(message);
        }
    }

    public async Task StartText(string mobile = Mobile)
    {
        if (Sms.Default.IsComposeSupported)
        {
            string[] recipients = [mobile];
            // The SMS body is empty and the single recipient comes from the parameter.
            var message = new SmsMessage(String.Empty, recipients);
            await Sms.Default.ComposeAsync(message);
        }
        else
        {
            await Application.Current!.MainPage!.DisplayAlert(
                "Text",
                "Text Message Creation Not Allowed",
                "Cancel");
        }
    }

    public async Task Directions(string address = Address)
    {
        var location = new Location(51.72262874828681, -0.36222540253208463);
        var options = new MapLaunchOptions
        {
            Name = "Northfield Cars",
            NavigationMode = NavigationMode.Driving
        };

        try
        {
            // Any exception from OpenAsync, such as no map app being available, is caught and
            // reported as an alert instead of propagating.
            await Map.Default.OpenAsync(location, options);
        }
        catch
        {
            await Application.Current!.MainPage!.DisplayAlert(
                "Directions",
                "No Mapping Application Found",
                "Cancel");
        }
    }
}
