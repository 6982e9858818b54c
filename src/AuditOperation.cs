/*
 * One message to audit: its body bytes and headers that sections may add to.
 */
using System;
using System.Collections.Generic;

namespace FenneTec.Runtime.AtomicProcessing;

public class AuditOperation
{
    public ReadOnlyMemory<byte> Message { get; internal set; }

    public IDictionary<string, string> Headers { get; internal set; }
}
