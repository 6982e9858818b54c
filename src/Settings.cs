using System;
using System.Collections.Generic;

namespace FenneTec.Runtime.ConfigurationSettings;

/// <summary>
/// Values by type; a child finds what it or any parent holds before it creates a value in itself.
/// </summary>
public class Settings : ISettings
{
    private readonly Dictionary<Type, object> _values = new Dictionary<Type, object>();
    private readonly ISettings _parent;

    public Settings()
    {
    }

    public Settings(ISettings parent)
    {
        _parent = parent;
    }

    public T GetOrCreate<T>() where T : new()
    {
        if (!TryGet(out T value))
        {
            value = new T();
            _values[typeof(T)] = value;
        }

        return value;
    }

    public bool TryGet<T>(out T value)
    {
        if (_values.TryGetValue(typeof(T), out var found))
        {
            value = (T)found;
            return true;
        }

        value = default;
        return _parent != null && _parent.TryGet(out value);
    }
}
