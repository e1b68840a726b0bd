using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Units;
using update.Configuration.Web.Extensions;
using update.Lib.Contracts.Xml;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Json.Serialization;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Channels
{
  /// <summary>
  /// %Channel for forms
  /// </summary>
  [Channel]
  public class FormChannel : Channel
  {
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class Form
        : IConvertibleToConfiguration<Contracts.Form>
    {
      /// <summary>
      /// Creates a new Form instance
      /// </summary>
      public Form()
      {
        this.UnitId = -1;
      }

      /// <summary>
      /// Gets or sets the unique identifier of the unit
      /// </summary>
      /// <value>The unit id.</value>
      public int UnitId { get; set; }

      /// <summary>
      /// Gets or sets the name of the unit.
      /// </summary>
      /// <value>
      /// The name.
      /// </value>
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets the items of the form.
      /// </summary>
      /// <value>
      /// The items.
      /// </value>
      [System.Xml.Serialization.XmlArrayItem("Item")]
      public FormItem[] Items { get; set; }

      /// <summary>
      /// Gets or sets the form events.
      /// </summary>
      /// <value>
      /// The form events.
      /// </value>
      [System.Xml.Serialization.XmlArrayItem("Item")]
      public FormEvent[] Events { get; set; }

      /// <summary>
      /// Gets or sets the css style definitions for the form.
      /// </summary>
      /// <value>
      /// The css.
      /// </value>
      [System.Xml.Serialization.XmlArrayItem("Item")]
      public IDictionary<string, string> Css { get; set; }

      /// <summary>
      /// Gets or sets the attribute definitions of the form.
      /// </summary>
      /// <value>
      /// The attr.
      /// </value>
      [System.Xml.Serialization.XmlArrayItem("Item")]
      public IDictionary<string, string> Attr { get; set; }

      /// <summary>
      /// Gets or sets the options of the form.
      /// </summary>
      /// <value>
      /// The options.
      /// </value>
      public update.Lib.Web.Json.Serialization.JsonObject Options { get; set; }

      /// <summary>
      /// Converts this instance to configuration.
      /// </summary>
      public Contracts.Form ToConfiguration()
      {
        Contracts.Form form = new Contracts.Form();

        form.UnitId = this.UnitId;
        form.Name = this.Name;
        form.StyleAttributes = ToFormAttributes(this.Css).ToArrayOrNull();
        form.DomElementAttributes = ToFormAttributes(this.Attr).ToArrayOrNull();
        form.Options = ToXml(this.Options, "Options");
        form.Items = ToConfigurationArray(this.Items);
        form.Events = ToConfigurationArray(this.Events);

        return form;
      }
    }

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FormItem
      : IConvertibleToConfiguration<Contracts.FormItem>
    {
      /// <summary>
      /// Creates a new FormItem instance
      /// </summary>
      public FormItem()
      {
        this.ProcessId = -1;
      }

      public string ItemId { get; set; }
      public Contracts.FormItemType ItemType { get; set; }
      public string Type { get; set; }
      public int ProcessId { get; set; }
      public update.Lib.Web.Json.Serialization.JsonObject Options { get; set; }
      public update.Lib.Web.Json.Serialization.JsonObject Binding { get; set; }

      [System.Xml.Serialization.XmlArrayItem("Item")]
      public IDictionary<string, string> Css { get; set; }

      [System.Xml.Serialization.XmlArrayItem("Item")]
      public IDictionary<string, string> Attr { get; set; }

      [System.Xml.Serialization.XmlArrayItem("Item")]
      public FormEvent[] Events { get; set; }

      /// <summary>
      /// Converts this instance to configuration.
      /// </summary>
      public Contracts.FormItem ToConfiguration()
      {
        return new Contracts.FormItem
        {
          ItemId = this.ItemId,
          ItemType = this.ItemType,
          Type = this.Type,
          ProcessId = this.ProcessId,
          Options = ToXml(this.Options, "Options"),
          Binding = ToXml(this.Binding, "Binding"),
          StyleAttributes = ToFormAttributes(this.Css).ToArrayOrNull(),
          DomElementAttributes = ToFormAttributes(this.Attr).ToArrayOrNull(),
          Events = ToConfigurationArray(this.Events)
        };
      }
    }

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FormEvent
      : IConvertibleToConfiguration<Contracts.FormEvent>
    {
      public string EventName { get; set; }
      public Contracts.FormEventHandlerType HandlerType { get; set; }
      public string Handler { get; set; }

      public Contracts.FormEvent ToConfiguration()
      {
        return new Contracts.FormEvent
        {
          EventName = this.EventName,
          Handler = this.Handler,
          HandlerType = this.HandlerType
        };
      }
    }

    /// <summary>
    /// Saves the specified form.
    /// </summary>
    /// <param name="writer">The writer.</param>
    /// <param name="form">The form.</param>
    /// <param name="historyInfo">The history info.</param>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="form"/> is <c>null</c>.</exception>
    [ChannelMethod, InvalidateCacheOutput(MethodName = nameof(Get), ChannelType = typeof(FormChannel))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer")]
    public void Save(IChannelWriter writer, Form form, UnitHistoryInfo historyInfo = null)
    {
      if (form == null)
      {
        throw new ArgumentNullException(nameof(form));
      }

      this.Session.GetUnitService<IFormService>().UpdateUnit(form.ToConfiguration(), historyInfo);
    }

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FormGetOptions
    {
      /// <summary>
      /// Creates a new FormGetOptions instance
      /// </summary>
      public FormGetOptions()
      {
        this.Target = FormFeedTarget.View;
      }

      /// <summary>
      /// Gets or sets the target of the feed.
      /// </summary>
      /// <value>
      /// The feed target.
      /// </value>
      public FormFeedTarget Target { get; set; }

      /// <summary>
      /// Gets or sets the name of the form.
      /// </summary>
      /// <value>
      /// The name of the form.
      /// </value>
      public string FormName { get; set; }

      /// <summary>
      /// Gets or sets the process state.
      /// </summary>
      /// <value>
      /// The state of the process.
      /// </value>
      public Contracts.ProcessState ProcessState { get; set; }
    }

    [ChannelMethod]
    [CacheOutput(ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true)]
    public void Get(IChannelWriter writer, FormGetOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException(nameof(options));
      }

      string formName = options.FormName;
      if (formName == null)
      {
        throw new ArgumentException("formName must not be null", nameof(options));
      }

      IFormService service = Session.GetUnitService<IFormService>();

      UnitLookupOptions lookupOptions = new UnitLookupOptions(options.ProcessState);

      Contracts.Form form = service.GetUnit(UnitName.Create(UnitType.Form, formName), lookupOptions);
      if (form != null)
      {
        form.Feed(this.Configuration, writer, "form", options.Target);
      }
    }

    [ChannelMethod]
    public void GetLegacy(IChannelWriter writer, string formName)
    {
      LegacyForm form = this.Session.GetUnit<LegacyForm>(formName);
      if (form != null)
      {
        form.Feed(writer, "Form");
      }
      else
      {
        Log.Current.Warning(LogFacilities.Default, String.Format(System.Globalization.CultureInfo.InvariantCulture, "Form '{0}' does not exist.", formName));
      }
    }

    static readonly IEnumerable<FormAttribute> _emptyAttributes = new FormAttribute[0];

    static IEnumerable<FormAttribute> ToFormAttributes(IEnumerable<KeyValuePair<string, string>> pairs)
    {
      if (pairs != null)
      {
        return pairs.Select(pair => new FormAttribute { Key = pair.Key, Value = pair.Value });
      }
      else
      {
        return _emptyAttributes;
      }
    }

    static T[] ToConfigurationArray<T>(IEnumerable<IConvertibleToConfiguration<T>> enumerable)
        where T : class
    {
      if (enumerable != null)
      {
        return enumerable.Select(item => item.ToConfiguration()).ToArray();
      }

      return null;
    }

    private static RawXmlString ToXml(update.Lib.Web.Json.Serialization.JsonObject value, string name)
    {
      if (value != null)
      {
        return new RawXmlString(value.ToXmlString(name));
      }
      return null;
    }

    private interface IConvertibleToConfiguration<out T>
        where T : class
    {
      T ToConfiguration();
    }
  }
}
