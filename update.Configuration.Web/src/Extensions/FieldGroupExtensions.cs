/*
 * Writes field controls to an IChannelWriter as a control element holding its identity, a flat
 * attribute object, its panels and its sort fields. Panels nest through their children and hand
 * the edit mode down to each field. Each field's attribute list comes from
 * FieldInfoExtensions.GetFieldAttributes for that mode. Values at their defaults are left out:
 * panel state Show, display type Normal, link id -1 and width 0 or below. A reader must therefore
 * assume those defaults when a key is missing.
 */
namespace update.Configuration.Web.Extensions
{
	using update.Configuration.Contracts;
	using update.Configuration.Extensions;
	using update.Web.Base.Contracts.Channels;
	using update.Web.Base.Extensions;

	public static class FieldGroupExtensions
	{
		public static void Feed(this FieldControl control, IChannelWriter writer, string namespaceName, EditModes editMode)
		{
			writer.WriteElementStart(namespaceName);
			writer.Write("unitId", control.UnitId);
			writer.Write("configurationId", control.ConfigurationId);
			// The control's UnitName and UnitSubName go out under the keys "fieldGroupName" and
			// "fieldControlType".
			writer.Write("fieldGroupName", control.UnitName);
			writer.Write("fieldControlType", control.UnitSubName);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "description", control.Description);
			writer.Write("infoAreaId", control.InfoAreaId);
			// Control attributes form one object whose property names are the attribute keys, and
			// nothing is written when there are none.
			control.FeedAttributes(writer, "attributes");
			if (control.Panels != null)
			{
				writer.WriteArrayStart("panels");
				foreach (FieldPanel panel in control.Panels)
				{
					// The edit mode is passed through every panel level, so each field's
					// attributes are chosen for the same mode.
					panel.Feed(writer, editMode);
				}
				writer.WriteArrayEnd();
			}
			if (control.SortFields != null)
			{
				writer.WriteArrayStart("sortFields");
				foreach (SortField sortField in control.SortFields)
				{
					sortField.Feed(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this FieldPanel panel, IChannelWriter writer, EditModes editMode)
		{
			writer.WriteElementStart("panel");
			writer.Write("id", panel.Id);
			ChannelWriterExtensions.WriteIfNotNull(writer, "label", panel.Label);
			writer.Write("name", panel.Name);
			if (!string.IsNullOrEmpty(panel.Type))
			{
				writer.Write("type", panel.Type);
			}
			// state is written as an integer only when it differs from Show, and displayAs is
			// written as a name only when it differs from Normal; collapsed is always written.
			if (panel.State != ProcessState.Show)
			{
				writer.Write("state", (int)panel.State);
			}
			if (panel.DisplayAs != FieldPanelDisplayType.Normal)
			{
				writer.Write("displayAs", panel.DisplayAs.ToString());
			}
			writer.Write("collapsed", panel.Collapsed);
			// The fields, attributes and children arrays appear only when they are non-empty, and
			// children recurse through this same method.
			if (panel.Fields != null && panel.Fields.Length != 0)
			{
				writer.WriteArrayStart("fields");
				foreach (FieldInfo field in panel.Fields)
				{
					field.Feed(writer, editMode);
				}
				writer.WriteArrayEnd();
			}
			if (panel.Attributes != null && panel.Attributes.Length != 0)
			{
				writer.WriteArrayStart("attributes");
				foreach (FieldPanelAttribute attribute in panel.Attributes)
				{
					attribute.Feed(writer);
				}
				writer.WriteArrayEnd();
			}
			if (panel.Children != null && panel.Children.Length != 0)
			{
				writer.WriteArrayStart("children");
				foreach (FieldPanel child in panel.Children)
				{
					child.Feed(writer, editMode);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		/// <summary>
		/// When no edit mode is given, -1 is passed to GetFieldAttributes; the same value marks an
		/// attribute without an edit mode in FieldAttribute.Feed.
		/// </summary>
		public static void Feed(this FieldInfo field, IChannelWriter writer, EditModes editMode = (EditModes)(-1))
		{
			writer.WriteElementStart("field");
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "alias", field.Alias);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "infoAreaId", field.InfoAreaId);
			writer.Write("fieldId", field.FieldId);
			// A linkId of -1 is omitted, as are widths of zero or less.
			if (field.LinkId != -1)
			{
				writer.Write("linkId", field.LinkId);
			}
			ChannelWriterExtensions.WriteIfNotNull(writer, "label", field.Label);
			if (!string.IsNullOrEmpty(field.Function))
			{
				writer.Write("function", field.Function);
			}
			if (field.Width > 0)
			{
				writer.Write("width", field.Width);
			}
			ChannelWriterExtensions.WriteIfNotNull(writer, "toolTip", field.ToolTip);
			writer.Write("nr", field.Nr);
			var attributes = FieldInfoExtensions.GetFieldAttributes(field, editMode);

			// The attributes array is opened even when GetFieldAttributes yields no entries.
			writer.WriteArrayStart("attributes");
			foreach (FieldAttribute attribute in attributes)
			{
				attribute.Feed(writer);
			}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}

		public static void Feed(this FieldAttribute attribute, IChannelWriter writer)
		{
			// An attribute with no edit mode and no extra info is written in short form, as its
			// bare integer id. Otherwise it becomes a "FieldAttribute" object with editMode (when
			// set), key, and value (when set). For example, id 7 alone gives 7, while id 7 with
			// mode 2 and info "x" gives editMode 2, key 7 and value "x", so one array can mix
			// numbers and objects.
			if ((int)attribute.EditMode == -1 && attribute.AdditionalInfo == null)
			{
				writer.Write((int)attribute.AttributeId);
			}
			else
			{
				writer.WriteElementStart("FieldAttribute");
				if ((int)attribute.EditMode != -1)
				{
					writer.Write("editMode", (int)attribute.EditMode);
				}
				writer.Write("key", (int)attribute.AttributeId);
				if (attribute.AdditionalInfo != null)
				{
					writer.Write("value", attribute.AdditionalInfo);
				}
				writer.WriteElementEnd();
			}
		}

		public static void Feed(this FieldPanelAttribute attribute, IChannelWriter writer)
		{
			writer.WriteElementStart("PanelAttribute");

			// Panel attributes always take the object form; editMode is dropped when it is -1, and
			// valueType when it is empty.
			if ((int)attribute.EditMode != -1)
			{
				writer.Write("editMode", (int)attribute.EditMode);
			}
			writer.Write("key", attribute.Key);
			writer.Write("value", attribute.Value);

			if (!string.IsNullOrEmpty(attribute.ValueType))
			{
				writer.Write("valueType", attribute.ValueType);
			}
			writer.WriteElementEnd();
		}

		public static void FeedAttributes(this FieldControl control, IChannelWriter writer, string namespaceName)
		{
			// Nothing is written, not even an empty element, when the control or its attribute
			// list is null.
			if (control == null || control.Attributes == null)
			{
				return;
			}
			writer.WriteElementStart(namespaceName);
			foreach (FieldControlAttribute attribute in control.Attributes)
			{
				// Each key becomes a property name, written in list order.
				writer.Write(attribute.Key, attribute.Value);
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this SortField sortField, IChannelWriter writer)
		{
			writer.WriteElementStart("SortField");
			writer.Write("infoAreaId", sortField.InfoAreaId);
			writer.Write("linkId", sortField.LinkId);
			writer.Write("fieldId", sortField.FieldId);
			writer.Write("ascending", sortField.Ascending);
			writer.WriteElementEnd();
		}
	}
}
