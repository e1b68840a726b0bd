/*
 * Serves a process-ask configuration as a feed whose model element holds the selected unit. For
 * inquiry units the name refers to a process-continue configuration, which is loaded through the
 * continue service and converted into a process ask. For other unit types the name loads a process
 * ask directly. A name with no matching configuration raises a ConfigurationDatabaseException,
 * while no name at all yields an empty model element.
 */
using System;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Lib;
using update.Lib.Extensions;
using update.Web.Base;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Pages
{
    [PageParameters]
    public class ProcessAsk : BasePage
    {
        [PageParameter(Name = "Name", DeprecatedName = "WizardAskConfiguration")]
        public string Name { get; set; }

        [PageParameter(Name = "UnitType")]
        public UnitType UnitType { get; set; }

        protected override void OnGet()
        {
            base.OnGet();

            update.Configuration.Contracts.ProcessAsk processAsk = null;

            if (UnitType.Inquiry == UnitType)
            {
                var continueService = ConfigurationSession.GetUnitService<IProcessContinueService>();

                // Inquiry units also accept the legacy ContinueConfig request value when Name is
                // empty; Request.Params searches query string, form, cookies and server variables.
                if (String.IsNullOrEmpty(Name))
                {
                    Name = Request.Params["ContinueConfig"];
                }

                if (!String.IsNullOrEmpty(Name))
                {
                    var processContinue = continueService.GetUnit(Name);
                    
                    if (processContinue == null)
                    {
                        // Throwing here means no feed is written at all for an unknown name.
                        throw new ConfigurationDatabaseException(
                            String.Format(
                                "The 'ProcessContinue' configuration '{0}' was not found.", Name));
                    }

                    processAsk = continueService.ToProcessAsk(processContinue);
                }
            }
            else if (!String.IsNullOrEmpty(Name))
            {
                processAsk = ConfigurationSession.GetUnit<update.Configuration.Contracts.ProcessAsk>(Name);

                if (processAsk == null)
                {
                    throw new ConfigurationDatabaseException(
                        String.Format(
                            "The 'ProcessAsk' configuration '{0}' was not found.", Name));
                }
            }

            // processAsk stays null when no name was given, so the model element is written with
            // no content.
            WriteFeed(writer =>
            {
                writer.WriteElementStart("model");

                if (processAsk != null)
                {
                    processAsk.Feed(writer);
                }

                writer.WriteElementEnd();
            });
        }
    }
}
