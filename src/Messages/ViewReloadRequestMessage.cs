/*
 * Three messenger message types, each wrapping a URL string in the inherited Value. Because they
 * are distinct types, a recipient can register for each kind separately.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Privotia.TalleVo.Messages;

public class ViewReloadRequestMessage : ValueChangedMessage<string>
{
    public ViewReloadRequestMessage(string url) : base(url)
    {
    }
}

public class ViewRemoveNorvitroHtmlMessage : ValueChangedMessage<string>
{
    public ViewRemoveNorvitroHtmlMessage(string url) : base(url)
    {
    }
}

public class ViewRemoveAutoHtmlMessage : ValueChangedMessage<string>
{
    public ViewRemoveAutoHtmlMessage(string url) : base(url)
    {
    }
}
