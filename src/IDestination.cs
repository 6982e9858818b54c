namespace FenneTec.Runtime;

/// <summary>
/// Where messages are sent, such as a broker's queue; given by the caller's transport.
/// </summary>
public interface IDestination
{
    ISender CreateSender();
}
