using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The tests drive WinForms under Mono, which takes one UI thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// The USB tests go first, before other tests have started and stopped the program's own USB checker.
[assembly: TestCollectionOrderer("RenveLix.Tests.UsbTestsFirst", "RenveLix.Tests")]

namespace RenveLix.Tests
{
    public class UsbTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName.Contains(nameof(UsbTests)) ? 0 : 1);
    }
}
