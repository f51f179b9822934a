using Xunit;

// The tests share the current HttpContext, the trace listeners and the configuration.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
