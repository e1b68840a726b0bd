/*
 * Reacts to record updates by sending change notifications to watchlist subscribers. LoadOldValues
 * reads the stored record and attaches it to the update command. InfoAreaChanged then runs in the
 * enterprise version only: it looks up active watchlist subscriptions for the record, builds a
 * request listing the old and new values of each changed schema field, and passes it to the change
 * notifier. When any active subscription asks for email, the request also gets an HTML body,
 * subject, sender, retry limit and open-tracking pixel built from settings and the record URL.
 * Per-call services come from a child lifetime scope, and every exception in InfoAreaChanged is
 * logged rather than thrown.
 */
using Autofac;
using Belnevo.Infrastructure.Diagnostics.Logging;
using Belnevo.NotificationsEngine.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Settings;

namespace update.Web.Services
{
    public class DefaultInfoAreaChangesObserver : IInfoAreaChangesObserver
    {
        /// <summary>
        /// The root container; each InfoAreaChanged call opens a child scope from it so the
        /// services it resolves do not outlive the call.
        /// </summary>
        private readonly IContainer _container;
        private readonly ILogger<DefaultInfoAreaChangesObserver> _logger;

        public DefaultInfoAreaChangesObserver(IContainer container)
        {
            _container = container;
            // The logger is resolved once, here, from the root container and is shared by every
            // call.
            _logger = container.Resolve<ILogger<DefaultInfoAreaChangesObserver>>();
        }

        /// <summary>
        /// Reads the stored record and keeps it as BusinessObjectBeforeUpdate, which
        /// InfoAreaChanged uses for old values. This must therefore run first, while the store
        /// still holds the old data.
        /// </summary>
        public void LoadOldValues(IUpdateCommand updateCommand)
        {
            var command = updateCommand.InfoArea.CreateCommand<IReadCommand>();
            command.OutputFields.Add(updateCommand.BusinessObject.FieldIds);
            // A dependent catalog field also needs its parent catalog's value, so the parent of
            // each changed child catalog is added to the read even when the parent itself did not
            // change.
            foreach (var fieldId in updateCommand.BusinessObject.FieldIds)
            {
                var fieldSchema = updateCommand.InfoArea.Schema.Fields.FirstOrDefault(s => s.FieldId == fieldId);
                // The Contains check stops a parent from being added twice when it is already an
                // output field, for example when it was updated together with the child.
                if (fieldSchema != null && fieldSchema.IsCatalog() && fieldSchema.HasParentCatalog() &&
                    !command.OutputFields.Contains(fieldSchema.CatalogParentFieldId))
                {
                    command.OutputFields.Add(new[] { fieldSchema.CatalogParentFieldId });
                }
            }
            command.RecordId = updateCommand.BusinessObject.RecordId;
            // Using the update's catalog encoding makes old catalog values come back in the same
            // form as the new values they are reported next to.
            command.CatalogValueEncoding = updateCommand.BusinessObject.CatalogValueEncoding;
            updateCommand.BusinessObjectBeforeUpdate = command.Execute();
        }

