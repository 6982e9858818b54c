/*
 * Action chosen when no destination resolver is configured; it completes without sending.
 */
using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing;

public class NoAuditing : IAuditingAction
{
    public Task Audit(AuditingContext context)
    {
        // no auditing specified
        return Task.CompletedTask;
    }
}
