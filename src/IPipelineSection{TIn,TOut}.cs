using System;
using System.Threading.Tasks;

namespace FenneTec.Runtime;

/// <summary>
/// A section that hands the next section a context of another type.
/// </summary>
public interface IPipelineSection<TIn, TOut> : IPipelineSection
{
    Task Invoke(TIn context, Func<TOut, Task> next);

    Task IPipelineSection.Invoke(object context, Func<object, Task> next)
    {
        return Invoke((TIn)context, output => next(output));
    }
}
