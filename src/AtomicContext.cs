namespace FenneTec.Runtime.AtomicProcessing;

/// <summary>
/// The incoming message's atomic state, carried through auditing.
/// </summary>
public class AtomicContext
{
}
