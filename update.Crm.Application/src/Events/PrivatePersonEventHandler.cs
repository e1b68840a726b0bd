/*
 * Adds a private-person flag to companies (FI) and persons (KP) by hooking the info-area read,
 * find and create events. The flag is computed from whether a company's synonym field equals
 * PERSON. Init subscribes each info area's handlers only when its custom field id is non-negative,
 * and Dispose removes the same set under the same conditions. The company PreRead and PreFind
 * handlers add the synonym to the output and leave a marker in the event properties, which the
 * matching post handlers check before filling the flag. For persons, PreFind attaches an aliased
 * company node that PostFind reads, and PostRead queries the linked company. PreNew creates and
 * links a PERSON company when a new person has the flag set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Events
{
    // suffix intension, just to simplify event naming
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    internal sealed class PrivatePersonEventHandler : IDisposable
    {
        /// <summary>
        /// Synonym value that marks a company as belonging to a private person. Every handler
        /// compares it ordinally, so case matters.
        /// </summary>
        public const string SynonymForPrivatePerson = "PERSON";
        /// <summary>
        /// Key that the company pre handlers set in the event properties. The post handlers do
        /// nothing unless it is present, which ties each post event to its own pre event.
        /// </summary>
        private const string EventProperty = "/u8/PrivatePerson";

        /// <summary>
        /// Assigned by Init. Dispose returns early while it is still null, so disposing a handler
        /// that was never initialised does nothing.
        /// </summary>
        private IEventHub _events;
        /// <summary>
        /// Alias of the company node attached in person PreFind. Person PostFind finds the company
        /// column by this same alias.
        /// </summary>
        private const string CompanyNodeAlias = "$PrivatePersonFI";

        /// <summary>
        /// Unsubscribes under the same id conditions that Init used. The removed set therefore
        /// matches the added set, as long as the custom field ids did not change in between.
        /// </summary>
        public void Dispose()
        {
            if (_events == null)
                return;
            if (CompanyCustomFieldIds.PrivatePerson >= 0)
            {
                _events.StopObserving<ReadEventArgs>("/InfoAreas/FI/PreRead", OnCompanyPreRead);
                _events.StopObserving<ReadEventArgs>("/InfoAreas/FI/PostRead", OnCompanyPostRead);
                _events.StopObserving<PreFindEventArgs>("/InfoAreas/FI/PreFind", OnCompanyPreFind);
                _events.StopObserving<PostFindEventArgs>("/InfoAreas/FI/PostFind", OnCompanyPostFind);
            }

            if (PersonCustomFieldIds.PrivatePerson >= 0)
            {
                _events.StopObserving<NewEventArgs>("/InfoAreas/KP/PreNew", OnPersonPreNew);
                _events.StopObserving<PreFindEventArgs>("/InfoAreas/KP/PreFind", OnPersonPreFind);
                _events.StopObserving<ReadEventArgs>("/InfoAreas/KP/PostRead", OnPersonPostRead);
                _events.StopObserving<PostFindEventArgs>("/InfoAreas/KP/PostFind", OnPersonPostFind);
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs before a company read. Only when the flag field is requested does it also fetch the
        /// synonym and set the marker, because the flag can be filled only from the synonym.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static void OnCompanyPreRead(object sender, ReadEventArgs args)
        {
            var command = sender as IReadCommand;
            if (command == null)
                return;

            // Because of umlaut issues, check field id to avoid checking field characteristics
            int privatePersonFieldId = CompanyCustomFieldIds.PrivatePerson;
            if (!command.OutputFields.Contains(privatePersonFieldId))
                return;

            // also get synonym field
            command.OutputFields.Include(CompanyFieldIds.Synonym);

            // set flag for post read
            args.Properties[EventProperty] = true;
        }

        /// <summary>
        /// Before a company search, requests the synonym when the flag is an output field, and
        /// rewrites any filter condition on the flag into one on the synonym. These two steps are
        /// independent, so a filter on the flag is rewritten even when the flag is not requested.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static void OnCompanyPreFind(object sender, PreFindEventArgs args)
        {
            var command = sender as IFindCommand;
            if (command == null)
                return;

            // Because of umlaut issues, check field id to avoid checking field characteristics
            int privatePersonFieldId = CompanyCustomFieldIds.PrivatePerson;
            if (command.OutputFields.Contains(privatePersonFieldId))
            {
                // if output field requested, also get synonym field
                command.OutputFields.Include(CompanyFieldIds.Synonym);

                // set flag to evaluate results
                args.Properties[EventProperty] = true;
            }

            // change filter on privatePersonFieldId with converted filter on synonym field
            if (command.Filter == null)
                return;

            IFieldSchema privatePersonFieldSchema = command.InfoArea.Schema[privatePersonFieldId];
            ITypeConverter typeConverter = command.InfoArea.Session.TypeConverter;
            // Only nodes that compare the flag field with a constant are rewritten. The node's
            // operator is replaced rather than combined: flag = true becomes Synonym = PERSON, and
            // flag = false becomes Synonym <> PERSON.
            foreach (var node in command.Filter.NodesWithFieldId(privatePersonFieldSchema))
            {
                var left = node.LValue as FieldIdFilterValue;
                var right = node.RValue as ConstantFilterValue;

                if (left != null && right != null)
                {
                    // A constant that is not a bool is converted from its string form by the
                    // session type converter, with false as the fallback.
                    bool value = right.Value is bool
                                     ? (bool)right.Value
                                     : typeConverter.ToBoolean(right.Value.ToString(), false);

                    node.LValue = new FieldIdFilterValue { FieldId = CompanyFieldIds.Synonym };
                    node.Operator = value ? ComparisonOperator.Equal : ComparisonOperator.NotEquals;
                    node.RValue = new ConstantFilterValue { Value = SynonymForPrivatePerson };
                }
            }
        }

        /// <summary>
        /// After a company search, sets the flag on each row's root company object from its
        /// synonym. It runs only when PreFind set the marker.
        /// </summary>
        private static void OnCompanyPostFind(object sender, PostFindEventArgs args)
        {
            if (!args.Properties.ContainsKey(EventProperty))
                return;

            // prepare source and destination fields:
            // src: synonym field
            // dst: privatePerson field
            string rootAlias = args.Results.Statement.Root.Alias;

            // The root column is found by the alias of the statement root. Without that column
            // there is nothing to fill, and the handler returns.
            IResultSetColumn src = args.Results.Columns.FirstOrDefault(c => c.Alias == rootAlias);
            if (src == null)
                return;

            // fill dst from src
            foreach (IResultSetRow row in args.Results.Rows)
            {
                IBusinessObject currentBoSrc = row[src.ColumnIndex];
                // A null synonym compares unequal, so a company without a synonym gets false.
                bool isPrivatePerson = String.CompareOrdinal(currentBoSrc.Get(CompanyFieldIds.Synonym), SynonymForPrivatePerson) == 0;
                currentBoSrc.Set(CompanyCustomFieldIds.PrivatePerson, isPrivatePerson);
            }
        }

        /// <summary>
        /// Same logic as the find case, for a single company read, using the synonym that PreRead
        /// added to the output.
        /// </summary>
        private static void OnCompanyPostRead(object sender, ReadEventArgs args)
        {
            // shortcut: do nothing if pre read event not initiated us
            if (!args.Properties.ContainsKey(EventProperty))
                return;

            if (!(sender is IReadCommand))
                return;

            if (args.BusinessObject == null)
                return;

            string synonym = args.BusinessObject.Get(CompanyFieldIds.Synonym);
            bool isPrivatePerson = String.CompareOrdinal(synonym, SynonymForPrivatePerson) == 0;
            args.BusinessObject.Set(CompanyCustomFieldIds.PrivatePerson, isPrivatePerson);
        }

        /// <summary>
        /// Before a new person is created, gives a private person a company of its own, unless a
        /// default or automatic FI link is already present.
        /// </summary>
        private static void OnPersonPreNew(object sender, NewEventArgs args)
        {
            var command = (INewCommand)sender;
            if (command == null)
                return;

            // shortcut: if there's company (link was set), then do nothing
            if (command.Links != null && command.Links.FirstOrDefault(l => l.Uid.InfoAreaId == "FI" && l.LinkName.IsDefaultOrAuto()) != null)
                return;

            Person person = command.BusinessObject.As<Person>();
            // Nothing is created unless the new person's flag is true.
            if (!person.GetBoolean(PersonCustomFieldIds.PrivatePerson))
                return;

            // Builds a company with the synonym PERSON, named after the person: first name A and
            // last name B give "A B (PERSON)". New is called before the link is taken from the
            // company.
            var privatePerson = new Company(person.Session.Services.GetInfoAreaService("FI"), null)
            {
                Synonym = SynonymForPrivatePerson,
                Company_ = string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2})", person.FirstName, person.LastName, SynonymForPrivatePerson)
            };
            privatePerson.New();
            IBusinessObjectLink link = privatePerson.AsLink();
            if (command.Links == null)
                command.Links = new[] { link };
            else
            {
                // A read-only link collection cannot take Add. Its links are copied into a new
                // list, the company link is appended, and that list is assigned back.
                if (command.Links.IsReadOnly)
                {
                    var links = new List<IBusinessObjectLink>();
                    links.AddRange(command.Links);
                    links.Add(link);
                    command.Links = links;
                }
                else
                    command.Links.Add(link);
            }
        }

        /// <summary>
        /// Before a person search, moves a filter on the flag onto a company node. When the flag is
        /// an output field, it makes sure that node selects the synonym for PostFind.
        /// </summary>
        private static void OnPersonPreFind(object sender, PreFindEventArgs args)
        {
            var command = (IFindCommand)sender;
            if (command == null)
                return;

            // by default, we need to make company join
            IQueryNode nodeCompany = null;

            // evaluate filter
            if (command.Filter != null)
            {
                IQueryCommand query = command.Query;
                IFieldSchema privatePersonFieldSchema = command.InfoArea.Schema[PersonCustomFieldIds.PrivatePerson];
                ITypeConverter typeConverter = command.InfoArea.Session.TypeConverter;
                // Because of the break, only the first node comparing the flag with a constant is
                // used. The company node gets Synonym = PERSON for true and Synonym <> PERSON for
                // false. The person filter node itself is not changed.
                foreach (var node in command.Filter.NodesWithFieldId(privatePersonFieldSchema))
                {
                    var left = node.LValue as FieldIdFilterValue;
                    var right = node.RValue as ConstantFilterValue;

                    if (left != null && right != null)
                    {
                        bool value = right.Value is bool
                                         ? (bool)right.Value
                                         : typeConverter.ToBoolean(right.Value.ToString(), false);

                        nodeCompany = query.Statement.Root.With("FI").As(CompanyNodeAlias);
                        nodeCompany.Filter = value
                                               ? Filter.Equals(CompanyFieldIds.Synonym, SynonymForPrivatePerson)
                                               : Filter.NotEquals(CompanyFieldIds.Synonym, SynonymForPrivatePerson);
                        break;
                    }
                }
            }

            // If the flag is not in the output, nothing more is needed; a company node already
            // added for the filter stays in place.
            if (!command.OutputFields.Contains(PersonCustomFieldIds.PrivatePerson))
                return;

            // When no filter created the node, the company is attached with Plus instead of With,
            // under the same alias.
            if (nodeCompany == null)
                nodeCompany = command.Query.Statement.Root.Plus("FI").As(CompanyNodeAlias);
            nodeCompany.Select(CompanyFieldIds.Synonym);
        }

        /// <summary>
        /// After a single person read, computes the flag with a separate query when it was
        /// requested but not yet set. The flag is true only if a linked FI company with the synonym
        /// PERSON exists.
        /// </summary>
        private static void OnPersonPostRead(object sender, ReadEventArgs args)
        {
            IBusinessObject person = args.BusinessObject;
            if (person == null)
                return;

            var command = sender as IReadCommand;
            if (command == null)
                return;

            // shortcut: if person is not requested, or loaded, proceed with next event handler
            if (!command.OutputFields.Contains(PersonCustomFieldIds.PrivatePerson) || person.IsSet(PersonCustomFieldIds.PrivatePerson))
                return;

            // default value: false
            IBusinessObject privatePerson = person.InfoArea.Services.FromInfoArea("FI")
                .LinkedTo(person.AsLink())
                .Where(Filter.Equals(CompanyFieldIds.Synonym, SynonymForPrivatePerson))
                .ExecuteSingle();
            person.Set(PersonCustomFieldIds.PrivatePerson, privatePerson != null);
        }

        /// <summary>
        /// After a person search, copies the flag from the attached company column into each row's
        /// person object.
        /// </summary>
        private static void OnPersonPostFind(object sender, PostFindEventArgs args)
        {
            var command = sender as IFindCommand;
            if (command == null)
                return;

            if (command.OutputFields.Contains(PersonCustomFieldIds.PrivatePerson) == false)
                return;

            // prepare source and destination fields:
            // src: determine if company was loaded
            // dst: set privatePerson based on company.synonym field presence
            IQueryResultSet results = ((IQueryResultSetListView)command.Results).ResultSet;
            // This column exists only when PreFind attached the company node under the alias.
            // Without it, the flag is not set here.
            IResultSetColumn src = results.Columns.FirstOrDefault(f => f.Alias == CompanyNodeAlias);
            // shortcut: nothing changed, but nothing requested either
            if (src == null)
                return;
            int srcIdx = src.ColumnIndex;

            // rootAlias node has to be load always
            string rootAlias = command.Query.Statement.Root.Alias;
            IResultSetColumn dst = results.Columns.FirstOrDefault(f => f.Alias == rootAlias);
            // shortcut: nothing changes or requested
            if (dst == null)
                return;
            int dstIdx = dst.ColumnIndex;

            // fill dst from src
            foreach (IResultSetRow row in results.Rows)
            {
                IBusinessObject currentBoSrc = row[srcIdx];
                // Rows with no attached company, or with no person object, are skipped, so their
                // flag is left as loaded.
                if (currentBoSrc != null)
                {
                    IBusinessObject currentBoDst = row[dstIdx];
                    if (currentBoDst != null)
                    {
                        // too much isdefault/address etc. serializations are too slow, just compare synonym
                        bool isPrivatePerson = String.CompareOrdinal(currentBoSrc.Get(CompanyFieldIds.Synonym), SynonymForPrivatePerson) == 0;
                        currentBoDst.Set(PersonCustomFieldIds.PrivatePerson, isPrivatePerson);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the event hub, then subscribes the company handlers when the company custom field
        /// id is non-negative and the person handlers when the person id is. A negative id leaves
        /// that info area's events unobserved.
        /// </summary>
        public void Init(IServiceLocator services)
        {
            _events = services.Get<IEventHub>();

            if (CompanyCustomFieldIds.PrivatePerson >= 0)
            {
                _events.StartObserving<ReadEventArgs>("/InfoAreas/FI/PreRead", OnCompanyPreRead);
                _events.StartObserving<ReadEventArgs>("/InfoAreas/FI/PostRead", OnCompanyPostRead);
                _events.StartObserving<PreFindEventArgs>("/InfoAreas/FI/PreFind", OnCompanyPreFind);
                _events.StartObserving<PostFindEventArgs>("/InfoAreas/FI/PostFind", OnCompanyPostFind);
            }

            if (PersonCustomFieldIds.PrivatePerson < 0)
                return;

            _events.StartObserving<NewEventArgs>("/InfoAreas/KP/PreNew", OnPersonPreNew);
            _events.StartObserving<PreFindEventArgs>("/InfoAreas/KP/PreFind", OnPersonPreFind);
            _events.StartObserving<ReadEventArgs>("/InfoAreas/KP/PostRead", OnPersonPostRead);
            _events.StartObserving<PostFindEventArgs>("/InfoAreas/KP/PostFind", OnPersonPostFind);
        }
    }
}
