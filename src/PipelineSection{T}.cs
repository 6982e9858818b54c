using System;
using System.Threading.Tasks;

namespace FenneTec.Runtime;

/// <summary>
/// A section that hands the next section the context that it was given.
/// </summary>
public abstract class PipelineSection<T> : IPipelineSection
{
    public abstract Task Invoke(T context, Func<Task> next);

    Task IPipelineSection.Invoke(object context, Func<object, Task> next)
    {
        return Invoke((T)context, () => next(context));
    }
}
