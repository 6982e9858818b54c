/*
 * A section that writes the delivery count onto every audit operation's headers before passing
 * control on.
 */
using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing;

internal class EmbedDeliveryCountDetails : PipelineSection<AuditDispatchingContext>
{
    public override Task Invoke(AuditDispatchingContext context, System.Func<Task> next)
    {
        foreach (var op in context.AuditOperations)
        {
            // The indexer overwrites any existing value; for example, a count of 3 is stored as
            // "3".
            op.Headers["FenneTec.DeliveryCount"] = context.DeliveryCount.ToString();
        }

        return next();
    }
}
