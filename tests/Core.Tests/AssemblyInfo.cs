using Xunit;

// The client keeps its controller, settings and server proxy in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
