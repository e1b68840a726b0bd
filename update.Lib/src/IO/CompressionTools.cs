/*
 * Compresses or decompresses a single file with gzip, and uses a case-insensitive ".gz" extension
 * to decide which way to go and which stream to wrap. The result is written beside the input, and
 * the input is then deleted.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace update.Lib.IO
{
  public static class CompressionTools
  {
    public static bool IsCompressed(string file)
    {
      var extension = Path.GetExtension(file);
      // Only the last extension counts: "a.txt.gz" yields ".gz" and is compressed, "a.gz.txt"
      // yields ".txt" and is not, and a path with no extension gives an empty string and returns
      // false.
      return extension != null && string.Equals(extension, ".gz", StringComparison.OrdinalIgnoreCase);
    }

    public static void DecompressFile(string file)
    {
      if (!IsCompressed(file)) return;
      // Dropping only the last extension gives the output name, so "data.xml.GZ" decompresses to
      // "data.xml".
      TransformFile(file, Path.ChangeExtension(file, null), CompressionMode.Decompress);
    }

    public static void CompressFile(string file)
    {
      // A file already named ".gz" is left alone, so compressing twice never produces "x.gz.gz".
      if (IsCompressed(file)) return;
      TransformFile(file, file + ".gz", CompressionMode.Compress);
    }

    private static void TransformFile(string inputFile, string outputFile, CompressionMode mode)
    {
      // Only the side whose name ends in ".gz" gets a GZipStream: the output when compressing, the
      // input when decompressing. Both streams are disposed before the delete below, so the gzip
      // trailer is flushed first; an exception on the way skips the delete and keeps the input.
      using (var target = GetTransformStream(File.Create(outputFile), mode))
      using (var source = GetTransformStream(File.OpenRead(inputFile), mode))
        source.CopyTo(target, 4096);
      if (File.Exists(inputFile))
        File.Delete(inputFile);
    }


    private static Stream GetTransformStream(FileStream stream, CompressionMode mode)
    {
      return IsCompressed(stream.Name) ? new GZipStream(stream, mode) : stream;
    }
  }
}
