/*
 * One configuration step, run against the root by ApplyConventions.
 */
namespace FenneTec.Runtime;

public interface IConvention
{
    void Apply(ConfigurationRoot configuration);
}
