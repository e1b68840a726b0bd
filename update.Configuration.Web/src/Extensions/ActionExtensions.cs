/*
 * Serializes actions and their arguments into a channel writer as nested elements, with each
 * action writing its arguments through the argument overload. Fields that hold their default value
 * are omitted, so a reader must supply those defaults itself.
 */
using update.Configuration.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Extensions
{
    public static class ActionExtensions
    {
        public static void Feed(this Action action, IChannelWriter writer, string elementName = "action")
        {
            writer.WriteElementStart(elementName);

            writer.WriteIfNotNull("name", action.Name);
            writer.WriteIfNotNull("templateName", action.TemplateName);
            writer.WriteIfNotNull("target", action.Target);

            // An omitted id means 0, omitted flags mean None (flags are written as their integer
            // value), and an omitted state means Available.
            if (action.Id != 0)
            {
                writer.Write("id", action.Id);
            }

            if (action.Flags != ActionFlags.None)
            {
                writer.Write("flags", (int)action.Flags);
            }

            // A null argument list is written as an explicit null, which keeps it distinguishable
            // from an empty arguments array.
            if (action.Arguments == null)
            {
                writer.WriteNull("arguments");
            }
            else
            {
                writer.WriteArrayStart("arguments");
                foreach (var argument in action.Arguments)
                {
                    argument.Feed(writer);
                }
                writer.WriteArrayEnd();
            }

            if (action.State != ProcessState.Available)
            {
                writer.Write("state", action.State.ToString());
            }
            writer.WriteElementEnd();
        }

        public static void Feed(this ActionArgument argument, IChannelWriter writer)
        {
            writer.WriteElementStart("argument");
            // Name is written unconditionally, unlike the optional fields after it.
            writer.Write("name", argument.Name);
            writer.WriteIfNotNull("name2", argument.Name2);
            writer.WriteIfNotNull("value", argument.Value);
            writer.WriteIfNotNull("valueType", argument.ValueType);
            writer.WriteIfNotNull("dataProvider", argument.DataProvider);

            if (argument.Direction != ActionArgumentDirection.Input)
            {
                writer.Write("direction", argument.Direction.ToString());
            }

            // Both Value and DataSource types are left out, so the output cannot tell them apart;
            // likewise direction is omitted for Input.
            if (argument.Type != ActionArgumentType.Value && argument.Type != ActionArgumentType.DataSource)
            {
                writer.Write("type", argument.Type.ToString());
            }

            // The two booleans appear only when true, so their absence means false.
            if (argument.IsFixed)
            {
                writer.Write("isFixed", true);
            }

            if (argument.IsMandatory)
            {
                writer.Write("isMandatory", true);
            }
            
            writer.WriteElementEnd();
        }
    }
}
