using System.IO;
using System.IO.Compression;

namespace update.Lib.Compression.GZip
{
	/// <summary>
	/// Reads the decompressed data of a GZip stream.
	/// </summary>
	public class GZipInputStream : GZipStream
	{
		public GZipInputStream(Stream baseStream)
			: base(baseStream, CompressionMode.Decompress)
		{
		}
	}

	/// <summary>
	/// Writes data GZip-compressed to the base stream; disposing it closes the base stream.
	/// </summary>
	public class GZipOutputStream : Stream
	{
		private readonly Stream _baseStream;
		private GZipStream _stream;

		public GZipOutputStream(Stream baseStream)
		{
			_baseStream = baseStream;
		}

		/// <summary>
		/// Sets the compression level on a 0 (none) to 9 (best) scale; call it before writing.
		/// </summary>
		public void SetLevel(int level)
		{
			_stream = new GZipStream(_baseStream, level == 0 ? CompressionLevel.NoCompression : level < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal);
		}

		private GZipStream Stream => _stream ?? (_stream = new GZipStream(_baseStream, CompressionLevel.Optimal));

		public override bool CanRead => false;
		public override bool CanSeek => false;
		public override bool CanWrite => true;
		public override long Length => throw new System.NotSupportedException();
		public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
		public override void Flush() => Stream.Flush();
		public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
		public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
		public override void SetLength(long value) => throw new System.NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => Stream.Write(buffer, offset, count);

		protected override void Dispose(bool disposing)
		{
			if (disposing) Stream.Dispose();
			base.Dispose(disposing);
		}
	}
}