        public void InfoAreaChanged(IUpdateCommand updateCommand)
        {
            try
            {
                // Outside the enterprise version, no notification is built and nothing is logged.
                if (!Application.IsEnterpriseVersion)
                {
                    return;
                }
                // An update with no field ids produces no log entry and no notification.
                if ((updateCommand.BusinessObject.FieldIds != null) && (updateCommand.BusinessObject.FieldIds.Count() > 0))
                {
                    _logger.Debug("Info area of type {0} and record id {1} updated... Business object representation : {2}.",
                        updateCommand.BusinessObject.Uid.InfoAreaId,
                        updateCommand.BusinessObject.Uid.RecordId,
                        updateCommand.BusinessObject.ToString());
                    // Services resolved from this scope are disposed when the block exits,
                    // including through the early return taken when no sender address is set.
                    using (var scope = _container.BeginLifetimeScope())
                    {
                        var watchlistSubscriptionsResponse = scope.Resolve<IWatchlistSubscriptionsRetriever>().RetrieveWatchlistSubscriptions(
                                new RetrieveWatchlistSubscriptionsRequest
                                {
                                    ItemToWatchIdentifier = updateCommand.BusinessObject.Uid.RecordId.ToString(),
                                    WatchItemType = updateCommand.BusinessObject.Uid.InfoAreaId
                                });
                        if (watchlistSubscriptionsResponse != null)
                        {
                            if (watchlistSubscriptionsResponse.WatchlistSubscriptions != null)
                            {
                                // Inactive subscriptions are ignored; if none is active, the
                                // request is never built or sent.
                                var watchListSubscriptions = watchlistSubscriptionsResponse.WatchlistSubscriptions.FindAll(s => s.IsActive);
                                if (watchListSubscriptions != null && watchListSubscriptions.Count > 0)
                                {
                                    var notifier = scope.Resolve<IChangesNotifier>();
                                    NotifyAboutChangesRequest notifyRequest = new NotifyAboutChangesRequest
                                    {
                                        ChangedItemType = updateCommand.BusinessObject.Uid.InfoAreaId,
                                        ChangedItemIdentifier = updateCommand.BusinessObject.Uid.RecordId.ToString(),
                                        DateOfChange = DateTime.Now,
                                        ChangedByUsername = updateCommand.BusinessObject.Session.User.UserName,
                                        ChangedById = updateCommand.BusinessObject.Session.User.RepId,
                                        ChangedByFullName = updateCommand.BusinessObject.Session.User.RepName
                                    };
                                    // Email fields are filled only when at least one active
                                    // subscription wants email; the request is sent either way.
                                    var emailSubscriptions = watchListSubscriptions.Any(a => a.IsEmailNotification);
                                    if (emailSubscriptions)
                                    {
                                        //email notification
                                        //get the link to the info area instance
                                        var settingsManager = updateCommand.InfoArea.Services.Get<ISettingsManager>();
                                        IRecordUrl recordUrl = updateCommand.InfoArea.Services.Get<IUrlBuilderService>().BuildUrl(updateCommand.InfoArea.Services, updateCommand.BusinessObject.Uid, updateCommand.BusinessObject.Uid.InfoAreaId);
                                        string baseUrl = null;
                                        // The HOST property supplies the base address for the
                                        // open-tracking image. Without it, the concatenation below
                                        // leaves a pixel path that starts at '/' with no host.
                                        if (recordUrl.Properties != null && recordUrl.Properties.Keys.Contains("HOST"))
                                        {
                                            baseUrl = recordUrl.Properties["HOST"].ToString();
                                        }
                                        if (string.IsNullOrEmpty(baseUrl))
                                        {
                                            _logger.Warn("Application uri is not recognized therefore email tracking pixel will not work properly.");
                                        }
                                        // The link placed in the email is the record URL built for
                                        // the IPhone application type.
                                        string recordOpenUrl = recordUrl.UrlFor(ApplicationType.IPhone); ;
                                        int numberOfAttempts = settingsManager.GetValueAs<int>(updateCommand.InfoArea.Services, "EMail.ChangeNotification.MaximumEmailSendAttempts");
                                        // A configured attempt count of zero or less falls back to
                                        // three.
                                        if (numberOfAttempts <= 0)
                                        {
                                            numberOfAttempts = 3;
                                        }
                                        string fromAddress = settingsManager.GetValueAs<string>(updateCommand.InfoArea.Services, "EMail.ChangeNotification.From");
                                        // A missing sender address returns from the whole method,
                                        // so no notification of any kind, not even a non-email
                                        // one, is sent for this change.
                                        if (string.IsNullOrEmpty(fromAddress))
                                        {
                                            _logger.Warn("EMail.ChangeNotification.From not defined therefore change notification not registered and ignored. Please create and set EMail.ChangeNotification.From web configuration parameter.");
                                            return;
                                        }
                                        string emailBodyTemplate = settingsManager.GetValueAs<string>(updateCommand.InfoArea.Services, "EMail.ChangeNotification.Body");
                                        // Fallback HTML body: {0} receives the encoded record
                                        // name, {1} the encoded record link and {2} the encoded
                                        // record title.
                                        if (string.IsNullOrEmpty(emailBodyTemplate))
                                        {
                                            emailBodyTemplate = @"<p>As requested, you will receive a notification for a change done to the record {0}. </p> <p>To open the record in Northwind Suite please click on the link below.</p><br /> <a href='{1}' title='{2}'>{2}</a>";
                                        }
                                        string emailSubjectTemplate = settingsManager.GetValueAs<string>(updateCommand.InfoArea.Services, "EMail.ChangeNotification.Subject");
                                        if (string.IsNullOrEmpty(emailSubjectTemplate))
                                        {
                                            // Fallback subject; its {0} also receives the encoded
                                            // record name.
                                            emailSubjectTemplate = @"<h1>You have a new notification for {0}</h1>";
                                        }
                                        // The name, link and title are HTML-encoded before going
                                        // into the HTML templates, so their text cannot alter the
                                        // markup.
                                        var shortName = WebUtility.HtmlEncode(GetBusinessObjectName(updateCommand.InfoArea.Services, updateCommand.BusinessObject.Uid));
                                        notifyRequest.EmailIsHtml = true;
                                        notifyRequest.EmailBody = string.Format(emailBodyTemplate, shortName, WebUtility.HtmlEncode(recordOpenUrl), WebUtility.HtmlEncode(recordUrl.Title));
                                        notifyRequest.EmailFrom = fromAddress;
                                        notifyRequest.EmailSubject = string.Format(emailSubjectTemplate, shortName);
                                        // The {0} in this string is not formatted here; only the
                                        // base address is filled in.
                                        notifyRequest.EmailOpenTrackingUrl = "<img width='1' height='1' src='" + baseUrl + "/EmailTracker.ashx?emailMessageHash={0}'/>";
                                        notifyRequest.MaximumEmailSendAttempts = numberOfAttempts;
                                    }
                                    // Changes is built for every sent request, email or not, from
                                    // the field ids of the update.
                                    notifyRequest.Changes = new List<FieldChangeDto>();
                                    foreach (int changedFieldId in updateCommand.BusinessObject.FieldIds)
                                    {
                                        // A field id missing from the info area schema is skipped
                                        // and gets no change entry.
                                        var schemaField = updateCommand.InfoArea.Schema.Fields.FirstOrDefault(s => s.FieldId == changedFieldId);
                                        if (schemaField != null)
                                        {
                                            var fieldChangeDto = new FieldChangeDto();
                                            string updatedValue, oldValue = null;
                                            // A dependent catalog value is reported together with
                                            // its parent as value~parent. The new parent comes
                                            // from the update when the parent was also changed,
                                            // and otherwise from the old record. For example,
                                            // replacing child 3 with child 5 under an unchanged
                                            // parent 2 gives UpdatedValue 5~2 and OldValue 3~2; if
                                            // the parent also moved from 1 to 2, OldValue becomes
                                            // 3~1.
                                            if (schemaField.IsCatalog() && schemaField.HasParentCatalog())
                                            {
                                                if (updateCommand.BusinessObject.FieldIds.Contains(schemaField.CatalogParentFieldId))
                                                {
                                                    updatedValue = updateCommand.BusinessObject.Get(changedFieldId) + "~" + updateCommand.BusinessObject.Get(schemaField.CatalogParentFieldId);
                                                }
                                                else
                                                {
                                                    updatedValue = updateCommand.BusinessObject.Get(changedFieldId) + "~" + updateCommand.BusinessObjectBeforeUpdate.Get(schemaField.CatalogParentFieldId);
                                                }
                                                oldValue = updateCommand.BusinessObjectBeforeUpdate.Get(changedFieldId) + "~" + updateCommand.BusinessObjectBeforeUpdate.Get(schemaField.CatalogParentFieldId);
                                            }
                                            else
                                            {
                                                updatedValue = updateCommand.BusinessObject.Get(changedFieldId);
                                                oldValue = updateCommand.BusinessObjectBeforeUpdate.Get(changedFieldId);
                                            }
                                            fieldChangeDto.UpdatedValue = updatedValue;
                                            fieldChangeDto.OldValue = oldValue;
                                            fieldChangeDto.FieldDefinitionId = changedFieldId;
                                            fieldChangeDto.FieldDefinitionName = schemaField.Name;
                                            // The data type is sent as its enum member name;
                                            // Enum.GetName returns null for a value that is not a
                                            // defined member.
                                            fieldChangeDto.FieldDefinitionType = Enum.GetName(typeof(FieldDataType), schemaField.DataType);
                                            notifyRequest.Changes.Add(fieldChangeDto);
                                        }
                                    }
                                    var response = notifier.NotifyAboutChanges(notifyRequest);
                                    // Success is logged only when the notifier reports created
                                    // notifications; a null or empty response is passed over
                                    // silently.
                                    if (response != null && response.CreatedChangeNotifications != null && response.CreatedChangeNotifications.Count > 0)
                                    {
                                        _logger.Debug("Notify about changes successfully performed and created {0} notifications...", response.CreatedChangeNotifications.Count);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including one from settings, URL building or the notifier, is
                // logged and swallowed, so the caller never sees an exception from this method.
                _logger.Error(ex, "Failed to process info area change notification.");
            }
        }

        /// <summary>
        /// Builds a name of the form label-caption; for example, an info area label Account and
        /// caption text Main Office give Account-Main Office. An invalid uid throws
        /// ArgumentException, which the catch in InfoAreaChanged turns into a logged error.
        /// </summary>
        private static string GetBusinessObjectName(update.Lib.Contracts.Services.IServiceLocator services, RecordUid id)
        {
            if (!id.IsValid)
            {
                throw new ArgumentException("Failed to read business object name! Invalid record uid.");
            }
            string desc = "";
            string name = "";
            // The label comes from the record's schema when the read returns a BusinessObjectBase;
            // otherwise the raw info area id is used.
            var bo = services.GetInfoAreaService(id.InfoAreaId).Read(id) as BusinessObjectBase;
            if (bo != null)
            {
                desc = bo.Schema.InfoAreaLabel;
            }
            else
            {
                desc = id.InfoAreaId;
            }
            // When no table caption can be built, the record id is used as the name.
            var tableResult = update.Crm.Lib.TableCaptionTools.Build(services, id);
            if (tableResult != null)
            {
                name = tableResult.Text;
            }
            else
            {
                name = id.RecordId.ToString();
            }
            return desc + "-" + name;
        }
    }
}
