/*
 * Turns the audit operations of an AuditDispatchingContext into a RoutingContext and passes it to
 * the next pipeline step. Strategies are tried in the order the service provider returns them. An
 * operation that no strategy matches produces no routing operation. Cancellation token and atomic
 * context are carried over unchanged.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenneTec.Runtime.AtomicProcessing
{
    // Maps each audit operation to a routing operation, using the first registered
    // routing strategy that determines a route for it.
    internal class RouteAudits : IPipelineSection<AuditDispatchingContext, RoutingContext>
    {
        private readonly IServiceProvider _serviceProvider;

        public RouteAudits(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public Task Invoke(AuditDispatchingContext context, Func<RoutingContext, Task> next)
        {
            // Resolved on every invocation, and the sequence is enumerated again for each audit
            // operation.
            var strategies = _serviceProvider.GetServices<IRoutingStrategy>();

            var routingOperations = new List<RoutingOperation>();

            foreach (var auditOperation in context.AuditOperations)
            {
                foreach (var strategy in strategies)
                {
                    // Strategies take a SerializedMessage, so the audit body is wrapped in a new
                    // one for each attempt.
                    var syntheticMessage = new SerializedMessage { Body = auditOperation.Message };

                    var matched = strategy.DetermineRoute(syntheticMessage, auditOperation.Headers);

                    if (matched != null)
                    {
                        routingOperations.Add(matched);
                        // Ensures each audit operation yields at most one routing operation.
                        break;
                    }
                }
            }

            var routingContext = new RoutingContext
            {
                RoutingOperations = routingOperations,
                CancellationToken = context.CancellationToken,
                AtomicContext     = context.AtomicContext
            };

            return next(routingContext);
        }
    }
}
