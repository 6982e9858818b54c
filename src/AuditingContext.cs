using System;
using System.Collections.Generic;
using System.Threading;

namespace FenneTec.Runtime.AtomicProcessing;

/// <summary>
/// The message that the atomic processing pipeline processed, as handed to the auditing action.
/// </summary>
public class AuditingContext : IProcessingContext
{
    public ReadOnlyMemory<byte> Body { get; set; }

    public IDictionary<string, string> Headers { get; set; }

    public CancellationToken CancellationToken { get; set; }

    public AtomicContext AtomicContext { get; set; }

    public int DeliveryCount { get; set; }
}
