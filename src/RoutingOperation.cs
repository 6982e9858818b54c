/*
 * One send: a serialized message, its headers, and the destination to send it to.
 */
using System.Collections.Generic;

namespace FenneTec.Runtime;

public class RoutingOperation
{
    public SerializedMessage Message { get; set; }

    public IDictionary<string, string> Headers { get; set; }

    public IDestination Destination { get; set; }
}
