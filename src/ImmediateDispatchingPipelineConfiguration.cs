/*
 * Configuration for the immediate dispatching pipeline, holding a service collection of its own,
 * separate from any parent's collection.
 */
using Microsoft.Extensions.DependencyInjection;
using FenneTec.Runtime.ConfigurationSettings;

namespace FenneTec.Runtime;

public class ImmediateDispatchingPipelineConfiguration
{
    public ImmediateDispatchingPipelineConfiguration(ISettings settings, ConfigurationRoot configurationRoot, IServiceCollection parentServiceCollection)
    {
    }

    public IServiceCollection ServiceCollection { get; } = new ServiceCollection();
}
