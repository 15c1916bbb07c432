// Tests share static state (Settings, Log, JSONConverter.Init).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
