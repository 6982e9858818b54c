/*
 * Carries the routing operations to send, with the cancellation token and the incoming message's
 * atomic state.
 */
using System.Collections.Generic;
using System.Threading;
using FenneTec.Runtime.AtomicProcessing;

namespace FenneTec.Runtime;

public class RoutingContext : IProcessingContext
{
    public IEnumerable<RoutingOperation> RoutingOperations { get; set; }

    public CancellationToken CancellationToken { get; set; }

    public AtomicContext AtomicContext { get; set; }
}
