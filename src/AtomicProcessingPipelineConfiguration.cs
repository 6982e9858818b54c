/*
 * Configures the atomic processing pipeline with settings that are a child of the root's, so
 * lookups fall back to the root's values, and its own service collection.
 */
using Microsoft.Extensions.DependencyInjection;
using FenneTec.Runtime.ConfigurationSettings;

namespace FenneTec.Runtime.AtomicProcessing;

public class AtomicProcessingPipelineConfiguration : SettingsRoot
{
    public AtomicProcessingPipelineConfiguration(ConfigurationRoot configurationRoot) : base(new Settings(configurationRoot.Settings))
    {
        ConfigurationRoot = configurationRoot;
    }

    public ConfigurationRoot ConfigurationRoot { get; }

    public IServiceCollection ServiceCollection { get; } = new ServiceCollection();
}
