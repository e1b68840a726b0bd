/*
 * Extends indexed progress with overall and per-file byte counts and a transfer rate.
 */
namespace update.Launcher.Contracts
{
    public class ProgressDownload : ProgressIndexed
    {
        public long BytesDone { get; set; }

        public long BytesTotal { get; set; }

        public long FileBytesDone { get; set; }

        public long FileBytesTotal { get; set; }

        public long BytesPerSecond { get; set; }
    }
}
