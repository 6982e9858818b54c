/*
 * Extension method that adds auditing to an atomic processing configuration. It creates an audit
 * dispatching configuration and pipeline, adds the pipeline to the shared pipelines list and
 * registers the conventions. It then lets the callback configure forwarding and registers the
 * policy that picks each auditing action.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using FenneTec.Runtime.ConfigurationSettings;

namespace FenneTec.Runtime.AtomicProcessing;

public static class Auditing
{
    public static AtomicProcessingPipelineConfiguration Audit(this AtomicProcessingPipelineConfiguration configuration,
        Action<AuditDispatchingPipelineConfiguration> callback)
    {
        var dispatchingConfiguration = new AuditDispatchingPipelineConfiguration(new Settings(configuration.Settings), configuration.ConfigurationRoot, configuration.ServiceCollection);
        // A random GUID name keeps the pipelines from separate Audit calls distinct.
        var auditDispatchingPipeline = new AuditDispatchingPipeline(Guid.NewGuid().ToString(), dispatchingConfiguration);
        configuration.Settings.GetOrCreate<Pipelines>().Add(auditDispatchingPipeline);
        dispatchingConfiguration.ServiceCollection.AddSingleton(auditDispatchingPipeline);
        configuration.ConfigurationRoot.Settings.GetOrCreate<Conventions>().Add(new AuditDispatchingPipelineConventions(dispatchingConfiguration));

        if (callback != null)
        {
            callback(dispatchingConfiguration);
        }

        // The policy keeps the configuration itself and reads its resolver and flag on each
        // decision, not at registration.
        configuration.ServiceCollection.AddSingleton<IAuditingPolicy>(new DefaultAuditingPolicy(dispatchingConfiguration, auditDispatchingPipeline));

        return configuration;
    }
}
