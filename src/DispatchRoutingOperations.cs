/*
 * Sends each routing operation through its destination's sender from the shared SenderCache,
 * awaiting each in order before calling the next section.
 */
using System;
using System.Threading.Tasks;

namespace FenneTec.Runtime;

/// <summary>
/// Sends each routing operation through its destination's sender, then calls next.
/// </summary>
internal class DispatchRoutingOperations : PipelineSection<RoutingContext>
{
    private readonly SenderCache _senderCache;

    public DispatchRoutingOperations(SenderCache senderCache)
    {
        _senderCache = senderCache;
    }

    public override async Task Invoke(RoutingContext context, Func<Task> next)
    {
        foreach (var operation in context.RoutingOperations)
        {
            await _senderCache.GetSender(operation.Destination).Send(operation, context.CancellationToken);
        }

        // Reached only after every send succeeds; a throwing send skips the remaining operations
        // and next.
        await next();
    }
}
