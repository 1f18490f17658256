using Xunit;

// The engine stand-in holds one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
