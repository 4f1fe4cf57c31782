using Xunit;

// The engine stand-in's frame, Time and GameContext are process-wide, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
