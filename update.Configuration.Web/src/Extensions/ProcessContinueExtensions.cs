/*
 * Serializes a process-continue prompt and its options as nested elements. Each option is written
 * through the option overload below it.
 */
using update.Configuration.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Extensions
{
    public static class ProcessContinueExtensions
    {
        public static void Feed( this ProcessContinue processContinue, IChannelWriter writer )
        {
            writer.WriteElementStart( "processContinue" );
            writer.Write( "unitId", processContinue.UnitId );
            writer.WriteIfNotNull( "name", processContinue.Name );
            writer.WriteIfNotNull( "displayText", processContinue.DisplayText );
            if (processContinue.Options != null)
            {
                writer.WriteArrayStart( "options" );
                foreach (ProcessContinueOption option in processContinue.Options)
                {
                    // Null entries are skipped, so the array holds only the options that exist.
                    if (option != null)
                        option.Feed( writer );
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }

        public static void Feed( this ProcessContinueOption option, IChannelWriter writer )
        {
            writer.WriteElementStart( "processContinueOption" );
            writer.Write( "nr", option.Nr );
            writer.Write( "sortNr", option.SortNr );
            writer.WriteIfNotNull( "text", option.Text );
            // action is written even when it is null, while text is left out when null.
            writer.Write( "action", option.Action );
            writer.WriteElementEnd();
        }
    }
}
