/*
 * Checks that GrowingList keeps items set at gapped indexes and that SmartStream keeps its data
 * once it leaves memory.
 */
using update.Lib.Collections;
using update.Lib.IO;
using Xunit;

namespace update.Lib.Tests
{
    public class CollectionsTests
    {
        [Fact]
        public void AddAfterItemsSetWithGapsKeepsThem()
        {
            var list = new GrowingList<string>(4);
            list[0] = "a";
            list[2] = "c";
            // Add goes after the highest index set so far: after 0 and 2 it lands at 3, later
            // after 5 at 6. Enumeration skips the empty slots.
            list.Add("d");
            list[5] = "f";
            list.Add("g");

            Assert.Equal(new[] { "a", "c", "d", "f", "g" }, list);
            Assert.Equal("c", list[2]);
            Assert.Equal("d", list[3]);
            Assert.Equal("g", list[6]);
        }

        [Fact]
        public void BufferOfAStreamMovedToItsFileHoldsTheWrittenData()
        {
            using (var stream = new SmartStream { MemoryThreshold = 4 })
            {
                // Six bytes exceed the threshold of four, so the stream moves to a file.
                stream.Write(new byte[] { 1, 2, 3, 4, 5, 6 }, 0, 6);

                Assert.False(stream.IsInMemory);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, stream.GetBuffer());
                Assert.Equal(6, stream.Position);
            }
        }
    }
}
