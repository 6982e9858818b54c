namespace FenneTec.Runtime;

/// <summary>
/// Marks the contexts that pipelines and their sections carry.
/// </summary>
public interface IProcessingContext
{
}
