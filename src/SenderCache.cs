using System.Collections.Concurrent;

namespace FenneTec.Runtime;

/// <summary>
/// One sender per destination, made on first use and reused.
/// </summary>
internal class SenderCache
{
    private readonly ConcurrentDictionary<IDestination, ISender> _senders = new ConcurrentDictionary<IDestination, ISender>();

    public ISender GetSender(IDestination destination)
    {
        return _senders.GetOrAdd(destination, d => d.CreateSender());
    }
}
