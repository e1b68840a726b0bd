namespace update.Configuration.UnitServices.LegacyWizardConversion
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using C = update.Configuration.Contracts;
  using L = update.Lib;
  using update.Lib.Extensions;
  using update.Configuration.Extensions;
  using Contracts;
  using Contracts.Services;

  /// <summary> Provides methods required to convert legacy wizard process steps. </summary>
  internal sealed class LegacyProcessStepConverter
  { 
    private readonly IConfigurationSession _configurationSession; 
    
    /// <summary>  The pattern used to identify input arguments. </summary>
    private static readonly Regex _rexInputArguments =
      new Regex(@"^inargs\[([0-9]+)\]$", RegexOptions.Singleline);

    /// <summary> The pattern used to identify output arguments. </summary>
    private static readonly Regex _rexOutputArguments =
      new Regex(@"^outargs\[([0-9]+)\]$", RegexOptions.Singleline);

    /// <summary> The pattern used to identify placeholders. </summary>
    private static readonly Regex _rexPlaceholders = new Regex(@"^\{([^\}]+)\}$", RegexOptions.Singleline);

    /// <summary> 
    /// Represents the name of the invisible processpage used to propagate the wizard step arguments. 
    /// </summary>
    public const string NopPage = "$nop";

    /// <summary> Provides constants for predefined wizard parameter numbers. </summary>
    public const int WizardParameterEvent = 0;

    /// <summary> Provides constants for predefined wizard parameter numbers. </summary>
    public const int WizardParameterJavaScript = -9997;

    /// <summary> Provides constants for predefined wizard parameter numbers. </summary>
    public const int WizardParameterNoValue = -9998;

    /// <summary> Initializes a new instance of the <see cref="LegacyProcessStepConverter"/> class. </summary> 
    private LegacyProcessStepConverter(IConfigurationSession configurationSession)
    {
      _configurationSession = configurationSession;
    }

    /// <summary> Initializes a new instance of the <see cref="LegacyProcessStepConverter"/> class. </summary>
    public LegacyProcessStepConverter(IConfigurationSession configurationSession, WizardStep legacyStep)
      : this(configurationSession)
    {
      this.LegacyStep = legacyStep;
    }

    private WizardStep LegacyStep { get; set; }

    private WizardStep LegacySubStep { get; set; }

    public string Arguments { get; set; }

    /// <summary> Converts a 'WizardStep'-legacy instance to a 'C.ProcessStep'-instance. </summary>
    /// <returns>
    /// Returns the instance converted to a 'C.ProcessStep'.
    /// </returns>
    public C.ProcessStep Convert()
    {
      WizardStep legacyStep = this.LegacyStep;

      if (!string.IsNullOrEmpty(legacyStep.SubStepName))
      {
        this.LegacySubStep = this.GetStep(legacyStep.SubStepName);
      }

      ProcessStep step = new ProcessStep
      {
        Name = legacyStep.Name,
        UnitId = legacyStep.UnitId,
        UnitType = UnitType.ProcessStep,
        HelpText = legacyStep.DisplayText,
        Description = legacyStep.Description,
        Flags = ProcessStepFlags.CompatibilityFlag
      };

      bool flag = false;

      if (this.LegacySubStep != null && legacyStep.Action != null)
      {
        if (legacyStep.Conditions != null && legacyStep.Conditions.Length != 0)
        {
          throw new NotSupportedException(
            string.Format(
              CultureInfo.InvariantCulture,
              "Failed to convert wizard step '{0}'! Conversion of wizard steps having sub-steps, actions "
              + "and conditions is not supported.",
              legacyStep.Name));
        }

        // Suspend invocation of action part during event dispatch?
        if (this.Arguments == null)
        {         
          // For event processing create a dummy dispatcher-containing-post-execution-method
          // Post-processing isn't supported yet for uloads => Simulate by execution reference
          // any array element (IA is array => exc. with ignored error) of uload.
          step.Action = this.BuildSubStepAction(); 
          // A single unconditional dispatcher routes to the "@action" variant of this step and
          // copies the inputs to the outputs on the way.
          step.Dispatchers = new ProcessStepDispatcher[]
          {
            new ProcessStepDispatcher
            {
              ExpressionType = "text/javascript",
              Expression = "true",
              StepName = step.Name + "@action", // '@action' marks 'invoke action' during event dispatch.
              Action = this.CreateCopyInToOutAction()
            }
          };
        }
        else
        {
          // Only the "action" argument is supported in the sub-step-plus-action case; the name
          // suffix below must match the "@action" step name the dispatcher targets.
          L.Assumes.IsTrue(this.Arguments == "action"); // Only support 'action'
          // The suffix makes this converted step the target of the "@action" dispatcher emitted
          // when the same legacy step is converted without arguments.
          step.Name += "@" + this.Arguments;
          step.Action = this.Convert(legacyStep.Action);
          // Tells the event conversion to read negative parameters from "$in", because the action
          // runs after the copy-in-to-out dispatch.
          flag = true;
        }        
      }
      else if (this.LegacySubStep != null)
      {
        step.Action = this.BuildSubStepAction();
      }
      else
      {
        step.Action = this.Convert(legacyStep.Action);
      }

      // Dispatchers already set in the sub-step-without-arguments branch are kept, so legacy
      // events are only converted when nothing has filled the dispatcher list yet.
      if (step.Dispatchers == null && legacyStep.Events != null)
      {
        List<ProcessStepDispatcher> dispatchers = new List<ProcessStepDispatcher>();
        foreach (WizardEvent @event in legacyStep.Events)
        {
          dispatchers.Add(this.Convert(@event, flag));
        }
        step.Dispatchers = dispatchers.ToArray();
      }

      // Conditional = Upload + Dispatch
      if (legacyStep.Conditions != null)
      {
        // Convert dispatch portion into dispatchers ...
        if (this.Arguments == null)
        {
          // With no arguments, the conditions become dispatchers to the "@Nr" and "@default"
          // variants and the step itself has no action. The action is cleared only after
          // ConvertDispatcher has seen it, because that method adds the default dispatcher only
          // when an action exists.
          step.Dispatchers = this.ConvertDispatcher(step, legacyStep.Conditions).ToArray();
          step.Action = null;
        }
        else
        {
          if (this.Arguments != "default")
          {
            // Use action from corresponding condition (by Nr.)
            Int32 conditionNr;
            // Any argument other than "default" must be a condition number such as "2", which
            // selects the "@2" variant built by ConvertDispatcher.
            if (!Int32.TryParse(this.Arguments, out conditionNr))
            {
              throw new InvalidOperationException(
                string.Format(
                  CultureInfo.CurrentCulture,
                  "Failed to migrate wizard condition! Invalid converter arguments '{0}'",
                  this.Arguments));
            }
            // Returns null when no condition has this number, which leaves the step without an
            // action.
            step.Action = this.Convert(GetConditionAction(conditionNr, legacyStep.Conditions));
          }
          // The name becomes, for example, "Step@2" or "Step@default" and must match the
          // dispatcher StepName built in ConvertDispatcher.
          step.Name += "@" + this.Arguments;
        }
      }

      return step;
    }

    /// <summary> 
    /// Gets the step designated by the specified name. Returns 'null' for non existent steps.
    /// </summary>
    public WizardStep GetStep(string stepName)
    {
      // "BACK", "0" and empty names give null, so callers treat them as having no target step.
      return string.IsNullOrEmpty(stepName) 
        || stepName == "BACK" // Privileged target - denotes move backwards.
        || stepName == "0" // No real target - denotes return from wizard.
        ? null
        : this._configurationSession.GetUnitService<IWizardStepService>().GetUnit(stepName);
    }

    /// <summary> Gets a string representing a valid JavaScript argument getter expression. </summary>
    /// <param name="nr"> ... < 0 = Output arg. nr.; 0 reserved, > 0 = input arg. nr.. </param>
    /// <param name="step"> 
    /// Specifies the step the argument belongs to. When omitted, the main step is referenced.
    /// </param>
    public string GetArgumentGetter(int nr, WizardStep step = null)
    {
      Func<int, string> fAnr;
      Func<int, string> fName;

      if (step == null)
      {
        fAnr = this.GetArgumentNameOrDefault;
        fName = this.GetArgumentName;
      }
      else
      {
        fAnr = anr => GetArgumentNameOrDefault(anr, step);
        fName = anr => GetArgumentName(anr, step);
      }

      // Output arguments use the resolved name only and have no "outN" fallback.
      if (nr < 0)
      {
        // Output argument => '$' singleton retrieval sufficient, no fall back required.
        return string.Format(
          CultureInfo.InvariantCulture,
          "$.get('{0}')",
          fAnr(nr));
      }

      string name = fName(nr);
      // Only reached when nr >= 0, so altName is always "inN"; for example nr 3 gives "in3".
      string altName = nr >= 0 ? "in" + nr : "out" + (-nr);

      // With a legacy name such as "Company", this gives "$.get('Company') || $.get('in3')", so a
      // value stored under the generic name still resolves.
      return name == null
          ? string.Format(
            CultureInfo.InvariantCulture,
            "$.get('{0}')",
            altName)
        : string.Format(
            CultureInfo.InvariantCulture,
            "$.get('{0}') || $.get('{1}')",
            name,
            altName);
    }

    /// <summary> Resolves dynamically created legacy arg-names. </summary>
    public string GetArgumentNameOrDefault(int nr)
    {
      string name = this.GetArgumentName(nr);
      if (name == null)
      {
        name = (nr < 0 ? ("out" + -nr) : ("in" + nr));
      }
      return name;
    }

    /// <summary> Resolves legacy argument-name. </summary>
    public string GetArgumentName(int nr)
    {
      // Output arguments are resolved against the sub-step when there is one, because the sub-step
      // produces the outputs.
      if (nr < 0 && this.LegacySubStep != null)
      {
        return GetArgumentName(nr, this.LegacySubStep);
      }
      return GetArgumentName(nr, this.LegacyStep);
    }

    /// <summary> Creates a 'copyInToOut' accessor action. </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InTo")]
    private C.Action CreateCopyInToOutAction()
    {
      C.Action action = new C.Action
        {
          // WORKAROUND: Page does nothing => hence basically serves as transparent 'copyInToOut'
          TemplateName = NopPage, 
          Target = null,
          Flags = ActionFlags.None,
          State = ProcessState.Completed
        };

      List<ActionArgument> args = new List<ActionArgument>();
      // The first pass takes only the main step's input arguments (Nr > 0) and reads them from
      // "$in".
      WizardStep curOrSubStep = this.LegacyStep;

      if (curOrSubStep.Arguments != null)
      {
        foreach (WizardArgument arg in curOrSubStep.Arguments)
        {
          if (arg.Nr > 0)
          {
            string argName = this.GetArgumentNameOrDefault(arg.Nr);
            args.Add(new ActionArgument
            {
              Name = argName,
              DataProvider = "$in",
              Direction = ActionArgumentDirection.Named,
              Type = ActionArgumentType.Evaluable,
              Value = this.GetArgumentGetter(arg.Nr)
            });
          }
        }
      }

      // The second pass takes only the sub-step's output arguments (Nr < 0) and reads them from
      // "$step".
      curOrSubStep = this.LegacySubStep;
      if (curOrSubStep != null && curOrSubStep.Arguments != null)
      {
        foreach (WizardArgument arg in curOrSubStep.Arguments)
        {
          if (arg.Nr < 0)
          {
            string argName = this.GetArgumentNameOrDefault(arg.Nr);
            args.Add(new ActionArgument
            {
              Name = argName,
              DataProvider = "$step",
              Direction = ActionArgumentDirection.Named,
              Type = ActionArgumentType.Evaluable,
              Value = this.GetArgumentGetter(arg.Nr)
            });
          }
        }
      }

      // Yields null rather than an empty array when neither step declares any matching arguments.
      action.Arguments = args.ToArrayOrNull();

      return action;
    }

    /// <summary> Converts a 'WizardEvent'-legacy instance to a 'ProcessStepDispatcher'-instance. </summary>
    /// <returns>
    /// Returns the instance converted to a 'ProcessStepDispatcher'.
    /// </returns>
    private ProcessStepDispatcher Convert(WizardEvent @event, bool getOutputFromInput)
    {
      C.Action action = null;
      WizardStep nextStep = null;

      string nextStepName = @event.NextStep;
      // An empty next step or "0" means return from the wizard, so the dispatcher targets
      // "$return" and there is no target step.
      bool isReturnToCaller = string.IsNullOrEmpty(nextStepName) || nextStepName == "0";
      if (isReturnToCaller)
      {
        nextStepName = "$return";
      }
      else
      {
        nextStep = this.GetStep(@event.NextStep);
      }

      if (@event.Parameter != null)
      {
        IEnumerable<ActionArgument> actionArguments = this.ConvertActionArguments(@event.Parameter, isReturnToCaller, nextStep, getOutputFromInput);

        action = new C.Action
        {
          Arguments = actionArguments.ToArray(),
          State = ProcessState.Completed,
          TemplateName = NopPage
        };
      }

      // Compatibility mode: Always true when no wizard action AND just a single event: 
      //                     Need to set '$-copyIntoOut=0' using default action after transition.
      // Sub-Steps: Always true for upload steps => never evaluate characteristic.
      string expression;
      // With a sub-step, or with a single event, event 1 fires unconditionally when the step has
      // no action of its own; every other case compares the command.
      if (this.LegacySubStep != null || this.LegacyStep.Events.Length == 1)
      {
        if (@event.Nr == 1 && this.LegacyStep.Action == null)
        {
          expression = "true"; // unconditional firing
        }
        else
        {
          expression = this.CreateEventDispatcherExpression(@event);
        }
      }
      else
      {
          expression = this.CreateEventDispatcherExpression(@event);
      }

      return new ProcessStepDispatcher
        {
          StepName = nextStepName,
          DataProvider = "$step",
          ExpressionType = "text/javascript",
          Expression = expression,
          Action = action,
          Text = @event.ResultText
        };
    }

    /// <summary> Converts action arguments. </summary>
    private IEnumerable<ActionArgument> ConvertActionArguments(
      IEnumerable<WizardParameter> parameters,
      bool isReturnToCaller,
      WizardStep targetStep,
      bool getOutputFromInput)
    {
      if (parameters != null)
      {
        // Convert outgoing legacy's target-resident parameter values
        // $-targetResidentValues => $-local => $-outgoingLocalValues ... engine: updateValues(outgoingLocalValues) 

        // Convert incoming legacy's local-resident parameter values
        // $-incomingLocalValues ... engine: updateValues(incomingLocalValues) => $-localValues

        foreach (WizardParameter wp in parameters)
        {
          int arg = wp.Nr;
          string name;
          
          if (isReturnToCaller)
          {
            // $_wp is always targetResident (well, $_wp is sometimes misused to pass event-parameters)
            // => use 'targetStep' to resolve target name).
            if (this.Arguments == "action")
            {
              // On return, parameter numbers are negated so they name the caller's output
              // arguments; for example parameter 2 resolves to out argument -2.
              name = GetArgumentNameOrDefault(-arg, this.LegacyStep);
            }
            else
            {
              // The sub-step's outputs are preferred over the main step's when a sub-step exists.
              name = GetArgumentNameOrDefault(-arg, this.LegacySubStep ?? this.LegacyStep);
            }
          }
          else
          {
            // Math.Abs maps a parameter to the target step's input number, so -2 and 2 both become
            // input 2.
            name = GetArgumentNameOrDefault(Math.Abs(arg), targetStep);
          }

          ActionArgument r = new ActionArgument { Direction = ActionArgumentDirection.Named, Name = name };

          // Positive values refer to wizard input arguments of the current step.
          if (wp.Parameter > 0)
          {
            // Wizard-Argument => Process-Local-Var
            r.DataProvider = "$in";
            r.Value = this.GetArgumentGetter(wp.Parameter);
          }
          else if (wp.Parameter == WizardParameterJavaScript)
          {
            r.DataProvider = null;
            r.Type = ActionArgumentType.Evaluable;
            r.Value = wp.Javascript;
          }
          else if (wp.Parameter == WizardParameterNoValue)
          {
            // Effectively erase the argument
            r.DataProvider = null;
            r.Value = null;
          }
          else if (wp.Parameter == WizardParameterEvent)
          {
            // Souce = 'commandargs.js'; If the first upload is empty:
            //  first ItemList-upload-event's it's param-Name overwrites the params-Name of all
            //  following uploads, provided allowBlankRe == '.*' is specified
            this.CreateRecordArgument(r);
          }
          else if(wp.Parameter < 0)
          {
            // $in or $step when ($sgettet => copyIntoOut before action
            r.DataProvider = getOutputFromInput ? "$in" : "$step";
            r.Value = this.GetArgumentGetter(wp.Parameter);
          }

          // If no branch matched, the argument is still returned, with only its name and direction
          // set.
          yield return r;
        }
      }
    }

    /// <summary> Creates an expression to use as event dispatcher condition. </summary>
    private string CreateEventDispatcherExpression(WizardEvent @event)
    {
      string expected;
      // The order matters: search and favorites pages map event 1 to "Select" before the generic
      // "EventN" fallback is tried.
      if (this.LegacyStep.Action != null
        && (IsMatchingPage(this.LegacyStep.Action.Target, "search.aspx")
          || IsMatchingPage(this.LegacyStep.Action.Target, "favorites.aspx"))
        && @event.Nr == 1)
      {
        expected = "Select";
      }
      else if (this.LegacyStep.Action != null
        && IsMatchingPage(this.LegacyStep.Action.Target, "search.aspx")
        && @event.Nr == 2)
      {
        expected = "SelectNew";
      }
      else if (this.LegacyStep.Action != null
        && IsMatchingPage(this.LegacyStep.Action.Target, "expand.aspx")
        && @event.Nr == 1)
      {
        expected = "Save";
      }
      else
      {
        // For example, event 3 yields "$.get('command')=='Event3'".
        expected = "Event" + @event.Nr;
      }

      return string.Format(
        CultureInfo.InvariantCulture,
        "$.get('command')=='{0}'",
        expected);
    }

    /// <summary> Creates the 'record' argument. </summary>
    private void CreateRecordArgument(ActionArgument argument)
    {
      argument.DataProvider = "$step";
      // This default stays when the step has no action, or when its target matches none of the
      // pages below.
      argument.Value = "$.get('commandArguments')"; // Pre-Command-Processing

      if (this.LegacyStep.Action == null)
      {
        return;
      }

      if (IsMatchingPage(this.LegacyStep.Action.Target, "search.aspx")
        || IsMatchingPage(this.LegacyStep.Action.Target, "expand.aspx"))
      {
        argument.Value = "$.get('uid')";
      }
      else if (!this.LegacyStep.Action.TemplateName.Equals("WizardForm")
        && IsMatchingPage(this.LegacyStep.Action.Target, "processask.aspx"))
      {
        argument.Value = "$.get('selectedUid')";
      } 
    }

    /// <summary> Converts a wizard action to a process action. </summary>
    /// <returns>
    /// Returns the converted process action.
    /// </returns>
    private C.Action Convert(C.Action wizardAction)
    {
      if (wizardAction == null)
      {
        return null;
      }

      C.Action action = new C.Action(wizardAction)
      {
        State = ProcessState.Completed
      };

      if (action.Arguments != null)
      {
        List<ActionArgument> argList = new List<ActionArgument>();

        foreach (ActionArgument argument in action.Arguments)
        {
          if (argument.Name == "Additional")
          {
            string value = argument.Value;
            if (!string.IsNullOrEmpty(value))
            {
              // "a, b" becomes Additional1="a" and Additional2="b", both constants; an empty value
              // falls through and keeps the single argument.
              string[] all = value.Split(",");
              int n = 0;
              foreach (string part in all)
              {
                ActionArgument additional = new ActionArgument(argument)
                {
                  Name = string.Format(CultureInfo.InvariantCulture, "Additional{0}", ++n),
                  Value = part.Trim(),
                  Type = ActionArgumentType.Constant
                };

                argList.Add(this.ProcessArgument(additional));
              }
              
              continue;
            }
          }

          argList.Add(this.ProcessArgument(argument));
        }

        action.Arguments = argList.ToArray();
      }

      // Convert wizard action to new process action ...
      if (wizardAction.TemplateName == "WizardContinue")
      {
        action.TemplateName = "ProcessContinue";
        if (action.Arguments == null)
        {
          return action;
        }

        // The argument is renamed in place on the copied action, so the wizard action is left
        // untouched only if the copy constructor copies its arguments.
        int nameIdx = action.Arguments.IndexOf(a => a.Name == "ContinueConfig");
        if (nameIdx > -1)
        {
          action.Arguments[nameIdx].Name = "Name";
        }

        var textEntries = new Tuple<string, string>[]
        {
          new Tuple<string, string>("InfoArea", "uid"),
          new Tuple<string, string>("InfoArea2", "uid1"),
          new Tuple<string, string>("InfoArea3", "uid2"),
        };

        // The three InfoArea arguments become "uid", "uid1" and "uid2"; only the first match of
        // each is renamed, and its Name2 is cleared.
        for (int i = 0; i < textEntries.Length; i++)
        {
          Tuple<string, string> tuple = textEntries[i];
          ActionArgument argument = action.Arguments.FirstOrDefault(a => a.Name == tuple.Item1);
          if (argument != null)
          {
            argument.Name = tuple.Item2;
            argument.Name2 = null;
          }
        }

      }
      else if (wizardAction.TemplateName == "WizardAsk")
      {
        action.TemplateName = "ProcessAsk";
        if (action.Arguments == null)
        {
          return action;
        }

        ActionArgument argument = action.Arguments.FirstOrDefault(a => a.Name == "WizardAskConfiguration");
        if (argument != null)
        {
          argument.Name = "Name";
        }

        argument = action.Arguments.FirstOrDefault(
          a => a.Name == "FormName" && a.Value == "WizardAsk");
        if (argument != null)
        {
          argument.Value = "ProcessAsk";
        }
      }

      return action;
    }

    /// <summary> Converts wizard syntax to process syntax. </summary>
    private ActionArgument ProcessArgument(ActionArgument argument)
    {
      if (argument.Value == null)
      {
        return argument;
      }

      Match m;

      m = _rexInputArguments.Match(argument.Value);
      if (m.Success)
      {
        // Wizard indexes are zero-based and process argument numbers one-based: "inargs[0]"
        // becomes input 1.
        int wrap = 1 + int.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture);
        argument.DataProvider = "$in";
        argument.Value = this.GetArgumentGetter(wrap);
        return argument;
      }

      m = _rexOutputArguments.Match(argument.Value);
      if (m.Success)
      {
        // "outargs[0]" becomes output -1, resolved against the sub-step; it is still read from
        // "$in".
        int wrap = 1 + int.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture);
        argument.DataProvider = "$in";
        argument.Value = this.GetArgumentGetter(-wrap, this.LegacySubStep);

        return argument;
      }

      m = _rexPlaceholders.Match(argument.Value);
      if (m.Success)
      {
        // "{Key}" becomes "$.get('Key')", with no mapping of the key.
        string key = m.Groups[1].Value; // key may be outarg-name if ::getItemValues() is invoked since it properly inverses with ::setItemValues().
        argument.DataProvider = "$in";
        argument.Value = string.Format(CultureInfo.InvariantCulture, "$.get('{0}')", key);
        return argument;
      }

      return argument;
    }

    /// <summary> Creates dispatchers for conditional steps. </summary>
    private IEnumerable<ProcessStepDispatcher> ConvertDispatcher(
      ProcessStep step,
      IEnumerable<WizardCondition> conditions)
    {
      if (conditions == null)
      {
        return null;
      }

      List<ProcessStepDispatcher> dispatchers = new List<ProcessStepDispatcher>();
      foreach (WizardCondition condition in conditions)
      {
        // '$copyInToOut' = true always: 
        // => first shift arguments copyInToOut' for later access by post-processing 
        // (since dispatch is XF-centric, its XF's engine's job - to be extended),
        // THEN invoke '>update.invokeUpload'
        var dispatcher = new ProcessStepDispatcher
        {
          StepName = step.Name + "@" + condition.Nr.ToString(),
          ExpressionType = "text/javascript",
          Expression = ConvertConditionNodeToJavaScript(condition),
          Action = CreateCopyInToOutAction()
        };

        dispatchers.Add(dispatcher);
      }

      // A catch-all "@default" dispatcher is added last, and only when the legacy step has an
      // action. Dispatch order therefore follows the condition order.
      if (step.Action != null)
      {
        var dispatcher = new ProcessStepDispatcher
        {
          StepName = step.Name + "@default",
          ExpressionType = "text/javascript",
          Expression = "true",
          Action = CreateCopyInToOutAction()
        };

        dispatchers.Add(dispatcher);
      }

      return dispatchers;
    }

    /// <summary>
    /// Converts a legacy wizard condition node to a JavaScript expression illustrating 
    /// the semantic of the wizard condition node.
    /// </summary>
    private string ConvertConditionNodeToJavaScript(WizardCondition condition)
    {
      // A condition with no nodes always matches.
      if (condition.Node == null || condition.Node.Length == 0)
      {
        return "true";
      }

      // Node 0 is the root; children are indexes into the same Node array, and a negative index
      // means no child.
      return this.ConvertConditionNodeToJavaScript(condition, condition.Node[0]);
    }

    /// <summary>
    /// Converts a legacy wizard condition node to a JavaScript expression illustrating 
    /// the semantic of the wizard condition node.
    /// </summary>
    private string ConvertConditionNodeToJavaScript(
      WizardCondition condition,
      WizardConditionNode node)
    {
      string argA;
      string argB;

      switch (node.Type)
      {
        case "TRUE":    
          return "true";

        case "FALSE":
          return "false";

        case "NOT":
          // A NOT node without a child yields "false", while a missing child of AND or OR counts
          // as "true".
          return (node.LeftChildId >= 0)
              ? "!" + this.ConvertConditionNodeToJavaScript(condition, condition.Node[node.LeftChildId])
            : "false";

        case "OR":
          argA = (node.LeftChildId >= 0)
              ? this.ConvertConditionNodeToJavaScript(condition, condition.Node[node.LeftChildId])
            : "true";

          argB = (node.RightChildId >= 0)
            ? this.ConvertConditionNodeToJavaScript(condition, condition.Node[node.RightChildId])
            : "true";
          
          return string.Format(CultureInfo.InvariantCulture, "({0} || {1})", argA, argB);

        case "AND":
          argA = (node.LeftChildId >= 0)
              ? this.ConvertConditionNodeToJavaScript(condition, condition.Node[node.LeftChildId])
            : "true";

          argB = (node.RightChildId >= 0)
            ? this.ConvertConditionNodeToJavaScript(condition, condition.Node[node.RightChildId])
            : "true";

          return string.Format(CultureInfo.InvariantCulture, "({0} && {1})", argA, argB);

        case "FIELD":
          if (node.Variable == "Process")
          {
            // Name is a process name's key
            return string.Format(CultureInfo.CurrentCulture, 
              "$context.process.name{0}",
              ConvertExpressionRValue(node));
          }
          else
          {
            // Well, just asserted by testbed V4.5.1 ...
            return string.Format(CultureInfo.CurrentCulture, 
              "u8.application.getWorkWindow().$v('{0}'){1}",
              node.Variable.ToJavaScript(),
              ConvertExpressionRValue(node));
          }

        // For example, variable "X" reads input "inX" of the process.
        case "ADDITIONAL":          
          // Additional args always declared as $in (source = udiprocess::runProcess())
          return string.Format(CultureInfo.CurrentCulture, 
            "$context.get('$process', 'in{0}')",
            node.Variable.ToJavaScript()); // Direct access saves function call overhead.

        case "INARG":
          // arg0 and arg1 semantic always run through $in (source = udiprocess::runProcess())
          if (node.Variable == "1;0")
          {
            return string.Format(CultureInfo.CurrentCulture, 
              "$context.get('$in', '{0}').infoAreaId{1}",
              this.GetArgumentNameOrDefault(1).ToJavaScript(),
              ConvertExpressionRValue(node));
          }
          else if (node.Variable == "1;1")
          {
            return string.Format(CultureInfo.CurrentCulture, 
              "$context.get('$in', '{0}').recordId{1}",
              this.GetArgumentNameOrDefault(1).ToJavaScript(),
              ConvertExpressionRValue(node));
          }
          // INARG and OUTARG support only "1;0" (info area) and "1;1" (record id); any other
          // variable falls through to the NotSupportedException.
          break;

        case "OUTARG":
          if (node.Variable == "1;0")
          {
            return string.Format(CultureInfo.CurrentCulture, 
              "$context.get('$step', '{0}').infoAreaId{1}",
              this.GetArgumentNameOrDefault(1).ToJavaScript(),
              ConvertExpressionRValue(node));
          }
          else if (node.Variable == "1;1")
          {
            return string.Format(CultureInfo.CurrentCulture, 
              "$context.get('$step', '{0}').recordId{1}",
              this.GetArgumentNameOrDefault(1).ToJavaScript(),
              ConvertExpressionRValue(node));
          }
          break;

        default:
          // Unknown node types never throw; they evaluate to "false".
          return "false";
      }      

      throw new NotSupportedException(
        string.Format(
          CultureInfo.CurrentCulture, 
          "Unsupported wizard condition! Value '{0}' is not supported.", 
          node.Variable));
    }    

    private C.Action BuildSubStepAction()
    {
      WizardStep step = this.LegacyStep;
      string subName = step.SubStepName;

      List<ActionArgument> args = new List<ActionArgument> 
        {
          new ActionArgument // engine: setItemValue('name')
          {
            Name = "name",
            Value = subName,
            Direction = ActionArgumentDirection.Named
          }
        };

      // '$-step.arguments' => '$- sub-step.arguments' supposed to be incoming only ...
      args.AddRange(this.ConvertActionArguments(step.SubStepArgs, false, this.LegacySubStep, false));
      
      return new C.Action
      {
        TemplateName = "ExecuteSubStep", // Contains call to engine: execute('name')
        Target = "JScriptCallObject:executeSubStep",
        Flags = ActionFlags.NoHandler,
        Arguments = args.ToArray(),
        State = ProcessState.Completed
      };
    }

    /// <summary> Determines whether a wizard event's target is a specific page. </summary>
    /// <param name="target"> The event's target. </param>
    /// <param name="pageName"> The page's name. </param>
    private static bool IsMatchingPage(string target, string pageName)
    {
      // An empty target matches only an empty page name; otherwise it is a case-insensitive
      // substring test.
      return string.IsNullOrEmpty(target)
        ? string.IsNullOrEmpty(pageName)
        : target.IndexOf(pageName, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary> Gets the condition's action. </summary>
    private static C.Action GetConditionAction(
      int conditionNr,
      IEnumerable<WizardCondition> conditions)
    {
      return conditions != null
        ? conditions
            .Where(condition => condition.Nr == conditionNr)
            .Select(condition => condition.Action)            
            .FirstOrDefault()
        : null;
    }

    /// <summary> Converts a 'WizardConditionNode' R-value expression to a JavaScript expression. </summary>
    private static string ConvertExpressionRValue(WizardConditionNode node)
    {
      // === is not supported => will throw error
      string op = node.CompareOperator ?? "==";
      // A legacy "=" becomes "==", and a missing operator defaults to "==". The value is always
      // quoted, so the comparison is against a string.
      if (op == "=")
      {
        op = "==";
      }
      return string.Format(
        CultureInfo.InvariantCulture,
        " {0} '{1}'",
        op,
        (node.Value ?? string.Empty).ToJavaScript());
    }

    private static string GetArgumentNameOrDefault(int nr, WizardStep step)
    {
      string name = GetArgumentName(nr, step);
      if (name == null)
      {
        name = (nr < 0 ? ("out" + -nr) : ("in" + nr));
      }
      return name;
    }

    private static string GetArgumentName(int nr, WizardStep step)
    {
      // Returns null when the step, its arguments or a matching number is missing, which lets
      // callers fall back to "inN"/"outN".
      return step == null 
        || step.Arguments == null
          ? null
          : step.Arguments
          .Where(argument => argument.Nr == nr)
          .Select(argument => argument.Text)
          .FirstOrDefault();
    }
  } 
}
