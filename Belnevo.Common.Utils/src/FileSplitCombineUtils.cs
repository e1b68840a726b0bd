namespace Belnevo.Common.Utils
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class FileSplitCombineUtils{
        /// <summary>
        ///     Split a larger file into a series a smaller files
        /// </summary>
        /// <returns>An enumerator that when enumerated, subsequently reads and writes each new chunk file</returns>
        public static IEnumerable<string> SplitFile(string inputFile, long chunkSize, string path)
        {
            // about 20KB buffer size, since we can now expect to handle very large files
            // this is a common sweetspot for I/O buffer
            const int bufferSize = 20480;
            var buffer = new byte[bufferSize];

            var inputFileInfo = new FileInfo(inputFile);
            using (var input = File.OpenRead(inputFile))
            {
                int index = 0;
                // This loops until the whole input is consumed. An empty input file produces no
                // chunk files at all.
                while (input.Position < input.Length)
                {
                    // Chunk names use an eight-digit index, for example "data.bin.00000003" for
                    // the fourth chunk. The zero padding keeps an ordinal name sort in chunk
                    // order.
                    var outputFileName = Path.Combine(path, string.Format("{0}.{1:D8}", inputFileInfo.Name, index));
                    using (var output = File.Create(outputFileName))
                    {
                        var remaining = chunkSize;
                        // The clamp keeps the cast to int from overflowing when chunkSize exceeds
                        // int.MaxValue. Each read is also capped at the buffer size, and the last
                        // chunk may be shorter than chunkSize.
                        var bytesToRead = (int)Math.Min(int.MaxValue, remaining);
                        int read;
                        while ( remaining > 0 && ( read = input.Read(buffer, 0, Math.Min(bytesToRead , bufferSize))) > 0)
                        {
                            output.Write(buffer, 0, read);
                            remaining -= read;
                            bytesToRead = (int)Math.Min(int.MaxValue, remaining);
                        }
                    }

                    // Work is lazy: nothing is read or written until the caller enumerates. The
                    // input file stays open until enumeration ends or is disposed.
                    yield return outputFileName;
                    ++index;
                }
            }
        }

        /// <summary>
        ///     Combines multiple files into a single file output file.
        /// </summary>
        /// <param name="inputFiles">File paths in sequence.</param>
        public static void ConcatenateFiles(string outputFile, params string[] inputFiles){
            using (var output = File.Create(outputFile))
            {
                // Inputs are appended in array order. An empty array still creates an empty output
                // file.
                foreach (var inputFile in inputFiles)
                {
                    using (var input = File.OpenRead(inputFile))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }
    }
}
