/*
 * Builds a Process from a legacy WizardProcess by copying its identity fields, marking it with the
 * compatibility flag and Completed state, and resolving the headline to a text id through the
 * session's configuration. A positive initial event moves the start step to that event's target,
 * and a parseable help id becomes a help text entry.
 */
namespace update.Configuration.UnitServices.LegacyWizardConversion
{
  using System;
  using Contracts;
  using Contracts.Services;
  using L = update.Configuration.Lib.TextTools;
  using L3 = update.Lib.Extensions;
  using update.Configuration.Extensions;
  using System.Linq;

  internal class LegacyProcessConverter
  {
    private readonly IConfigurationSession _configurationSession;

    private LegacyProcessConverter(IConfigurationSession configurationSession)
    {
      _configurationSession = configurationSession;
    }
    
    /// <summary> Initializes a new instance of the <see cref="LegacyProcessConverter"/> class. </summary>
    public LegacyProcessConverter(IConfigurationSession configurationSession, WizardProcess legacyProcess)
      : this(configurationSession)
    {
      this.LegacyProcess = legacyProcess;
    }

    protected WizardProcess LegacyProcess { get; set; }

    /// <summary> Converts a 'WizardProcess'-legacy instance to a 'Process'-instance. </summary>
    /// <returns>
    /// Returns the instance converted to a 'Process'.
    /// </returns>
    public Process Convert()
    {
      WizardProcess legacy = this.LegacyProcess;

      Process process = new Process
      {
        UnitId = legacy.UnitId,
        Name = legacy.Name,
        Description = legacy.Description,
        StepName = legacy.StartStepName,
        Flags = ProcessFlags.CompatibilityFlag,
        Header = L.TextEntryToTextId(_configurationSession.Configuration, legacy.Headline),
        UnitType = UnitType.Process,
        State = ProcessState.Completed
      };

      // The legacy start step is loaded through the wizard-step service, and the event whose Nr
      // equals InitialEvent is picked; First throws if no event matches.
      if (legacy.InitialEvent > 0)
      {
        WizardStep startStep = this._configurationSession
          .GetUnitService<IWizardStepService>()
          .GetUnit(legacy.StartStepName);

        WizardEvent @event = startStep
          .Events
          .First(e => e.Nr == legacy.InitialEvent);

        // The process then begins at the step the initial event leads to, not at the legacy start
        // step.
        process.StepName = @event.NextStep;
      }
      else
      {
        process.StepName = legacy.StartStepName;
      }

      string textgroup;
      int textId;
      // If the help id doesn't parse, HelpText stays unset.
      if (L.TryParseTextId(legacy.HelpId, out textgroup, out textId))
      {
        TextGroup group = L.GetTextGroup(_configurationSession.Configuration, textgroup);
        // If the text group isn't found, the uid uses -1 as the group id with the parsed text id.
        process.HelpText = new TextEntry
          {
            TextUid = new TextUid(group != null ? group.UnitId : -1, textId)
          };
      }

      return process;
    }
  } 
}
