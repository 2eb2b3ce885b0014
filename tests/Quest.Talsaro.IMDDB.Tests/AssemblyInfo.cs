// The store keeps process-wide state (the column cache lock, the catalog's start of year), so the
// tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
