/*
 * A named pipeline; Transport initializes then starts each one, and stops it on shutdown.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace FenneTec.Runtime;

public interface IPipeline
{
    string Name { get; }

    Task Initialize();

    Task Start(ILogger logger, CancellationToken cancellation);

    Task Stop(ILogger logger);
}
