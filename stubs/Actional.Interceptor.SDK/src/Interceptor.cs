// Plain stand-in for the Actional Interceptor SDK (a monitoring agent that can't be had): the members that
// update.Lib.Services' ActionalWFFInterceptor calls. An interaction only keeps what it is told; nothing is sent
// anywhere. update.Lib's ActionalSdkUtil looks for the vendor's signed assembly, so monitoring stays disabled.
namespace Actional.Interceptor.SDK
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;

	public static class Factory
	{
		public static Logger CreateLogger(string name)
		{
			return new Logger(name);
		}

		public static ClientInteraction BeginCI()
		{
			return new ClientInteraction();
		}
	}

	public enum LogLevel
	{
		Warning,
		Exception
	}

	public class Logger
	{
		private readonly string _name;

		public Logger(string name)
		{
			_name = name;
		}

		public void Log(LogLevel level, Exception exception)
		{
			Trace.WriteLine(string.Format("{0} [{1}] {2}", _name, level, exception));
		}
	}

	public abstract class Part
	{
	}

	public class PartBytes : Part
	{
		private readonly byte[] _data;
		private readonly string _mediaType, _charset;

		public PartBytes(byte[] data, string mediaType, string charset)
		{
			_data = data;
			_mediaType = mediaType;
			_charset = charset;
		}
	}

	public class ClientInteraction
	{
		private readonly string _id = Guid.NewGuid().ToString("N");
		private readonly List<Part> _parts = new List<Part>();

		public string OpName { get; set; }
		public short OpType { get; set; }
		public string Url { get; set; }
		public string UrlQuery { get; set; }
		public string SecurityID { get; set; }
		public string Failure { get; set; }

		public string WriteHeadersToString()
		{
			return "id=" + _id;
		}

		public void AddRequestPart(Part part)
		{
			_parts.Add(part);
		}

		public void AddReplyPart(Part part)
		{
			_parts.Add(part);
		}

		/// <summary>There is no agent to tell.</summary>
		public void RequestAnalyzed()
		{
		}

		/// <summary>There is no agent to report to: the interaction's parts are let go.</summary>
		public void End()
		{
			_parts.Clear();
		}
	}
}
