using EvsaLix;
using EvsaLix.Buffers;
using EvsaLix.DataSource;
using Xunit;

namespace Libraries.Tests
{
    public class BuffersTests
    {
        // Metadata that was never set, or was removed by setting null, reads as null rather than
        // as false, 0 or the first enum member.
        [Fact]
        public void MissingMetadataReadsAsNull()
        {
            var metadata = new MetadataContainer();
            var bits = MetadataKey.ForInteger("BitsPerPixel");
            metadata.SetMetadata(bits, 0);
            metadata.SetMetadata(bits, null);

            Assert.Null(metadata.GetMetadata(MetadataKey.ForBoolean("Saturated")));
            Assert.Null(metadata.GetMetadata(bits));
            Assert.Null(metadata.GetMetadata(MetadataKey.ForEnum<DataEncoding>("DataEncoding")));
        }
    }
}
