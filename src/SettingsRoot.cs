/*
 * Base for configuration classes, exposing the settings given at construction.
 */
namespace FenneTec.Runtime.ConfigurationSettings;

public abstract class SettingsRoot
{
    protected SettingsRoot(ISettings settings)
    {
        Settings = settings;
    }

    public ISettings Settings { get; }
}
