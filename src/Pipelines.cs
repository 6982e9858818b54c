/*
 * Pipelines keyed by Name; adding a second pipeline with the same name throws.
 */
using System.Collections.ObjectModel;

namespace FenneTec.Runtime;

public class Pipelines : KeyedCollection<string, IPipeline>
{
    protected override string GetKeyForItem(IPipeline item)
    {
        return item.Name;
    }
}
