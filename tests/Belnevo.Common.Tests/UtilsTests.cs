/*
 * Tests for the file checksum, file split and concatenate, and XML round-trip helpers. Each test
 * writes only inside its own temp directory, which Dispose deletes recursively.
 */
namespace Belnevo.Common.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Belnevo.Common.Utils;
    using Xunit;

    /// <summary>
    /// Its public read-write properties are what the XML round trip must carry across.
    /// </summary>
    public class Sample : ISerializerSerializable
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class UtilsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a new directory name.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "utils-" + Guid.NewGuid().ToString("N"));

        public UtilsTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void FileChecksumsAreHexDigestsOfTheContent()
        {
            var file = Path.Combine(dir, "a.txt");
            // The expected values are fixed lowercase hex digests of the bytes written here.
            File.WriteAllText(file, "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FileCheckSumUtils.CalculateFileMd5(file));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", FileCheckSumUtils.CalculateFileSha1(file));
        }

        [Fact]
        public void SplitFileThenConcatenateGivesTheSameBytes()
        {
            var file = Path.Combine(dir, "data.bin");
            // The byte cast wraps modulo 256, for example i = 37 gives 259 and so byte 3, so the
            // content is not a single repeated value.
            var bytes = Enumerable.Range(0, 50000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, bytes);
            // 50000 bytes at 20000 per part gives parts of 20000, 20000 and 10000 bytes, each
            // named with an eight-digit zero-padded index and written into dir.
            var parts = FileSplitCombineUtils.SplitFile(file, 20000, dir).ToArray();
            Assert.Equal(new[] { "data.bin.00000000", "data.bin.00000001", "data.bin.00000002" }, parts.Select(Path.GetFileName));
            Assert.Equal(10000, new FileInfo(parts[2]).Length);
            var combined = Path.Combine(dir, "combined.bin");
            // The parts are passed in index order, and that order decides the combined bytes.
            FileSplitCombineUtils.ConcatenateFiles(combined, parts);
            Assert.Equal(bytes, File.ReadAllBytes(combined));
        }

        [Fact]
        public void XmlSerializeAndReadBack()
        {
            var xml = new Sample { Name = "n", Count = 3 }.SerializeToXml();
            var back = xml.DeserializeXml<Sample>();
            Assert.Equal("n", back.Name);
            Assert.Equal(3, back.Count);
        }
    }
}
