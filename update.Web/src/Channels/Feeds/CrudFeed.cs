using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using update.Crm.Contracts.Services;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels.Feeds
{
  /// <summary>
  /// Provides a <see cref="IChannelFeed">channel feed</see> for <see cref="CrudData">Create/Read/Update/Delete data</see>.
  /// </summary>
  internal static class CrudFeed
  {
    /// <summary>
    /// Enumeration of available <see cref="ICrudResult">CRUD feed handlers</see>.
    /// </summary>
    private static readonly IDictionary<string, CrudFeedHandler> _feeds = new Dictionary<string, CrudFeedHandler>(StringComparer.Ordinal)
    {
      { "create", FeedCreate },
      { "read",   FeedRead },
      { "update", FeedUpdate },
      { "delete", FeedDelete },
    };

    /// <summary>
    /// Provides a function for converting <see cref="ICrudResult">CRUD results</see> to XML.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <param name="writer">The writer.</param>
    /// <param name="response">The response.</param>
    private delegate void CrudFeedHandler(Channel channel, IChannelWriter writer, object response);

    /// <summary>
    /// Feeds the specified <see cref="ICrudResult">CRUD results</see> to the writer.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <param name="writer">The writer.</param>
    /// <param name="requests">The create/read/update/delete requests.</param>
    /// <param name="results">The create/read/update/delete results.</param>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "channel", Justification = "Not used yet. But we do not want to break the API once we do!")]
    public static void Feed(Channel channel, IChannelWriter writer, ICrudRequest[] requests, IList<ICrudResult> results)
    {
      // One result element is written per request, and requests and results are paired by index,
      // so results must hold at least as many entries as requests or indexing throws.
      writer.WriteArrayStart("results");

      for (int i = 0; i < requests.Length; ++i)
      {
        ICrudRequest request = requests[i];

        writer.WriteElementStart("result");
        // The type name is stripped of "Crud" and "Request" and lowercased, so a request class
        // named CrudCreateRequest yields "create", which is both the written type and the key into
        // the handler table.
        string resultTypeName = request.GetType().Name.Replace("Crud", string.Empty).Replace("Request", string.Empty).ToLower(CultureInfo.CurrentCulture);
        writer.Write("type", resultTypeName);

        if (!string.IsNullOrEmpty(request.Alias))
        {
          writer.Write("alias", request.Alias);
        }

        CrudFeedHandler handler;

        // A request type with no registered handler still gets its type and alias written, but an
        // otherwise empty result element.
        _feeds.TryGetValue(resultTypeName, out handler);

        if (handler != null)
        {
          // Each handler casts the result to its concrete type, so a result whose type does not
          // match its request throws InvalidCastException here.
          handler(channel, writer, results[i]);
        }

        writer.WriteElementEnd();
      }

      writer.WriteArrayEnd();
    }

    /// <summary>
    /// Feeds the specified CRUD or read result.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <param name="writer">The writer.</param>
    /// <param name="result">The result.</param>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "channel", Justification = "Not used yet. But we do not want to break the API once we do!")]
    public static void Feed(Channel channel, IChannelWriter writer, CrudReadResult result)
    {
      // Nothing is written when the read found no root or the root carries no business object,
      // leaving only the type and alias in the result element.
      ICrudReadEntity root = result.Root;

      if (root != null && root.BusinessObject != null)
      {
        root.Feed(writer);
      }
    }

    /// <summary>
    /// Feeds the specified CRUD or create result.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <param name="writer">The writer.</param>
    /// <param name="result">The result.</param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    public static void Feed(Channel channel, IChannelWriter writer, CrudCreateResult result)
    {
      IBusinessObject businessObject = result.BusinessObject;

      if (businessObject != null)
      {
        businessObject.Feed(writer);

        // The new record's uid is published on the channel data so later steps in the same channel
        // can find the created record; it is only published when a business object came back.
        channel.Data.Publish("CrudChannel/Create/Uid", businessObject.Uid);
      }

      if (result.Messages != null)
      {
        result.Messages.Feed(writer);
      }
    }

    /// <summary>
    /// Feeds the specified CRUD or update result.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <param name="writer">The writer.</param>
    /// <param name="result">The result.</param>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "channel", Justification = "Not used yet. But we do not want to break the API once we do!")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    public static void Feed(Channel channel, IChannelWriter writer, CrudUpdateResult result)
    {
      IBusinessObject businessObject = result.BusinessObject;

      if (businessObject != null)
      {
        businessObject.Feed(writer);
      }

      if (result.Messages != null)
      {
        result.Messages.Feed(writer);
      }
    }

    /// <summary>
    /// Feeds the specified CRUD or delete result.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <param name="writer">The writer.</param>
    /// <param name="result">The result.</param>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "channel", Justification = "Not used yet. But we do not want to break the API once we do!")]
    public static void Feed(Channel channel, IChannelWriter writer, CrudDeleteResult result)
    {
      // The found flag is always written, even when nothing was deleted, so the client can tell a
      // missing record from a failed delete.
      writer.Write("found", result.Found);

      if (result.Messages != null)
      {
        result.Messages.Feed(writer);
      }
    }

    /// <summary>
    /// These wrappers exist so the typed overloads can be stored in the handler table, whose
    /// delegate takes the result as object.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Implements 'CrudFeedHandler' and therefore cannot use the base type.")]
    private static void FeedCreate(Channel channel, IChannelWriter writer, Object result)
    {
      Feed(channel, writer, (CrudCreateResult)result);
    }

    private static void FeedRead(Channel channel, IChannelWriter writer, Object result)
    {
      Feed(channel, writer, (CrudReadResult)result);
    }

    private static void FeedUpdate(Channel channel, IChannelWriter writer, Object result)
    {
      Feed(channel, writer, (CrudUpdateResult)result);
    }

    private static void FeedDelete(Channel channel, IChannelWriter writer, Object result)
    {
      Feed(channel, writer, (CrudDeleteResult)result);
    }
  }
}
