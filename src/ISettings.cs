/*
 * Settings keyed by type: TryGet only looks, GetOrCreate also creates.
 */
namespace FenneTec.Runtime.ConfigurationSettings;

public interface ISettings
{
    T GetOrCreate<T>() where T : new();

    bool TryGet<T>(out T value);
}
