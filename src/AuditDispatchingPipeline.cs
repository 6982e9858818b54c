/*
 * Turns an incoming auditing context into a run through a compiled chain of pipeline sections.
 * Initialize builds a service provider, resolves each configured section from it in order,
 * compiles them, and stores a wrapper as Entrypoint. Invoke then hands each AuditingContext to
 * that wrapper. Start and Stop do no work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace FenneTec.Runtime.AtomicProcessing;

internal class AuditDispatchingPipeline : IPipeline
{
    public AuditDispatchingPipeline(string name, AuditDispatchingPipelineConfiguration configuration)
    {
        Name = name;
        Configuration = configuration;
    }

    public string Name { get; }
    public AuditDispatchingPipelineConfiguration Configuration { get; }

    internal Func<AuditingContext, Task> Entrypoint { get; set; }

    public Task Initialize()
    {
        var container = Configuration.BuildServiceProvider();

        // An Entrypoint that is already set is kept, but the service provider above is still built
        // on every call.
        if (Entrypoint == null)
        {
            var sections = new List<IPipelineSection>();

            foreach (var section in Configuration.PipelineSections)
            {
                sections.Add((IPipelineSection)container.GetRequiredService(section.Type));
            }

            var compiler = new PipelineSectionsCompiler();
            Func<AuditDispatchingContext, Task> dispatch = compiler.CompileSections(sections.ToArray());

            // Each call wraps the body in a single audit operation with its own copy of the
            // headers, so sections that add headers leave the incoming dictionary untouched.
            Entrypoint = ctx =>
            {
                var context =
                    new AuditDispatchingContext
                    {
                        AuditOperations = new[] { new AuditOperation { Message = ctx.Body, Headers = new Dictionary<string, string>(ctx.Headers) } },
                        CancellationToken = ctx.CancellationToken,
                        AtomicContext = ctx.AtomicContext,
                        DeliveryCount = ctx.DeliveryCount,
                    };

                return dispatch(context);
            };
        }

        return Task.CompletedTask;
    }

    public Task Invoke(IProcessingContext context)
    {
        if (Entrypoint != null)
        {
            if (context is AuditingContext incoming)
            {
                return Entrypoint(incoming);
            }
        }
        // Reached both when Entrypoint is unset and when the context is not an AuditingContext.
        throw new InvalidOperationException("Audit dispatching pipeline invoked before initialization");
    }

    public Task Start(ILogger logger, CancellationToken cancellation)
    {
        return Task.CompletedTask;
    }

    public Task Stop(ILogger logger)
    {
        return Task.CompletedTask;
    }
}
