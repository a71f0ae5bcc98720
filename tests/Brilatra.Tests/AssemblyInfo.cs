using Xunit;

// AppSession, the culture and the working folder are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
