// The start: audits each message body given on the command line to an in-memory queue, in the generic host.
using System;
using System.Collections.Generic;
using System.Text;
using FenneTec.Runtime;
using FenneTec.Runtime.AtomicProcessing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Stubs;

var builder = Host.CreateApplicationBuilder();
var configurationRoot = new ConfigurationRoot(builder.Services);
var atomicConfiguration = new AtomicProcessingPipelineConfiguration(configurationRoot);
var queue = new InMemoryQueue();
atomicConfiguration.Audit(audit => audit.Forward(routing => queue));
configurationRoot.ApplyConventions();

using var host = builder.Build();
await host.StartAsync();

// The part of the atomic processing pipeline that calls auditing, once for each processed message.
var policy = atomicConfiguration.ServiceCollection.BuildServiceProvider().GetRequiredService<IAuditingPolicy>();
var bodies = args.Length > 0 ? args : new[] { "hello", "world" };
for (var i = 0; i < bodies.Length; i++)
{
    var context = new AuditingContext
    {
        Body = Encoding.UTF8.GetBytes(bodies[i]),
        Headers = new Dictionary<string, string> { ["Example.MessageId"] = $"message-{i + 1}" },
        AtomicContext = new AtomicContext(),
        DeliveryCount = i + 1,
    };
    await policy.DetermineAuditingAction(context).Audit(context);
}

foreach (var copy in queue.Received)
{
    Console.WriteLine($"Audit copy: {Encoding.UTF8.GetString(copy.Message.Body.Span)}");
    foreach (var header in copy.Headers)
    {
        Console.WriteLine($"  {header.Key} = {header.Value}");
    }
}

await host.StopAsync();
