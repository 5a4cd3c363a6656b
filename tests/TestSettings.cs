using Xunit;

// The client's business center, message processor and equipment list are process-wide singletons:
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
