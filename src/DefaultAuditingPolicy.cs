/*
 * Chooses how each message is audited from the audit configuration.
 */
namespace FenneTec.Runtime.AtomicProcessing;

public class DefaultAuditingPolicy : IAuditingPolicy
{
    AuditDispatchingPipelineConfiguration _configuration;
    AuditDispatchingPipeline _dispatchPipeline;

    internal DefaultAuditingPolicy(AuditDispatchingPipelineConfiguration configuration, AuditDispatchingPipeline dispatchPipeline)
    {
        _configuration = configuration;
        _dispatchPipeline = dispatchPipeline;
    }

    public IAuditingAction DetermineAuditingAction(AuditingContext context)
    {
        // With no resolver, that is before Forward is called, audits are skipped. With one,
        // RecoverOnAuditingFailure selects guaranteed auditing, which lets failures propagate,
        // over best-effort auditing, which swallows them. A new action is created on each call.
        if (_configuration.DestinationResolver != null)
        {
            if (_configuration.GuaranteeAuditingSucceeds)
            {
                return new GuaranteedAuditing(_dispatchPipeline);
            }
            else
            {
                return new BestEffortAuditing(_dispatchPipeline);
            }
        }

        return new NoAuditing();
    }
}
