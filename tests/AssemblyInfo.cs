using Xunit;

// The driver stand-ins keep one state per board for the whole process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
