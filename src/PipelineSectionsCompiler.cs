using System;
using System.Threading.Tasks;

namespace FenneTec.Runtime;

internal class PipelineSectionsCompiler
{
    /// <summary>
    /// Chains the sections in order; after the last, nothing is called.
    /// </summary>
    public Func<object, Task> CompileSections(IPipelineSection[] sections)
    {
        Func<object, Task> next = context => Task.CompletedTask;

        for (var i = sections.Length - 1; i >= 0; i--)
        {
            var section = sections[i];
            var after = next;
            next = context => section.Invoke(context, after);
        }

        return next;
    }
}
