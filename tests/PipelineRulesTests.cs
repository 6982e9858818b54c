/*
 * Tests three rules. RouteAudits takes the first non-null route in the order the strategies were
 * registered, and drops an operation that no strategy routes. A child Settings returns its
 * parent's value and creates a value only in itself when neither holds one. Compiled sections run
 * in order until one does not call next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenneTec.Runtime.AtomicProcessing;
using FenneTec.Runtime.ConfigurationSettings;
using Microsoft.Extensions.DependencyInjection;
using Stubs;
using Xunit;

namespace FenneTec.Runtime.Tests;

public class PipelineRulesTests
{
    /// <summary>
    /// A strategy that never routes: it returns null for every message.
    /// </summary>
    class NoRoute : IRoutingStrategy
    {
        public RoutingOperation DetermineRoute(SerializedMessage message, IDictionary<string, string> headers) => null;
    }

    /// <summary>
    /// Adds its name to the shared list, then calls the next section only when callNext is true.
    /// </summary>
    class Record : PipelineSection<List<string>>
    {
        readonly string _name;
        readonly bool _callNext;

        public Record(string name, bool callNext)
        {
            _name = name;
            _callNext = callNext;
        }

        public override Task Invoke(List<string> context, Func<Task> next)
        {
            context.Add(_name);
            return _callNext ? next() : Task.CompletedTask;
        }
    }

    static async Task<RoutingContext> Route(params IRoutingStrategy[] strategies)
    {
        var services = new ServiceCollection();
        foreach (var strategy in strategies)
        {
            services.AddSingleton(strategy);
        }
        var context = new AuditDispatchingContext
        {
            AuditOperations = new[] { new AuditOperation { Headers = new Dictionary<string, string>() } },
        };

        RoutingContext routed = null;
        // Runs RouteAudits on a single audit operation with empty headers and captures the routing
        // context that it hands to the next step.
        await new RouteAudits(services.BuildServiceProvider()).Invoke(context, next => Task.FromResult(routed = next));
        return routed;
    }

    [Fact]
    public async Task RouteAudits_takes_the_first_route_and_drops_an_unrouted_operation()
    {
        var first = new InMemoryQueue();
        // NoRoute gives null, so the first AllRoutingStrategy's queue is chosen and the later one
        // is never used.
        var routed = await Route(new NoRoute(), new AllRoutingStrategy(first), new AllRoutingStrategy(new InMemoryQueue()));
        Assert.Same(first, Assert.Single(routed.RoutingOperations).Destination);

        var unrouted = await Route(new NoRoute());
        Assert.Empty(unrouted.RoutingOperations);
    }

    [Fact]
    public void Settings_child_finds_the_parents_value_and_creates_only_when_none_holds_one()
    {
        var parent = new Settings();
        var child = new Settings(parent);
        var pipelines = parent.GetOrCreate<Pipelines>();

        Assert.Same(pipelines, child.GetOrCreate<Pipelines>());

        var conventions = child.GetOrCreate<Conventions>();
        Assert.Same(conventions, child.GetOrCreate<Conventions>());
        // The child created the Conventions in itself, so the parent still holds none.
        Assert.False(parent.TryGet(out Conventions _));
    }

    [Fact]
    public async Task Compiled_sections_run_in_order_until_one_does_not_call_next()
    {
        var calls = new List<string>();
        var sections = new IPipelineSection[] { new Record("a", true), new Record("b", false), new Record("c", true) };

        // Section a calls next and b does not, so c never runs and the list ends as a, b.
        await new PipelineSectionsCompiler().CompileSections(sections)(calls);

        Assert.Equal(new[] { "a", "b" }, calls);
    }
}
