using System;
using System.Collections.Generic;

namespace FenneTec.Runtime;

/// <summary>
/// The section types of a pipeline, in the order that they run.
/// </summary>
public class PipelineSections : List<PipelineSections.Section>
{
    public record Section(Type Type);
}
