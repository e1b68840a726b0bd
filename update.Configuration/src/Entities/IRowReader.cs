/*
 * Reads typed values in sequence; no call takes a column, so the reader's own position decides
 * what comes next.
 */
using System;

namespace update.Configuration.Entities {
internal interface IRowReader {
	int ReadInt32();

	string ReadString();

	DateTime ReadDateTime();
}
}
