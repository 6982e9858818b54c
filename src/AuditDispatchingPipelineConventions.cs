/*
 * Registers in the root service collection what audit dispatching needs at run time. It is applied
 * as a convention against the root configuration.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace FenneTec.Runtime.AtomicProcessing;

internal class AuditDispatchingPipelineConventions : IConvention
{
    AuditDispatchingPipelineConfiguration dispatchingConfiguration;

    public AuditDispatchingPipelineConventions(AuditDispatchingPipelineConfiguration dispatchingConfiguration)
    {
        this.dispatchingConfiguration = dispatchingConfiguration;
    }

    public void Apply(ConfigurationRoot configuration)
    {
        var serviceCollection = configuration.ServiceCollection;
        // A hosted Transport is built over the shared Pipelines setting.
        serviceCollection.AddSingleton<IHostedService>(sp => new Transport(dispatchingConfiguration.Settings.GetOrCreate<Pipelines>(), sp.GetService<ILogger<Transport>>()));
        serviceCollection.AddSingleton<SenderCache>();

        // Section types go into the root collection, which BuildServiceProvider copies, so
        // GetRequiredService can find them in Initialize.
        foreach (var section in dispatchingConfiguration.PipelineSections)
        {
            serviceCollection.AddTransient(section.Type);
        }
    }
}
