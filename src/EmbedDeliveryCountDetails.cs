using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing;

internal class EmbedDeliveryCountDetails : PipelineSection<AuditDispatchingContext>
{
    public override Task Invoke(AuditDispatchingContext context, System.Func<Task> next)
    {
        // Dictionary.Add throws if the header already exists, which happens when the incoming
        // message already carries it.
        foreach (var op in context.AuditOperations)
        {
            // Example: a third delivery gives the header value "3".
            op.Headers.Add("FenneTec.DeliveryCount", context.DeliveryCount.ToString());
        }

        return next();
    }
}
