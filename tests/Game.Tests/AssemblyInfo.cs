using Xunit;

// The engine loop, the singletons and PlayerPrefs are process-wide, as in a running game: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
