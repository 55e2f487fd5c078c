// The engine keeps its maps of items in static members shared by every reader, so tests that scan
// must not run at the same time: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
