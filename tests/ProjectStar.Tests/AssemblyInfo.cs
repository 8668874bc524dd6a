// The Unity stand-in's player loop, Time and the shared Contexts are global: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
