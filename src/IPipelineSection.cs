using System;
using System.Threading.Tasks;

namespace FenneTec.Runtime;

/// <summary>
/// Untyped form, so that sections chain without knowing each other.
/// </summary>
public interface IPipelineSection
{
    Task Invoke(object context, Func<object, Task> next);
}
