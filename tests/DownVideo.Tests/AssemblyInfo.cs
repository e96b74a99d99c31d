using Xunit;

// Tests share WebRequest.DefaultWebProxy and the program's singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
