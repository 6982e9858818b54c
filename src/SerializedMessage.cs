/*
 * A message body as bytes, ready to send.
 */
using System;

namespace FenneTec.Runtime;

public class SerializedMessage
{
    public ReadOnlyMemory<byte> Body { get; set; }
}
