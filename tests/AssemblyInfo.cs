using Xunit;

// The tests share one database and the controller's static cache: run them one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
