/*
 * Records outgoing HTTP calls as Actional client interactions. BeforeClientCall starts an
 * interaction, splits the URL into path and query, and attaches the user and the request body. It
 * returns the interaction as an object, which callers pass to BeforeRestClientPost or
 * BeforeSoapClientPost to write the tracking header into the outgoing headers. AfterClientCall
 * then attaches the reply and ends the interaction. Each step catches and logs its own exceptions,
 * and the later steps return at once when handed a null interaction.
 */
using System.Collections.Specialized;
using System;
using Actional.Interceptor.SDK;
using LogLevel = Actional.Interceptor.SDK.LogLevel;
using update.Lib.Logging;
using System.Globalization;
using update.Lib.Web.Rest;
using System.Net;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using System.Web;

namespace update.Lib.Services.Activities {
  /// <summary>ACRM - Actional Client Registration Module for Panorama WebApi.</summary>
  public class ActionalWFFInterceptor {
    private static string LOG_MESSAGE_PREFIX;

    /// <summary>Logger for Actional client.</summary>
    internal static Logger Logger {
      get { return itsLogger; }
    }
    private static Logger itsLogger;

    /// <summary>
    /// The prefix is a format string whose {0} receives the exception text in every catch block
    /// below.
    /// </summary>
    static ActionalWFFInterceptor() {
      LOG_MESSAGE_PREFIX = "Actional.ACRM.WFF.Interceptor Logger : {0}";
      itsLogger = Actional.Interceptor.SDK.Factory.CreateLogger("Actional.ACRM.WFF.Interceptor Logger");
    }

    /// <summary>
    /// Returns null only if BeginCI itself throws; if a later step throws, the partly filled
    /// interaction is still returned and tracked.
    /// </summary>
    internal static object BeforeClientCall(string url, string strData, string mediaType, string username) {
      ClientInteraction ci = null;
      try {
        ci = Actional.Interceptor.SDK.Factory.BeginCI();
        ci.OpName = "POST";
        ci.OpType = (short)24;
        string urlStr = url.ToString();
        int index = urlStr.IndexOf('?');
        if (index == -1)
          ci.Url = urlStr;
        else {
          ci.Url = urlStr.Substring(0, index);
          ci.UrlQuery = urlStr.Substring(index + 1);
        }

        // With no user name, SecurityID keeps whatever BeginCI gave it.
        if (username != null)
          ci.SecurityID = username;
        CaptureRequestPayload(ci, strData, mediaType);
      }
      catch (Exception e) {
        Log.Current.Error(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Exception, e);
      }
      return ci;
    }

    /// <summary>
    /// An object that is not a ClientInteraction fails the cast below, and the exception is caught
    /// and logged like any other.
    /// </summary>
    internal static void BeforeRestClientPost(object ciObj, NameValueCollection headers) {
      try {
        if (ciObj == null)
          return;
        var ci = (ClientInteraction)ciObj;
        // The header is serialized from the interaction's current state, so it is written before
        // RequestAnalyzed.
        headers.Add("LG_Header", ci.WriteHeadersToString());
        ci.RequestAnalyzed();
      }
      catch (Exception e) {
        Log.Current.Error(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Exception, e);
      }
    }

    internal static void BeforeSoapClientPost(object ciObj, WebHeaderCollection headers, string strData) {
      try {
        if (ciObj == null)
          return;
        var ci = (ClientInteraction)ciObj;
        // The operation name must be set before WriteHeadersToString so the header carries it;
        // when no name can be found, "POST" from BeforeClientCall stays.
        var OpName = CalculateOpNameFromSoapBody(strData);
        if (OpName != null)
          ci.OpName = OpName;
        headers.Add("LG_Header", ci.WriteHeadersToString());
        ci.RequestAnalyzed();
      }
      catch (Exception e) {
        Log.Current.Error(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Exception, e);
      }
    }

    /// <summary>
    /// Returns the local name of the only child of the SOAP Body, so a Body holding just
    /// &lt;GetOrder&gt; gives "GetOrder". It returns null for an empty Body, for two or more
    /// children, or when the text fails to parse, which is logged as an error.
    /// </summary>
    private static string CalculateOpNameFromSoapBody(string strData) {
      try {
        XDocument doc = XDocument.Parse(strData);
        XNamespace soap11;
        soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        var elements = doc.Descendants(soap11 + "Body").Elements();
        // The SOAP 1.2 namespace is tried only when the SOAP 1.1 Body yields no child elements.
        if (elements == null || elements.LongCount() < 1) {
          //Test with Soap 1.2
          soap11 = "http://www.w3.org/2003/05/soap-envelope";
          elements = doc.Descendants(soap11 + "Body").Elements();
        }
        int i = 0;
        string nameOfChild = null;
        // Counting stops at the second child, leaving i at 2 so that null is returned.
        foreach (XElement element in elements) {
          i++;
          if (i == 1)
            nameOfChild = element.Name.LocalName;
          //Body with 2 child elements is invalid
          else if (i > 1)
            break;
        }
        if (i == 1 && nameOfChild != null)
          return nameOfChild;
      }
      catch (Exception e) {
        Log.Current.Error(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Exception, e);
      }
      return null;
    }

    internal static void AfterClientCall(object ciObj, RestResponse response) {
      try {
        if (ciObj == null)
          return;
        var ci = (ClientInteraction)ciObj;
        CaptureReplyPayload(ci, response);
        // The reply is captured first because End closes the interaction.
        ci.End();
      }
      catch (Exception e) {
        Log.Current.Error(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Exception, e);
      }
    }

    private static void CaptureRequestPayload(ClientInteraction ci, string strData, string mediaType) {
      try {
        if (strData == null)
          return;
        // The body is sent as UTF-8 bytes tagged with the caller's media type; failures here are
        // logged only as warnings.
        Part part = new PartBytes(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(strData),
                                  mediaType, "UTF-8");
        ci.AddRequestPart(part);
      }
      catch (Exception e) {
        Log.Current.Warning(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Warning, e);
      }
    }

    private static void CaptureReplyPayload(ClientInteraction ci, RestResponse response) {
      try {
        if (response == null)
          return;
        // A status of 400 or above, such as 404, marks the interaction failed with the reason
        // phrase, and the body is still captured.
        if (response.Message != null && (int)response.Message.StatusCode >= 400)
          ci.Failure = response.Message.ReasonPhrase;
        if (response.Data == null)
          return;
        // Data that is not a string becomes null here; the resulting exception is logged as a
        // warning and no reply part is added.
        Part part = new PartBytes(System.Text.Encoding.GetEncoding("UTF-8")
          .GetBytes(response.Data as string), response.MediaType, "UTF-8");
        ci.AddReplyPart(part);
      }
      catch (Exception e) {
        Log.Current.Warning(LogFacilities.RestApiActivity, String.Format(CultureInfo.InvariantCulture, LOG_MESSAGE_PREFIX, e.ToString()));
        Logger.Log(LogLevel.Warning, e);
      }
    }
  }
}
