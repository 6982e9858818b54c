/*
 * The auditing step chosen for one processed message; Audit performs it.
 */
using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing;

public interface IAuditingAction
{
    Task Audit(AuditingContext context);
}
