/*
 * Hosted service that runs the named pipelines: on start it awaits each one's Initialize and then
 * Start, one pipeline after another in collection order; on stop it awaits each Stop in that same
 * order.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace FenneTec.Runtime;

/// <summary>
/// Started by the host: initializes, then starts, each pipeline; stops each when the host stops.
/// </summary>
public class Transport : IHostedService
{
    private readonly Pipelines _pipelines;
    private readonly ILogger<Transport> _logger;

    public Transport(Pipelines pipelines, ILogger<Transport> logger)
    {
        _pipelines = pipelines;
        _logger = logger;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        foreach (var pipeline in _pipelines)
        {
            await pipeline.Initialize();
            // If Initialize or Start throws, the later pipelines are neither initialized nor
            // started.
            await pipeline.Start(_logger, cancellationToken);
        }
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        foreach (var pipeline in _pipelines)
        {
            await pipeline.Stop(_logger);
        }
    }
}
