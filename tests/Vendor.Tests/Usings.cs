global using Xunit;

// The tests share one database; each class puts its own rows, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
