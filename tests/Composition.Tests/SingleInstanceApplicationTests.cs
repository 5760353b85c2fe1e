/*
 * Checks that two SingleInstanceApplication objects with one key cannot both hold the lock.
 */
using System.Diagnostics;
using Xunit;

namespace Composition.Tests
{
    public class SingleInstanceApplicationTests
    {
        [Fact]
        public void ASecondInstanceIsRefusedWhileTheFirstHoldsTheKey()
        {
            using (var first = new SingleInstanceApplication("Composition.Tests.Instance", false))
            using (var second = new SingleInstanceApplication("Composition.Tests.Instance", false))
            {
                Assert.True(first.Lock());
                Assert.False(second.Lock());

                // Disposing the holder releases the key, so the second instance can take it.
                first.Dispose();

                Assert.True(second.Lock());
            }
        }
    }
}
