/*
 * Messenger message whose single string value is the URL passed to its constructor.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Privotia.TalleVo.Messages;

public class NoInternetMessage : ValueChangedMessage<string>
{
    public NoInternetMessage(string url) : base(url)
    {
    }
}
