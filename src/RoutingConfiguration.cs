/*
 * Routing setup that exposes the immediate dispatching pipeline configuration it was built with.
 */
namespace FenneTec.Runtime;

public class RoutingConfiguration
{
    public RoutingConfiguration(ImmediateDispatchingPipelineConfiguration configuration)
    {
        Configuration = configuration;
    }

    public ImmediateDispatchingPipelineConfiguration Configuration { get; }
}
