/*
 * Supplies a custom find command for phone and email rows. CreateCommand intercepts
 * IFindTelephoneNumbersCommand and returns a FindTelephoneNumbersCommand bound to this service;
 * other command types go to the base. The command runs an ordinary IFindCommand over fields 4006
 * and 5 to 8. It then keeps only rows whose schema entry has, or lacks, the Email attribute, as
 * IsEmail asks.
 */
namespace update.Crm.InfoAreaServices
{
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Schema;
    using update.Crm.Core.Contracts;
    using update.Crm.Extensions;
    using update.Crm.Filters;
    using update.Crm.Schema;
    using update.Lib.Extensions;
    using System;
    using System.Globalization;
    using update.Crm.Contracts.BusinessObjects;
    using System.Collections.Generic;
    using update.Lib;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Links;

    [InfoAreaService(InfoAreaIds.PhoneEmail)]
    public class PhoneEmailService : InfoAreaServiceBase
    {
        #region Constructors

        public PhoneEmailService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
            :
            base(service, infoAreaId)
        {
        }
        public PhoneEmailService(update.Lib.Contracts.Services.IServiceLocator service)
            :
            this(service, InfoAreaIds.PhoneEmail)
        {
        }

        #endregion

        #region Overrides of InfoAreaBase

        /// <summary>
        /// Set the properties, then call Execute. Init must have run first, as CreateCommand
        /// ensures, because Execute works through InfoArea.
        /// </summary>
        sealed class FindTelephoneNumbersCommand : IFindTelephoneNumbersCommand
        {
            #region Implementation of IInfoAreaCommand

            public int MaxRows { get; set; }

            public int SkipRows { get; set; }

            public bool IsEmail { get; set; }

            public IFilterNode Filter { get; set; }

            public IBusinessObjectLink Link { get; set; }

            public bool CompanyRelated { get; set; }

            public IList<IBusinessObject> Results { get; private set; }

            void update.Lib.Contracts.ICommand.Execute()
            {
                Execute();
            }

            /// <summary>
            /// Drops the reference to the service, so the command cannot be executed again
            /// afterwards.
            /// </summary>
            public void Dispose()
            {
                GC.SuppressFinalize(this);
                InfoArea = null;
            }

            /// <summary>
            /// Initialised with empty delegates, so both events can be raised without a null check.
            /// </summary>
            public event EventHandler PreExecute = delegate { };
            public event EventHandler PostExecute = delegate { };
            public IInfoAreaService InfoArea { get; private set; }

            public void Init(IInfoAreaService infoArea)
            {
                InfoArea = infoArea;
            }

            #endregion

            #region Implementation of IFindTelephoneNumbersCommand

            /// <summary>
            /// Link, MaxRows, Filter and SkipRows go unchanged to the inner find command. When
            /// CompanyRelated is set, the company key is also enabled on the query root before the
            /// command runs.
            /// </summary>
            public IList<IBusinessObject> Execute()
            {
                PreExecute(this, EventArgs.Empty);

                var cmd = InfoArea.CreateCommand<IFindCommand>()
                            .Select(
                                4006,
                                5,
                                6,
                                7,
                                8)
                            .LinkedTo(this.Link)
                            .LimitTo(this.MaxRows)
                            .Where(this.Filter)
                            .SkipInitial(this.SkipRows);

                if (this.CompanyRelated)
                    cmd.Query.Statement.Root.TryEnableCompanyKey(this.InfoArea.Schema, true);

                cmd.Execute();

                var results = cmd.Results;
                var schema = InfoArea.Services.Get<IDatabaseSchema>();
                var result = new List<IBusinessObject>(results.Count);
                foreach(var bo in results)
                {
                    // The value of field 4006 keys into the schema, and field 5 is parsed as an
                    // integer index into that field's entries. A value that is not an integer in
                    // the current culture makes int.Parse throw.
                    var fieldId = bo.Get(4006);
                    var fieldEnumVal = int.Parse(bo.Get(5), CultureInfo.CurrentCulture);

                    var isEmail = (schema[fieldId][fieldEnumVal].Attributes & FieldAttributes.Email) == FieldAttributes.Email;

                    // With IsEmail false, a row whose schema entry carries FieldAttributes.Email
                    // is dropped and any other row is kept. MaxRows therefore caps the rows
                    // fetched before this filter, not the rows returned.
                    if(IsEmail == isEmail)
                        result.Add(bo);
                }

                // Results is set before PostExecute is raised, so handlers can read the filtered
                // list.
                Results = result;

                PostExecute(this, EventArgs.Empty);

                return Results;
            }

            #endregion
        }

        public override IInfoAreaCommand CreateCommand(Type commandType)
        {
            if (commandType == typeof(IFindTelephoneNumbersCommand))
            {
                var cmd = new FindTelephoneNumbersCommand();
                cmd.Init(this);
                return cmd;
            }

            return base.CreateCommand(commandType);
        }

        #endregion
    }
}
