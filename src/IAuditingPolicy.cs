/*
 * Chooses, for each processed message, the auditing action to run.
 */
namespace FenneTec.Runtime.AtomicProcessing;

public interface IAuditingPolicy
{
    IAuditingAction DetermineAuditingAction(AuditingContext context);
}
