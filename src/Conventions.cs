/*
 * Conventions kept in settings, applied in list order by ApplyConventions.
 */
using System.Collections.Generic;

namespace FenneTec.Runtime;

public class Conventions : List<IConvention>
{
}
