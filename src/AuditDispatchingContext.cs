/*
 * Carries one audit dispatch through the compiled sections: the operations to send, plus
 * cancellation, atomic context and delivery count.
 */
using System.Collections.Generic;
using System.Threading;

namespace FenneTec.Runtime.AtomicProcessing;

internal class AuditDispatchingContext : IProcessingContext
{
    public IEnumerable<AuditOperation> AuditOperations { get; set; }

    public CancellationToken CancellationToken { get; set; }

    public AtomicContext AtomicContext { get; set; }

    public int DeliveryCount { get; set; }
}
