/*
 * Builds a list of messages from the request. The Message parameter holds comma-separated names,
 * each optionally prefixed by a type and a colon; each name is looked up as another request
 * parameter for its text, which may be a text id resolved through the configuration. Any Error
 * item makes the overall type Error, which switches Image. After collecting, Create replaces
 * variables in every text with other messages' texts or request parameters.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Lib;
using update.Lib.Extensions;
using update.Web.Base;

namespace update.Web.Pages
{
  public class Message : BasePage
  {
    #region Creation
    public Message()
    {
      Style = MessageStyle.Normal;
      OverallMessageType = MessageType.Normal;
      Items = new List<MessageItem>();
    }
    #endregion

    #region Public Properties
    protected IList<MessageItem> Items { get; private set; }

    protected MessageType OverallMessageType { get; private set; }

    protected string Image
    {
      get { return OverallMessageType == MessageType.Error ? "Error" : "Info"; }
    }

    protected MessageStyle Style { get; private set; }
    #endregion

    #region Public Methods
    protected override void OnGet()
    {
      Create();
    }

    protected override void OnPostBack()
    {
      Create();
    }
    #endregion

    #region Protected Methods
    protected void Create()
    {
      var style = Request.Params["Style"];
      if (!string.IsNullOrEmpty(style))
      {
        // Parsing is case-sensitive here, and an unknown style name throws.
        Style = (MessageStyle)System.Enum.Parse(typeof(MessageStyle), style);
      }

      string messageParamList = Request.Params["Message"];
      if (string.IsNullOrEmpty(messageParamList))
        return;

      var overallMessageType = MessageType.Normal;
      // E.g. "Error:m1,m2" yields m1 typed Error with its text from the m1 parameter, and m2 typed
      // Normal from the m2 parameter.
      foreach (string messageParam in messageParamList.Split(','))
      {
        var messageType = MessageType.Normal;
        string messageName;

        int s = messageParam.IndexOf(':');
        if (s >= 0)
        {
          // The type prefix is parsed ignoring case, so "error:" works too; an unknown type
          // throws.
          messageType = (MessageType)System.Enum.Parse(typeof(MessageType), messageParam.Substring(0, s), true);
          messageName = messageParam.Substring(s + 1);
        }
        else
        {
          messageName = messageParam;
        }

        var text = Request.Params[messageName];
        // Names without a text are skipped.
        if (string.IsNullOrEmpty(text))
          continue;

        string textId;
        int textIndex;
        // A text that parses as a text id is replaced by the configured string; if that lookup
        // yields nothing, the item is skipped below.
        if (TextTools.TryParseTextId(text, out textId, out textIndex))
          text = TextTools.GetString(ConfigurationSession.Configuration, textId, textIndex);

        if (string.IsNullOrEmpty(text))
          continue;

        var messageItem = new MessageItem(text) { Type = messageType };
        if (messageItem.Type == MessageType.Error)
          overallMessageType = MessageType.Error;
        Items.Add(messageItem);
        // A repeated name appears twice in Items, but the map keeps only the later item.
        _mapMessages[messageName] = messageItem;
      }
      OverallMessageType = overallMessageType;

      foreach (var messageItem in Items)
        ReplaceVariables(messageItem);
    }

    protected enum MessageStyle
    {
      Normal = 0,
      BulletList = 1,
      NumberedList = 2,
      Table = 3
    }

    protected enum MessageType
    {
      Normal = 0,
      Error = 1,
      Header = 2
    }

    protected class MessageItem
    {
      public MessageItem(string text)
      {
        Text = text;
        Type = MessageType.Normal;
      }

      [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods",
        Justification = "The only meaningful alternative 'MessageType' does not work either.")]
      public MessageType Type { get; set; }

      public string Text { get; set; }

      public bool AreVariablesReplaced { get; set; }
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Keys ignore case, so variable names need not match the case used in the Message parameter.
    /// </summary>
    private readonly IDictionary<string, MessageItem> _mapMessages = new Dictionary<string, MessageItem>(System.StringComparer.OrdinalIgnoreCase);
    #endregion

    #region Private Methods
    private void ReplaceVariables(MessageItem item)
    {
      // The flag is set before formatting, so a cycle such as m1 referring to m2 and m2 back to m1
      // stops: the inner lookup sees the flag and takes m1's text as it stands.
      if (item.AreVariablesReplaced)
        return;

      item.AreVariablesReplaced = true;
      item.Text = item.Text.FormatVar(s =>
      {
        MessageItem varItem;
        if (_mapMessages.TryGetValue(s, out varItem))
        {
          // Referenced messages are resolved first so their own variables are already replaced
          // when inserted.
          if (!varItem.AreVariablesReplaced)
            ReplaceVariables(varItem);
          return varItem.Text;
        }

        // Names that are not messages fall back to the request parameter of that name, null if
        // absent.
        return Request.Params[s];
      });
    }
    #endregion
  }
}
