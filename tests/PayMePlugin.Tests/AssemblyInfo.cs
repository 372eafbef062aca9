using Xunit;

// The DI kernels, the plugin context and the file cache are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
