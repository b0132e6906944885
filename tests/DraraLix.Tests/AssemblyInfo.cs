using Xunit;

// WinForms under Mono runs one message loop: the forms of the tests must not meet on other threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
