using Microsoft.Extensions.DependencyInjection;
using FenneTec.Runtime.ConfigurationSettings;

namespace FenneTec.Runtime;

public class ConfigurationRoot : SettingsRoot
{
    public ConfigurationRoot(IServiceCollection serviceCollection) : base(new Settings())
    {
        ServiceCollection = serviceCollection;
    }

    public IServiceCollection ServiceCollection { get; }

    /// <summary>
    /// Runs the conventions registered in the settings, such as the one that registers the transport.
    /// </summary>
    public void ApplyConventions()
    {
        foreach (var convention in Settings.GetOrCreate<Conventions>())
        {
            convention.Apply(this);
        }
    }
}
