// Stand-in for a message broker's queue, which these machines lack: an IDestination whose sender
// keeps what it was sent, in order, in memory, for the example and the tests to read.
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using FenneTec.Runtime;

namespace Stubs;

public class InMemoryQueue : IDestination, ISender
{
    public ConcurrentQueue<RoutingOperation> Received { get; } = new ConcurrentQueue<RoutingOperation>();

    public ISender CreateSender()
    {
        return this;
    }

    public Task Send(RoutingOperation operation, CancellationToken cancellationToken)
    {
        Received.Enqueue(operation);
        return Task.CompletedTask;
    }
}
