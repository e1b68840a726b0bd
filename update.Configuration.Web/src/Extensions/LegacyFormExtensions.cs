/*
 * Serializes a legacy form tree with the shape form, tabs, rows, cells. Forms, tabs and rows are
 * written as named elements, but cells are written as positional arrays. A null collection still
 * produces its array, which is then empty, so readers always find tabs, rows, cells and children.
 * Child forms are written inline with fewer members, and their own children are not followed.
 */
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Web.Extensions
{
    public static class LegacyFormExtensions
    {
        public static void Feed( this LegacyFormCell cell, IChannelWriter writer )
        {
            // This cell array holds 14 unnamed values in a fixed order, and readers depend on the
            // position of each one. Inserting or reordering a value moves every value after it.
            writer.WriteArrayStart( "Cell" );
            writer.Write( cell.CellId );
            writer.Write( cell.Label.GetText() );
            writer.Write( cell.Func );
            writer.Write( cell.ValueName );
            writer.Write( cell.FieldType );
            writer.Write( cell.ColSpan );
            writer.Write( cell.Hook );
            writer.Write( cell.Flags );
            writer.Write( cell.Attributes );
            writer.Write( cell.QueryString );
            writer.Write( cell.ItemAttributes );
            writer.Write( cell.AddInfo1 );
            writer.Write( cell.AddInfo2 );
            // An empty string holds the last position when there is no control class.
            writer.Write( cell.ControlClass != null ? cell.ControlClass.ClassName : string.Empty );
            writer.WriteArrayEnd();
        }

        public static void Feed( this LegacyFormRow row, IChannelWriter writer )
        {
            writer.WriteElementStart( "Row" );
            writer.Write( "rowId", row.RowId );
            writer.Write( "attributes", row.Attributes );
            // The array is opened even when Cells is null, so the reader gets an empty array.
            writer.WriteArrayStart( "cells" );
            if (row.Cells != null)
            foreach (LegacyFormCell cell in row.Cells)
            {
                cell.Feed(writer);
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        public static void Feed( this LegacyFormTab tab, IChannelWriter writer )
        {
            writer.WriteElementStart( "Tab" );
            writer.Write( "tabId", tab.TabId );
            writer.WriteIfNotNull( "label", tab.Label );
            writer.Write( "attributes", tab.Attributes );
            // colSpan is always written as 0, whatever the tab holds.
            writer.Write( "colSpan", 0 );
            writer.WriteArrayStart( "rows" );
            if (tab.Rows != null)
            foreach (LegacyFormRow row in tab.Rows)
            {
                row.Feed(writer);
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }
        
        public static void Feed( this LegacyForm form, IChannelWriter writer, string @namespace )
        {
            // The caller's @namespace becomes the name of the root element.
            writer.WriteElementStart( @namespace );
            writer.Write( "unitId", form.UnitId );
            writer.Write( "name", form.Name );
            writer.Write( "formType", form.FormType );
            writer.Write( "hook", form.Hook );
            writer.Write( "width", form.Width );
            writer.Write( "height", form.Height );
            writer.WriteArrayStart( "tabs" );
            if (form.Tabs != null)
            foreach (LegacyFormTab tab in form.Tabs)
            {
                tab.Feed(writer);
            }
            writer.WriteArrayEnd();
            writer.WriteArrayStart( "children" );
            if (form.Children != null)
            foreach (LegacyForm childForm in form.Children)
            {
                // Each child form gets only unitId, name, hook and tabs, and its Children are not
                // written, so nesting stops at one level.
                writer.WriteElementStart( "Form" );
                writer.Write( "unitId", childForm.UnitId );
                writer.Write( "name", childForm.Name );
                writer.Write( "hook", childForm.Hook );
                writer.WriteArrayStart( "tabs" );
                if (childForm.Tabs != null)
                foreach (LegacyFormTab tab in childForm.Tabs)
                {
                    tab.Feed(writer);
                }
                writer.WriteArrayEnd();
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }
    }
}
