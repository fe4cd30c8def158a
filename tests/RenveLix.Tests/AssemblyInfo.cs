using Xunit;

// The tests drive WinForms under Mono, which takes one UI thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
