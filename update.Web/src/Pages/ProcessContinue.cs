/*
 * Loads the process-continue configuration named by the required Name parameter and writes it
 * inside a processContinue element of the feed. A name with no matching configuration raises a
 * ConfigurationDatabaseException before anything is written.
 */
using System;
using update.Configuration;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Lib;
using update.Web.Base;

namespace update.Web.Pages
{
    [PageParameters]
    public class ProcessContinue : BasePage
    {
        /// <summary>
        /// The older ContinueConfig parameter name is still accepted for this value.
        /// </summary>
        [PageParameter(Name = "Name", DeprecatedName = "ContinueConfig", Required = true)]
        public string Name { get; set; }

        protected override void OnGet()
        {
            base.OnGet();

            var processContinue = ConfigurationSession.GetUnit<update.Configuration.Contracts.ProcessContinue>(Name);

            if (processContinue == null)
            {
                throw new ConfigurationDatabaseException(
                    String.Format(
                        "The 'ProcessContinue' configuration '{0}' was not found.", Name));
            }

            WriteFeed(writer =>
            {
                writer.WriteElementStart("processContinue");
                processContinue.Feed(writer);
                writer.WriteElementEnd();
            });
        }
    }
}
