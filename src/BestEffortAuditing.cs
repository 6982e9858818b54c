/*
 * Sends an audit through the dispatch pipeline and swallows any exception, so an audit failure
 * does not fail the caller.
 */
using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing;

public class BestEffortAuditing : IAuditingAction
{
    AuditDispatchingPipeline _dispatchPipeline;

    internal BestEffortAuditing(AuditDispatchingPipeline dispatchPipeline)
    {
        _dispatchPipeline = dispatchPipeline;
    }

    public async Task Audit(AuditingContext context)
    {
        try
        {
            // Awaiting inside the try catches both a synchronous throw from Invoke and a faulted
            // task.
            await _dispatchPipeline.Invoke(context);
        }
        catch // best effort
        {

        }
    }
}
