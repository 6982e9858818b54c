/*
 * Routes every message to the single destination given at construction: each call returns a new
 * operation with the message, its headers and that destination, never null.
 */
using System.Collections.Generic;

namespace FenneTec.Runtime;

/// <summary>
/// Routes every message to one destination.
/// </summary>
public class AllRoutingStrategy : IRoutingStrategy
{
    private readonly IDestination _destination;

    public AllRoutingStrategy(IDestination destination)
    {
        _destination = destination;
    }

    public RoutingOperation DetermineRoute(SerializedMessage message, IDictionary<string, string> headers)
    {
        return new RoutingOperation { Message = message, Headers = headers, Destination = _destination };
    }
}
