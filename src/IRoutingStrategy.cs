using System.Collections.Generic;

namespace FenneTec.Runtime;

public interface IRoutingStrategy
{
    /// <summary>
    /// Returns null when this strategy has no route for the message.
    /// </summary>
    RoutingOperation DetermineRoute(SerializedMessage message, IDictionary<string, string> headers);
}
