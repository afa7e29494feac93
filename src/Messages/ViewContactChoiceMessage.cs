/*
 * Messenger message that carries one string choice, read back through the inherited Value
 * property.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Privotia.TalleVo.Messages;

public class ViewContactChoiceMessage : ValueChangedMessage<string>
{
    public ViewContactChoiceMessage(string choice) : base(choice)
    {
    }
}
