namespace update.Web.Offline
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Xml;

	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Cryptography;
	using update.Lib.Extensions;
	using update.Lib.Xml;

	using BrowsedFile = update.Web.Contracts.Offline.BrowsedFile;
	using OfflineFileTypes = update.Web.Contracts.Offline.OfflineFileTypes;

	/// <summary>Contains extension methods for interpreting and constructing Web-based protocol messages.</summary>
	public static class DataContractsExtensions
	{
		/// <summary>The request parameters key to select the offline action mode.</summary>
		private const string ModeKey = "Mode";

		/// <summary>The key representing the target of the offline mode request.</summary>
		private const string ClientStationNumberKey = "ClientStationNumber";

		/// <summary>Loads the data represented by the <paramref name="node"/> into the specified <paramref name="result"/>.</summary>
		/// <param name="result">The authentication result instance to load the data into.</param>
		/// <param name="node">The XML element to read.</param>
		/// <returns>The <paramref name="result"/> has been returned.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="result"/> is a <c>null</c> reference.</exception>
		public static Contracts.Offline.TryAuthenticateResult FromXml(this Contracts.Offline.TryAuthenticateResult result, [NotNull] XmlNode node)
		{
			// Both flags default to false when their elements are absent, so a bare response reads
			// as not authenticated.
			result.IsSingleSignIn = node.GetElementBoolean("IsSingleSignIn", false);
			result.IsAuthenticated = node.GetElementBoolean("IsAuthenticated", false);

			var element = node.GetElementText("StationNumber");
			// A missing or blank StationNumber leaves ClientStationNumber unchanged. Non-numeric
			// text makes XmlConvert throw FormatException.
			if (!String.IsNullOrWhiteSpace(element))
			{
				result.ClientStationNumber = XmlConvert.ToInt32(element);
			}

			result.ErrorUid = node.GetElementText("ErrorUid");
			result.ErrorMessage = node.GetElementText("ErrorMessage");

			return result;
		}

		/// <summary>Loads file data represented by the XML <paramref name="reader"/> to the specified <paramref name="file"/>.</summary>
		/// <param name="file">The file wrapper instance to load the file data to.</param>
		/// <param name="reader">The XML reader instance to read.</param>
		/// <returns>The <paramref name="file"/> is returned.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="file"/> or the <paramref name="reader"/> is a <c>null</c> reference.</exception>
		/// <exception cref="ArgumentException">A given parameter is missing.</exception>
		public static BrowsedFile ReadXml(this BrowsedFile file, XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// LastWriteTime is optional. If it is missing or empty, the file gets
			// DateTime.MinValue rather than an error. FileName and MD5 are required and throw
			// ArgumentException when missing.
			var lastWriteTime = reader.GetAttribute("LastWriteTime");

			var fileName = reader.GetAttribute("FileName");
			if (String.IsNullOrEmpty(fileName))
			{
				throw new ArgumentException("Detected a file without a file name in the server response.");
			}
			file.FileName = fileName;

			var md5 = reader.GetAttribute("MD5");
			if (String.IsNullOrEmpty(md5))
			{
				throw new ArgumentException("Detected a file without a MD5 checksum in the server response.");
			}

			// The MD5 attribute is read a second time here, and this second read gives the same
			// value that was checked above.
			file.Md5Checksum = reader.GetAttribute("MD5");
			file.LastWriteTime = !string.IsNullOrEmpty(lastWriteTime)
			                     	? XmlConvert.ToDateTime(lastWriteTime, XmlDateTimeSerializationMode.Utc)
			                     	: DateTime.MinValue;
			// Convert.ToBoolean returns false for a null string, so a missing attribute means
			// false. The writer emits this attribute only when it is true, so the two sides stay
			// consistent.
			file.Md5ChecksumFromFile = Convert.ToBoolean(reader.GetAttribute("Md5ChecksumFromFile"));

			OfflineFileTypes fileType;
			// FileType and FileLength are optional. A missing or unparsable value leaves the
			// property as it was on the instance passed in, with no exception.
			if (Enum.TryParse(reader.GetAttribute("FileType"), out fileType)) // can fail
			{
				file.FileType = fileType;
			}

			long fileLength;
			if (long.TryParse(reader.GetAttribute("FileLength"), out fileLength)) // can fail
			{
				file.FileLength = fileLength;
			}

			// Skip moves the reader past this File element and onto its next sibling. Without it,
			// the loop in the list overload would read the same element again and never end.
			reader.Skip();

			return file;
		}

		/// <summary>Loads files represented by the XML <paramref name="reader"/> to the specified <paramref name="files"/> list.</summary>
		/// <param name="files">The file list to load the file data to.</param>
		/// <param name="reader">The XML reader instance to read.</param>
		/// <returns>The <paramref name="files"/> is returned.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="files"/> or the <paramref name="reader"/> is a <c>null</c> reference.</exception>
		/// <exception cref="ArgumentException">A given parameter is missing.</exception>
		public static IList<BrowsedFile> ReadXml(this IList<BrowsedFile> files, XmlReader reader)
		{
			// If the reader is not on a Files element, the list is returned unchanged and nothing
			// is consumed. An absent list therefore reads as empty.
			if (reader.IsStartElement("Files"))
			{
				reader.ReadStartElement("Files");

				// The loop stops at the first non-element node, normally the Files end tag, and
				// does not consume that end tag. Unknown child elements are skipped so that extra
				// element types do not stop the read.
				while (reader.IsStartElement())
				{
					var elementName = reader.LocalName;

					switch (elementName)
					{
						case "File":
							files.Add(new BrowsedFile().ReadXml(reader));
							break;

						default:
							reader.Skip();
							break;
					}
				}
			}

			return files;
		}

		/// <summary>Writes the specified <paramref name="files"/> to the given XML <paramref name="writer"/>, optionally computing checksums for the files.</summary>
		/// <param name="files">The file list to process.</param>
		/// <param name="writer">The XML writer instance to write to.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="files"/> or the <paramref name="writer"/> is a <c>null</c> reference.</exception>
		/// <exception cref="ArgumentException">A given parameter is missing.</exception>
		public static void WriteXml(this IEnumerable<BrowsedFile> files, XmlWriter writer)
		{
			// This writes a complete document (declaration, root, end). The writer can therefore
			// hold one file list only, not a fragment inside a larger document.
			writer.WriteStartDocument();
			writer.WriteStartElement("Files");

			// A null sequence produces an empty Files element rather than an exception.
			foreach (var file in files.ToEmptyIfNull())
			{
				writer.WriteStartElement("File");
				writer.WriteAttributeString("FileName", file.FileName);
				// The time is written in UTC form. ReadXml parses it back in the same UTC mode, so
				// the value round-trips without a local offset shift.
				writer.WriteAttributeString("LastWriteTime", XmlConvert.ToString(file.LastWriteTime, XmlDateTimeSerializationMode.Utc));
				writer.WriteAttributeString("MD5", file.Md5Checksum);
				if (file.Md5ChecksumFromFile)
				{
					writer.WriteAttributeString("Md5ChecksumFromFile", true.ToString());
				}

				writer.WriteAttributeString("FileType", file.FileType.ToString());
				// The invariant culture keeps the digits free of group separators. This lets the
				// plain long.TryParse in ReadXml read them back.
				writer.WriteAttributeString("FileLength", file.FileLength.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteEndDocument();
		}

		/// <summary>
		/// Sets the fields of the current <paramref name="file"/> instance from the given <paramref name="fileInfo"/>,
		/// optionally checking for existing MD5 checksums and computing them, if needed.
		/// </summary>
		/// <param name="file">The file instance whose fields are set.</param>
		/// <param name="fileInfo">The file to use.</param>
		/// <param name="computeChecksum">If <c>true</c>, then the checksum is either read from an MD5 file or computed from the fil (can be slow!).</param>
		public static void SetFromFile(this BrowsedFile file, [NotNull] FileInfo fileInfo, bool computeChecksum = true)
		{
			var fileName = fileInfo.FullName;

			file.FileName = fileName;
			file.LastWriteTime = fileInfo.LastWriteTimeUtc;
			file.FileLength = fileInfo.Length;

			// When computeChecksum is false, Md5Checksum and Md5ChecksumFromFile keep whatever
			// values the instance already had.
			if (computeChecksum)
			{
				file.Md5Checksum = Checksums.GetMd5(fileName, true);
				file.Md5ChecksumFromFile = Checksums.HasMd5File(fileName);
			}
		}

		/// <summary>Sets the fields of the specified <paramref name="file"/> from the given XML <paramref name="element"/>.</summary>
		/// <param name="file">The file instance whose fields are set.</param>
		/// <param name="element">The element from the acknowledgement XML definition.</param>
		/// <returns>The modified acknowledgement entity with updated values.</returns>
		public static Contracts.Offline.AcknowledgedFile FromXml(this Contracts.Offline.AcknowledgedFile file, [NotNull] XmlElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			OfflineFileTypes type;
			// The value None counts as missing, so an acknowledgement must name a concrete file
			// type.
			if (!Enum.TryParse(element.GetAttribute("FileType"), out type) || type == OfflineFileTypes.None)
			{
				throw new ArgumentException("A file type is missing.");
			}
			file.FileType = type;

			var name = element.GetAttribute("Name");
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("A file name is missing.");
			}
			file.FileName = name;

			var md5 = element.GetAttribute("MD5");
			if (string.IsNullOrEmpty(md5))
			{
				throw new ArgumentException("An MD5 checksum is missing.");
			}

			file.Md5Checksum = md5;

			var lastWriteTime = element.GetAttribute("LastWriteTime");
			// As in ReadXml, a missing LastWriteTime becomes DateTime.MinValue instead of failing.
			file.LastWriteTime = !string.IsNullOrEmpty(lastWriteTime)
								 	? XmlConvert.ToDateTime(lastWriteTime, XmlDateTimeSerializationMode.Utc)
								 	: DateTime.MinValue;

			return file;
		}

		/// <summary>Sets the fields of the specified <paramref name="model"/> from the given XML <paramref name="node"/>.</summary>
		/// <param name="model">The model to set.</param>
		/// <param name="node">The root node to read the fields from.</param>
		/// <returns>The given <paramref name="model"/> is returned.</returns>
		public static Contracts.Offline.GetVersionResult FromXml(this Contracts.Offline.GetVersionResult model, XmlNode node)
		{
			var minimumLauncherVersion = node.GetElementText("MinimumLauncherVersion", "0.0.0.0");
			if (string.IsNullOrWhiteSpace(minimumLauncherVersion))
			{
				minimumLauncherVersion = "0.0.0.0";
			}

			var minimumOfflineWebVersion = node.GetElementText("MinimumOfflineWebVersion", "0.0.0.0");
			if (string.IsNullOrWhiteSpace(minimumOfflineWebVersion))
			{
				minimumOfflineWebVersion = "0.0.0.0";
			}

			model.FileCount = node.GetElementAs("FileCount", 0);
			model.TotalBytes = node.GetElementAs("TotalBytes", 0L);
			// Version gets no blank check, unlike the two minimum versions. A present but empty
			// Version element would make the Version constructor throw.
			model.Version = new Version(node.GetElementText("Version", "0.0.0.0"));
			model.HasLauncherPatches = node.GetElementAs("HasLauncherPatches", false);
			model.IsEnterprise = node.GetElementAs("IsEnterprise", false);
			model.Vertical = node.GetElementAs("Vertical", default(VerticalType));
			model.MinimumLauncherVersion = new Version(minimumLauncherVersion);
			model.MinimumOfflineWebVersion = new Version(minimumOfflineWebVersion);
			model.UpdateToVersion = node.GetElementText("UpdateToVersion");

			return model;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.GetVersionRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "GetVersion" } };

			// Station numbers of zero or less are left out of the query. On the receiving side,
			// GetClientStationNumber then yields int.MinValue, not zero. For example, 0 sent out
			// is read back as -2147483648.
			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			if (request.FileTypes != OfflineFileTypes.None)
			{
				// The flags are sent as their integer value, for example a combination of 1 and 4
				// goes as "5". This keeps the query free of the comma-separated names that a flags
				// enum would produce from ToString.
				dictionary.Add("FileTypes", (int)request.FileTypes);
			}

			if (!String.IsNullOrWhiteSpace(request.LauncherVersion))
			{
				dictionary.Add("LauncherVersion", request.LauncherVersion);
			}

			return dictionary;
		}

		/// <summary>Constructs a request based on the given values of the specified <paramref name="parameters"/>.</summary>
		/// <param name="request">The request object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.GetVersionRequest FromUrlParameters(this Contracts.Offline.GetVersionRequest request, NameValueCollection parameters)
		{
			request.ClientStationNumber = parameters.GetClientStationNumber();
			request.LauncherVersion = parameters["LauncherVersion"];

			OfflineFileTypes fileTypes;
			// FileTypes is optional here. Without a parsable value, the request keeps its current
			// FileTypes.
			if (Enum<OfflineFileTypes>.TryParse(parameters["FileTypes"], out fileTypes))
			{
				request.FileTypes = fileTypes;
			}

			return request;
		}

		/// <summary>Constructs a request based on the given values of the specified <paramref name="parameters"/>.</summary>
		/// <param name="request">The request object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.BrowseFilesRequest FromUrlParameters(this Contracts.Offline.BrowseFilesRequest request, NameValueCollection parameters)
		{
			request.ClientStationNumber = parameters.GetClientStationNumber();
			// BrowseFiles falls back to UpdateSet when FileTypes is missing. GetVersion instead
			// leaves the value untouched.
			request.FileTypes = Enum<OfflineFileTypes>.Parse(parameters["FileTypes"], OfflineFileTypes.UpdateSet);
			request.LauncherVersion = parameters["LauncherVersion"];

			return request;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.BrowseFilesRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "BrowseFiles" } };

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			if (request.FileTypes != OfflineFileTypes.None)
			{
				dictionary.Add("FileTypes", (int)request.FileTypes);
			}

			if (!String.IsNullOrWhiteSpace(request.LauncherVersion))
			{
				dictionary.Add("LauncherVersion", request.LauncherVersion);
			}

			return dictionary;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.ConfigurationInitializeExportRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "ConfigurationInitializeExport" } };

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			return dictionary;
		}

		/// <summary>Constructs a request based on the given parameters.</summary>
		/// <param name="request">The request object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.ConfigurationInitializeExportRequest FromUrlParameters(this Contracts.Offline.ConfigurationInitializeExportRequest request, NameValueCollection parameters)
		{
			request.ClientStationNumber = parameters.GetClientStationNumber();

			return request;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.DownloadFileRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "DownloadFile" } };

			if (!String.IsNullOrWhiteSpace(request.FileName))
			{
				// The file name is escaped here, before the dictionary is turned into a query
				// string. Paths with spaces or reserved characters therefore arrive as a single
				// parameter value.
				dictionary.Add("FileName", Uri.EscapeDataString(request.FileName));
			}

			if (request.FileType != OfflineFileTypes.None)
			{
				// Unlike the FileTypes flags elsewhere, the enum itself is stored here, so it is
				// sent as its name. Enum.TryParse on the server accepts both names and numbers.
				dictionary.Add("FileType", request.FileType);
			}

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			return dictionary;
		}

		/// <summary>Constructs a request based on the given values of the specified <paramref name="parameters"/>.</summary>
		/// <param name="request">The request object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.DownloadFileRequest FromUrlParameters(this Contracts.Offline.DownloadFileRequest request, NameValueCollection parameters)
		{
			// The key is spelled "Filename" while the client writes "FileName". The lookup matches
			// because a default NameValueCollection compares keys without regard to case.
			request.FileName = parameters["Filename"];
			if (String.IsNullOrWhiteSpace(request.FileName))
			{
				throw new ArgumentException("Missing or empty parameter 'Filename'.");
			}

			OfflineFileTypes fileType;
			// Enum.TryParse also succeeds for any integer string, even one that is not a defined
			// member, so only text that cannot be parsed at all is rejected here.
			if (!Enum.TryParse(parameters["FileType"], out fileType))
			{
				throw new ArgumentException("Missing or empty parameter 'FileType'.");
			}

			request.FileType = fileType;
			request.ClientStationNumber = parameters.GetClientStationNumber();

			// Position is optional and sets where the download resumes. A value that is present
			// but not numeric makes long.Parse throw FormatException, and a missing value leaves
			// Position unchanged.
			var position = parameters["Position"];
			if (!String.IsNullOrEmpty(position))
			{
				request.Position = long.Parse(position);
			}

			return request;
		}

		/// <summary>Converts the required <see paramref="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.DownloadFileAcknowledgeRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "DownloadFileAcknowledge" } };

			if (!String.IsNullOrWhiteSpace(request.FileName))
			{
				dictionary.Add("FileName", Uri.EscapeDataString(request.FileName));
			}

			if (!String.IsNullOrWhiteSpace(request.MD5))
			{
				dictionary.Add("MD5", Uri.EscapeDataString(request.MD5));
			}

			if (request.FileType != OfflineFileTypes.None)
			{
				dictionary.Add("FileType", request.FileType);
			}

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			// The time travels as raw ticks, which avoids any date formatting in the query. A
			// default DateTime is omitted, and the server maps a missing value back to default.
			if (request.LastWriteTime != default(DateTime))
			{
				dictionary.Add("LastWriteTime", request.LastWriteTime.Ticks);
			}

			return dictionary;
		}

		/// <summary>Constructs a request based on the given values of the specified <paramref name="parameters"/>.</summary>
		/// <param name="request">The reqeuest object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.DownloadFileAcknowledgeRequest FromUrlParameters(this Contracts.Offline.DownloadFileAcknowledgeRequest request, NameValueCollection parameters)
		{
			OfflineFileTypes fileType;
			// FileType is checked first, so a request missing several parameters reports the
			// FileType error.
			if (!Enum.TryParse(parameters["FileType"], out fileType))
			{
				throw new ArgumentException("Missing or empty parameter 'FileType'.");
			}

			request.FileType = fileType;

			var fileName = parameters["Filename"];
			if (String.IsNullOrWhiteSpace(fileName))
			{
				throw new ArgumentException("Missing or empty parameter 'Filename'.");
			}

			request.FileName = fileName;

			var md5 = parameters["MD5"];
			if (String.IsNullOrWhiteSpace(md5))
			{
				throw new ArgumentException("Missing or empty parameter 'MD5'.");
			}

			request.MD5 = md5;
			request.ClientStationNumber = parameters.GetClientStationNumber();

			long lastWriteTimeTicks;
			// A missing or unparsable LastWriteTime maps to default(DateTime), which mirrors how
			// the client omits that value.
			if (!long.TryParse(parameters["LastWriteTime"], out lastWriteTimeTicks))
			{
				request.LastWriteTime = default(DateTime);
			}
			else
			{
				// The parsed ticks are always tagged as UTC, whatever kind the sender's value had.
				// For example, 635000000000000000 ticks come back as that same instant marked Utc.
				request.LastWriteTime = new DateTime(lastWriteTimeTicks, DateTimeKind.Utc);
			}

			return request;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.CommunicationExecuteRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "CommunicationExecute" } };
			// CommunicationDirection is always sent, even at its default value. The server parses
			// it only when the parameter is non-empty.
			dictionary.Add("CommunicationDirection", request.CommunicationDirection);

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			return dictionary;
		}

		/// <summary>Constructs a request based on the given values of the specified <paramref name="parameters"/>.</summary>
		/// <param name="request">The reqeuest object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.CommunicationExecuteRequest FromUrlParameters(this Contracts.Offline.CommunicationExecuteRequest request, NameValueCollection parameters)
		{
			request.ClientStationNumber = parameters.GetClientStationNumber();

			var direction = parameters["CommunicationDirection"];
			if (!string.IsNullOrEmpty(direction))
			{
				request.CommunicationDirection = Enum<Contracts.Offline.CommunicationDirection>.Parse(direction);
			}

			return request;
		}

		/// <summary>Constructs a request based on the given values of the specified <paramref name="parameters"/>.</summary>
		/// <param name="request">The reqeuest object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.UploadFileRequest FromUrlParameters(this Contracts.Offline.UploadFileRequest request, NameValueCollection parameters)
		{
			request.ClientStationNumber = parameters.GetClientStationNumber();
			request.FileName = parameters["Filename"];
			request.MD5 = parameters["MD5"];

			return request;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <param name="mode">The mode to insert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.UploadFileRequest request, string mode = null)
		{
			// A null mode selects UploadFile. Other request types pass their own mode through this
			// overload so that they share its parameter set.
			var dictionary = new Dictionary<string, object> { { ModeKey, mode ?? "UploadFile" } };

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			if (!String.IsNullOrWhiteSpace(request.FileName))
			{
				dictionary.Add("FileName", Uri.EscapeDataString(request.FileName));
			}

			if (!String.IsNullOrWhiteSpace(request.MD5))
			{
				dictionary.Add("MD5", Uri.EscapeDataString(request.MD5));
			}

			return dictionary;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.CommunicationUploadFileRequest request)
		{
			// This goes through the UploadFileRequest overload with a different mode, so the
			// station number, file name and MD5 are written exactly as for a normal upload.
			return ToUrlParameters(request, "CommunicationUploadFile");
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.GetReinitializeStationStateRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "GetReinitializeStationState" } };

			if (request.ClientStationNumber > 0)
			{
				dictionary.Add(ClientStationNumberKey, request.ClientStationNumber);
			}

			return dictionary;
		}

		/// <summary>Constructs a request based on the given parameters.</summary>
		/// <param name="request">The request object to initialize.</param>
		/// <param name="parameters">The parameters to read.</param>
		/// <returns>The given <paramref name="request"/> is returned.</returns>
		public static Contracts.Offline.GetReinitializeStationStateRequest FromUrlParameters(this Contracts.Offline.GetReinitializeStationStateRequest request, NameValueCollection parameters)
		{
			request.ClientStationNumber = parameters.GetClientStationNumber();

			return request;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.TryAuthenticateRequest request)
		{
			var dictionary = new Dictionary<string, object> { { ModeKey, "TryAuthenticate" } };

			if (!String.IsNullOrWhiteSpace(request.UserName))
			{
				// The credentials are escaped like file names. Empty or whitespace-only values are
				// left out entirely rather than sent blank.
				dictionary.Add("Username", Uri.EscapeDataString(request.UserName));
			}

			if (!String.IsNullOrWhiteSpace(request.Password))
			{
				dictionary.Add("Password", Uri.EscapeDataString(request.Password));
			}

			return dictionary;
		}

		/// <summary>Converts the required <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary containing the URL parameters of the given <paramref name="request"/>.</returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "request", Justification = "Keep method signature identical to other ToUrlParameters() methods.")]
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.ConfigurationExportRequest request)
		{
			// The request carries no fields, so only the mode is sent. The parameter exists so
			// that the call shape matches the other overloads.
			return new Dictionary<string, object> { { ModeKey, "ConfigurationExport" } };
		}

		/// <summary>Converts the given <paramref name="request"/> parameters to a dictionary suitable for a HTTP query string.</summary>
		/// <param name="request">The request to convert.</param>
		/// <returns>A dictionary to use for a HTTP query string.</returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "request", Justification = "Keep method signature identical to other ToUrlParameters() methods.")]
		public static IDictionary<string, object> ToUrlParameters(this Contracts.Offline.IsSyncRunningRequest request)
		{
			return new Dictionary<string, object> { { ModeKey, "IsSynchronizationJobRunning" } };
		}

		/// <summary>Gets the client station number enclosed in the specified <paramref name="parameters"/>.</summary>
		/// <param name="parameters">The <paramref name="parameters"/> to read the client station number from.</param>
		/// <returns>The client station represented by the <paramref name="parameters"/>.</returns>
		/// <exception cref="FormatException">The conversion from the requested value failed.</exception>
		private static int GetClientStationNumber(this NameValueCollection parameters)
		{
			// A missing or empty station number becomes int.MinValue, which marks "not given"
			// apart from any real number. Text that is present but not an integer throws
			// FormatException, for example "12a".
			var clientStationNumber = parameters[ClientStationNumberKey];
			if (String.IsNullOrEmpty(clientStationNumber))
			{
				return int.MinValue;
			}

			int value;
			if (!int.TryParse(clientStationNumber, out value))
			{
				throw new FormatException("Invalid request parameter 'ClientStationNumber'.");
			}

			return value;
		}
	}
}
