/*
 * Sends one routing operation; obtained from a destination's CreateSender.
 */
using System.Threading;
using System.Threading.Tasks;

namespace FenneTec.Runtime;

public interface ISender
{
    Task Send(RoutingOperation operation, CancellationToken cancellationToken);
}
