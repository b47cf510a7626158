using Xunit;

// The designer runs on one thread (Visual Studio's), and its generated shapes cache their
// compartment mappings in statics without locks: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
