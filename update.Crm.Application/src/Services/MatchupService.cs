using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Records;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The matchup of the web application: the candidates for a record being entered are the records of its info area
    /// that the entered values select (the options' filters and link, as a list of the field group); the chosen
    /// operation then goes to the existing record, writes the entered values into it (all of them, or only into its
    /// empty fields), or makes a new record of its info area from the entered values (complemented by or updated with
    /// the existing record's values). Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IMatchupService), Scope = "update/Session/CrmBase")]
    internal sealed class MatchupService : IMatchupService, IInitAndDisposableService
    {
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public FindMatchesResult FindMatches(FindMatchesOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            var command = _services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
            command.Options = new BuildListViewOptions
            {
                InfoAreaId = options.InfoAreaId,
                FieldGroupName = options.FieldGroupName,
                Filters = options.Filters,
                Link = options.Links == null ? null : options.Links.FirstOrDefault(),
                MaxRows = options.MaxRows,
                SkipRows = options.SkipRows
            };
            return new FindMatchesResult { List = command.Execute() };
        }

        public ExecuteMatchupResult Execute(ExecuteMatchupOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            if (!options.ExistingUid.IsValid)
            {
                throw new ArgumentException("Failed to execute the matchup! The existing record is missing.", "options");
            }

            var fields = options.Fields ?? new FieldIdAndValue[0];
            var infoArea = _services.GetInfoAreaService(options.ExistingUid.InfoAreaId);
            IBusinessObject existing = infoArea.Read(options.ExistingUid.RecordId, fields.Select(field => field.FieldId).ToArray());
            IBusinessObject result;
            switch (options.Operation)
            {
                case MatchupOperation.GoToExisting:
                    result = existing;
                    break;
                case MatchupOperation.UpdateExisting:
                case MatchupOperation.ComplementExisting:
                    result = new BusinessObject(infoArea, options.ExistingUid.RecordId);
                    foreach (var field in fields.Where(field => options.Operation == MatchupOperation.UpdateExisting || existing.Get(field.FieldId).Length == 0))
                    {
                        result.Set(field.FieldId, field.Value);
                    }
                    result.Update();
                    break;
                case MatchupOperation.CreateNew:
                case MatchupOperation.ComplementNew:
                case MatchupOperation.UpdateNew:
                    result = new BusinessObject(infoArea, (string)null);
                    foreach (var field in fields)
                    {
                        string existingValue = existing.Get(field.FieldId);
                        bool takeExisting = existingValue.Length > 0 &&
                            (options.Operation == MatchupOperation.UpdateNew || (options.Operation == MatchupOperation.ComplementNew && string.IsNullOrEmpty(field.Value)));
                        result.Set(field.FieldId, takeExisting ? existingValue : field.Value);
                    }
                    result.New();
                    break;
                default:
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to execute the matchup! Unsupported operation '{0}'.", options.Operation), "options");
            }
            return new ExecuteMatchupResult { BusinessObject = result };
        }
    }
}
