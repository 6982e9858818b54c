/*
 * Sends an audit through the dispatch pipeline and lets any failure reach the caller, including
 * the error for an uninitialized pipeline.
 */
using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing;

public class GuaranteedAuditing : IAuditingAction
{
    AuditDispatchingPipeline _dispatchPipeline;

    internal GuaranteedAuditing(AuditDispatchingPipeline dispatchPipeline)
    {
        _dispatchPipeline = dispatchPipeline;
    }

    public async Task Audit(AuditingContext context)
    {
        await _dispatchPipeline.Invoke(context);
    }
}
