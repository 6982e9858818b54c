/*
 * Tests auditing through the same wiring as the start, with the hosted transport resolved from the
 * root's services and started before auditing. They check that Forward sends a copy with the body,
 * the headers and the current delivery count, leaving the original headers unchanged; that nothing
 * is audited without Forward; that send failures are swallowed unless RecoverOnAuditingFailure is
 * set; and that auditing before the transport starts throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FenneTec.Runtime.AtomicProcessing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Stubs;
using Xunit;

namespace FenneTec.Runtime.Tests;

public class AuditingTests
{
    /// <summary>
    /// A destination whose sender always throws IOException, to show how auditing reacts to a
    /// failed send.
    /// </summary>
    class FailingDestination : IDestination, ISender
    {
        public ISender CreateSender() => this;

        public Task Send(RoutingOperation operation, CancellationToken cancellationToken) => throw new IOException("broker unreachable");
    }

    // Joins the parts as the start does: Audit, ApplyConventions, the hosted Transport and the policy.
    static (IAuditingPolicy Policy, IHostedService Transport) Configure(Action<AuditDispatchingPipelineConfiguration> audit)
    {
        var root = new ConfigurationRoot(new ServiceCollection());
        var atomic = new AtomicProcessingPipelineConfiguration(root);
        atomic.Audit(audit);
        root.ApplyConventions();
        // Resolved only after ApplyConventions has run, and returned unstarted so each test
        // chooses when to start it.
        var transport = root.ServiceCollection.BuildServiceProvider().GetRequiredService<IHostedService>();
        // The policy comes from the atomic pipeline's own service collection, not the root's.
        return (atomic.ServiceCollection.BuildServiceProvider().GetRequiredService<IAuditingPolicy>(), transport);
    }

    static async Task<IAuditingPolicy> Start(Action<AuditDispatchingPipelineConfiguration> audit)
    {
        var (policy, transport) = Configure(audit);
        await transport.StartAsync(CancellationToken.None);
        return policy;
    }

    // A redelivered message: it already carries the delivery count header of its earlier audit.
    static AuditingContext Message() => new AuditingContext
    {
        Body = new byte[] { 1, 2, 3 },
        Headers = new Dictionary<string, string> { ["Id"] = "m1", ["FenneTec.DeliveryCount"] = "1" },
        DeliveryCount = 2,
    };

    static Task Audit(IAuditingPolicy policy, AuditingContext context) => policy.DetermineAuditingAction(context).Audit(context);

    [Fact]
    public async Task Forward_sends_a_copy_with_headers_and_current_delivery_count()
    {
        var queue = new InMemoryQueue();
        var policy = await Start(audit => audit.Forward(routing => queue));
        var context = Message();

        await Audit(policy, context);

        var copy = Assert.Single(queue.Received);
        Assert.Equal(new byte[] { 1, 2, 3 }, copy.Message.Body.ToArray());
        Assert.Equal("m1", copy.Headers["Id"]);
        // The copy carries the current delivery count, 2, while the original context's headers
        // still hold 1.
        Assert.Equal("2", copy.Headers["FenneTec.DeliveryCount"]);
        Assert.Equal("1", context.Headers["FenneTec.DeliveryCount"]);
    }

    [Fact]
    public void Without_forward_nothing_is_audited()
    {
        // No Start here: choosing the action is checked without a started transport.
        var policy = Configure(audit => audit.RecoverOnAuditingFailure()).Policy;

        Assert.IsType<NoAuditing>(policy.DetermineAuditingAction(Message()));
    }

    [Fact]
    public async Task Failures_are_swallowed_by_default_and_propagate_after_RecoverOnAuditingFailure()
    {
        // By default the failing send must not surface, so this await completes without throwing.
        var bestEffort = await Start(audit => audit.Forward(routing => new FailingDestination()));
        await Audit(bestEffort, Message());

        var guaranteed = await Start(audit =>
        {
            audit.Forward(routing => new FailingDestination());
            audit.RecoverOnAuditingFailure();
        });
        // With RecoverOnAuditingFailure set, the IOException from the failing send reaches the
        // caller.
        await Assert.ThrowsAsync<IOException>(() => Audit(guaranteed, Message()));
    }

    [Fact]
    public async Task The_hosted_transport_initializes_the_audit_pipeline()
    {
        var queue = new InMemoryQueue();
        var (policy, transport) = Configure(audit =>
        {
            audit.Forward(routing => queue);
            audit.RecoverOnAuditingFailure();
        });

        // Before the transport starts, auditing throws InvalidOperationException even though
        // Forward is set.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Audit(policy, Message()));

        // After StartAsync the same policy delivers exactly one copy to the queue.
        await transport.StartAsync(CancellationToken.None);
        await Audit(policy, Message());

        Assert.Single(queue.Received);
    }
}
