/*
 * Holds the settings for audit dispatching: which sections run, which service registrations they
 * resolve from, and whether and where audits are forwarded. The constructor fixes a default
 * section order. Forward records the resolver and registers a routing strategy.
 * BuildServiceProvider merges three service collections into the provider that the pipeline
 * initializes from.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using FenneTec.Runtime.ConfigurationSettings;

namespace FenneTec.Runtime.AtomicProcessing;

public class AuditDispatchingPipelineConfiguration : SettingsRoot
{
    private ISettings _settings;
    internal bool GuaranteeAuditingSucceeds;
    internal Func<RoutingConfiguration, IDestination> DestinationResolver;
    internal IServiceCollection _parentServiceCollection;

    internal IServiceCollection ServiceCollection { get; private set; }
    internal ConfigurationRoot ConfigurationRoot { get; private set; }
    internal PipelineSections PipelineSections { get; set; }

    internal AuditDispatchingPipelineConfiguration(ISettings settings, ConfigurationRoot configurationRoot, IServiceCollection parentServiceCollection) : base(settings)
    {
        _settings = settings;
        ConfigurationRoot = configurationRoot;
        _parentServiceCollection = parentServiceCollection;
        ServiceCollection = new ServiceCollection();
        // Sections run in this order, so the delivery count is written onto the headers before
        // routing and dispatch see them.
        PipelineSections = new PipelineSections
        {
            new(typeof(EmbedDeliveryCountDetails)),
            new(typeof(RouteAudits)),
            new(typeof(DispatchRoutingOperations)),
        };
    }

    internal IServiceProvider BuildServiceProvider()
    {
        // Root services go in first, then the parent's, then this configuration's own; with the
        // default provider a single-service lookup returns the last registration.
        var serviceCollection = new ServiceCollection();

        foreach (var service in ConfigurationRoot.ServiceCollection)
        {
            serviceCollection.Add(service);
        }

        if (_parentServiceCollection != null)
        {
            foreach (var service in _parentServiceCollection)
            {
                serviceCollection.Add(service);
            }
        }
        foreach (var service in ServiceCollection)
        {
            serviceCollection.Add(service);
        }

        return serviceCollection.BuildServiceProvider();
    }
    /// <summary>
    /// Only sets the flag. DefaultAuditingPolicy reads it, and only when a destination resolver is
    /// set, to pick guaranteed over best-effort auditing.
    /// </summary>
    public void RecoverOnAuditingFailure()
    {
        GuaranteeAuditingSucceeds = true;
    }

    public void Forward(Func<RoutingConfiguration, IDestination> destinationResolver)
    {
        // The resolver runs once here against an immediate dispatching configuration that is given
        // this ServiceCollection. Its registrations are copied back, and the destination it
        // returns is wrapped in a singleton AllRoutingStrategy.
        var configuration = new ImmediateDispatchingPipelineConfiguration(_settings, ConfigurationRoot, ServiceCollection);
        var strategy = destinationResolver(new RoutingConfiguration(configuration));

        foreach (var service in configuration.ServiceCollection)
        {
            ServiceCollection.Add(service);
        }

        ServiceCollection.AddSingleton<IRoutingStrategy>(new AllRoutingStrategy(strategy));
        // Setting the resolver is what makes DefaultAuditingPolicy stop returning NoAuditing.
        DestinationResolver = destinationResolver;
    }
}
