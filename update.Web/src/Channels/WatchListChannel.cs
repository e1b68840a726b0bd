/*
 * Exposes the watch-list and change-notification operations of a notifications engine as channel
 * methods for the web client, and only an enterprise licence may use them. Most methods validate
 * the request and may turn an array of numeric field ids into field definitions from the database
 * schema for the watched info area. They then open an Autofac lifetime scope on the plug-in's
 * container, resolve one engine service and forward the request. The find and retrieve methods
 * read captions for all returned items in a single table-caption batch and replace each item with
 * a view model that carries a readable caption. Any failure inside a scope is rethrown as a plain
 * Exception whose message BuildErrorMessage localizes when it can.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Xml.XPath;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Services;
using update.Server.Contracts;
using update.Web.Base;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using Belnevo.NotificationsEngine.ServiceModel;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

using Autofac;
using Belnevo.Infrastructure;

namespace update.Web.Channels
{
    /// <summary>
    /// Most public methods follow the same order: licence check, null check, request enrichment,
    /// then one call inside a fresh lifetime scope. The class has no fields, so calls share no
    /// state beyond the static plug-in container and Services.
    /// </summary>
    [Channel]
    public class WatchListChannel : Channel
    {
        #region public Channel methods

        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual AddItemToWatchlistResponse AddItemToWatchList(AddItemToWatchlistRequest request, int[] selectedFields)
        {
            // The licence check runs before the null check, so a non-enterprise install reports
            // the licence error even for a null request.
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Any list the caller sent is replaced, so only fields named in selectedFields
            // survive. When selectedFields is null or empty, the engine receives an empty list
            // rather than null.
            request.NotifyOnSpecificFields = new List<FieldDefinitionDto>();
            if (selectedFields != null && selectedFields.Length > 0)
            {
                var dbSchema = Services.Get<IDatabaseSchema>();
                // If the watched item type is not a known info area id, every selected field is
                // ignored and the list stays empty.
                if (dbSchema.InfoAreaIds.Contains(request.WatchItemType))
                {
                    var infoArea = dbSchema[request.WatchItemType];
                    foreach (var selectedField in selectedFields)
                    {
                        // Ids with no matching field are skipped without error, and duplicates are
                        // not removed. For example, selectedFields {3, 99, 3} on an info area that
                        // has field 3 but no field 99 adds two identical entries for field 3.
                        var field = infoArea.Fields.FirstOrDefault(s=>s.FieldId==selectedField);
                        // The type is stored as the FieldDataType member name; Enum.GetName gives
                        // null for a value that has no named member.
                        if(field!=null)
                        request.NotifyOnSpecificFields.Add(new FieldDefinitionDto()
                        {
                            FieldDefinitionId = selectedField,
                            FieldDefinitionName = field.Name,
                            FieldDefinitionType = Enum.GetName(typeof (FieldDataType), field.DataType)
                        });
                    }
                }
            }
            //Fill User Creator email Address
            var repUser = CrmBaseSession.User.Rep as RepUser;
            // A rep that is not a RepUser leaves CreatorEmail as the caller sent it. Otherwise
            // Email2 is used only when Email1 is null or empty, and Email2 may itself be empty.
            if (repUser != null)
            {
                request.CreatorEmail = repUser.Email1;
                if(string.IsNullOrEmpty(request.CreatorEmail))
                    request.CreatorEmail = repUser.Email2;
            }            
            // Services resolved from this scope are disposed with it. The return inside the using
            // evaluates the engine call first, so the response is complete before disposal.
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IWatchlistSubscriptionsManager>();
                    return operation.AddItemToWatchlist(request);
                }
                catch (Exception ex)
                {
                    // Wrapping drops the original exception type and stack trace. Callers see only
                    // the message, localized by BuildErrorMessage when the failure is a
                    // DomainModelException.
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }


        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual RetrieveWatchlistSubscriptionsResponse ViewAllWatchers(RetrieveWatchlistSubscriptionsRequest request)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            // When the plug-in container has not been set, this method returns null instead of
            // resolving the retriever. That check comes before the request check, so a null
            // request then also yields null.
            if (NotificationsEnginePlugIn.Container == null)
                return null;

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IWatchlistSubscriptionsRetriever>();
                    // The retriever's response is passed through unchanged, without the caption
                    // enrichment the find methods apply.
                    return operation.RetrieveWatchlistSubscriptions(request);
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual DeleteItemFromWatchlistResponse DeleteItemFromWatchList(
            DeleteItemFromWatchlistRequest request)
        {
            // Removal goes to the same subscriptions manager as add and update, but takes no field
            // list and adds no creator e-mail.
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IWatchlistSubscriptionsManager>();
                    return operation.DeleteItemFromWatchlist(request);
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual string GetBusinessObjectName(RecordUid id)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            // An invalid uid is rejected before any read, so no service call is made for it.
            if (!id.IsValid)
                throw new ArgumentException("Failed to read business object name! Invalid record uid.");
            var objCaption = "";
            var recordCaption = "";
            // The service is chosen by the uid's info area, and the record is read only to get the
            // info area label from its schema.
            var service = Services.GetInfoAreaService(id.InfoAreaId);
            // A read result that is null or not a BusinessObjectBase makes the raw info area id
            // the first part.
            var boBase = service.Read((RecordId)id) as BusinessObjectBase;
            if (boBase != null)
                objCaption = boBase.Schema.InfoAreaLabel;
            else
                objCaption = id.InfoAreaId;

            // The record caption falls back to the record id's string form when no table caption
            // can be built.
            var tableCaptionItem = TableCaptionTools.Build(Services,id);
            if (tableCaptionItem != null)
                recordCaption = tableCaptionItem.Text;
            else
                recordCaption = id.RecordId.ToString();

            // The two parts are joined by a bare hyphen: label L and caption C give "L-C". The
            // find methods' fallback captions use " - " with spaces instead.
            return objCaption+"-"+recordCaption;
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual FindMyNotificationsResponse FindChangeNotifications(FindMyNotificationsRequest request
            , int[] selectedFields)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Matching fields are appended to request.ChangedFields rather than to a fresh list,
            // so entries already in the request stay and the selected ones are added after them.
            if (selectedFields != null && selectedFields.Length > 0)
            {
                var dbSchema = Services.Get<IDatabaseSchema>();
                if (dbSchema.InfoAreaIds.Contains(request.WatchItemType))
                {
                    var infoArea = dbSchema[request.WatchItemType];
                    foreach (var selectedField in selectedFields)
                    {
                        var field = infoArea.Fields.FirstOrDefault(s => s.FieldId == selectedField);
                        if (field != null)
                            request.ChangedFields.Add(new FieldDefinitionDto()
                            {
                                FieldDefinitionId = selectedField,
                                FieldDefinitionName = field.Name,
                                FieldDefinitionType = Enum.GetName(typeof(FieldDataType), field.DataType)
                            });
                    }
                }
            }

            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                // Both the inbox call and the caption read below run inside this try, so a
                // caption-service failure is wrapped with the same localized message as an engine
                // failure.
                try
                {
                    var operation = scope.Resolve<IChangeNotificationsInbox>();
                    var results = operation.FindMyNotifications(request);
                    var changeNotificationDtos = new List<ChangeNotificationDto>();

                    // A null response is returned as null, and an empty result list skips the
                    // caption read entirely.
                    if (results != null && results.FoundNotifications.Count > 0)
                    {
                        // All watched items are collected first so the table-caption service is
                        // called once per request rather than once per notification.
                        // TableCaptionName is also set to the info area id.
                        var tableCaptions = new List<UidAndTableCaptionName>(results.FoundNotifications.Count);
                        // RecordId.FromString parses the stored identifier. The later match
                        // compares the caption's RecordId.ToString() with that same identifier, so
                        // a caption is found only when the identifier round-trips to the same
                        // string.
                        results.FoundNotifications.ForEach(c => tableCaptions.Add(new UidAndTableCaptionName()
                        {
                            TableCaptionName = c.NotificationSubscription.WatchedItemType,
                            Uid = new RecordUid
                            {
                                InfoAreaId =  c.NotificationSubscription.WatchedItemType,
                                RecordId = RecordId.FromString(c.NotificationSubscription.WatchedItemIdentifier)
                            }
                        }));

                        // The batch read returns caption entries carrying Uid, Text and
                        // RecordExists, which the loop below searches.
                        var tables = Services.Get<ITableCaptionService>().Read(new ReadTableCaptionsRecords
                        {
                            Records = tableCaptions.ToArray()
                        });

                        foreach (var foundNotification in results.FoundNotifications)
                        {
                            var foundNotificationValue = new ChangeNotificationViewModel(foundNotification);
                            // A caption counts only when the info area, the record id string and
                            // RecordExists all match, so items whose records no longer exist get
                            // the fallback caption. The search is a linear scan over all captions
                            // for each notification.
                            var captionFound = tables.FirstOrDefault(f =>
                                        f.Uid.InfoAreaId == foundNotification.NotificationSubscription.WatchedItemType &&
                                        f.Uid.RecordId.ToString() ==
                                        foundNotification.NotificationSubscription.WatchedItemIdentifier &&
                                        f.RecordExists);
                            if (captionFound != null)
                                foundNotificationValue.ChangedItemCaption = captionFound.Text;
                            else
                                foundNotificationValue.ChangedItemCaption = foundNotification.NotificationSubscription.WatchedItemType + " - " + foundNotification.NotificationSubscription.WatchedItemIdentifier;
                            // ChangeNotificationViewModel goes into a list of
                            // ChangeNotificationDto, so it must derive from that DTO. The response
                            // keeps the base type while carrying the extra caption.
                            changeNotificationDtos.Add(foundNotificationValue);
                        }
                        // The original list is emptied before the response points at the new one,
                        // so any other holder of the old list reference sees it empty.
                        results.FoundNotifications.Clear();
                        results.FoundNotifications = changeNotificationDtos;
                    }
                 
                    // Results keep the engine's order, because view models are added in the order
                    // the engine returned them.
                    return results;
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }
        [ChannelMethod]
        [CLSCompliant(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public virtual FindWatchlistSubscriptionsResponse FindWatchlistSubscriptions(
            FindWatchlistSubscriptionsRequest request, int[] selectedFields)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            // As in FindChangeNotifications, fields are appended to the request's existing
            // FieldDefinitions list instead of replacing it.
            if (selectedFields != null && selectedFields.Length > 0)
            {
                var dbSchema = Services.Get<IDatabaseSchema>();
                if (dbSchema.InfoAreaIds.Contains(request.WatchItemType))
                {
                    var infoArea = dbSchema[request.WatchItemType];
                    foreach (var selectedField in selectedFields)
                    {
                        var field = infoArea.Fields.FirstOrDefault(s => s.FieldId == selectedField);
                        if (field != null)
                            request.FieldDefinitions.Add(new FieldDefinitionDto()
                            {
                                FieldDefinitionId = selectedField,
                                FieldDefinitionName = field.Name,
                                FieldDefinitionType = Enum.GetName(typeof(FieldDataType), field.DataType)
                            });
                    }
                }
            }
            // The retriever call runs first, and the subscriptions are enriched only after it
            // succeeds. Both steps sit inside the try, so either failure is wrapped.
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IWatchlistSubscriptionsRetriever>();
                    var results = operation.FindWatchlistSubscriptions(request);
                    var watchlistSubscriptionDtos = new List<WatchlistSubscriptionDto>();

                    // This uses the same caption batching as for notifications, keyed on the
                    // subscription's own WatchedItemType and WatchedItemIdentifier rather than a
                    // nested NotificationSubscription.
                    if (results != null && results.FoundWatchlistSubscriptions.Count > 0)
                    {
                        var tableCaptions = new List<UidAndTableCaptionName>(results.FoundWatchlistSubscriptions.Count);
                        results.FoundWatchlistSubscriptions.ForEach(c => tableCaptions.Add(new UidAndTableCaptionName()
                        {
                            TableCaptionName = c.WatchedItemType,
                            Uid = new RecordUid
                            {
                                InfoAreaId = c.WatchedItemType,
                                RecordId = RecordId.FromString(c.WatchedItemIdentifier)
                            }
                        }));

                        var tables = Services.Get<ITableCaptionService>().Read(new ReadTableCaptionsRecords
                        {
                            Records = tableCaptions.ToArray()
                        });

                        foreach (var foundNotification in results.FoundWatchlistSubscriptions)
                        {
                            // Each subscription becomes a WatchlistSubscriptionDtoViewModel, which
                            // must derive from WatchlistSubscriptionDto to go into that list, and
                            // it gets WatchedItemCaption rather than ChangedItemCaption.
                            var foundNotificationValue = new WatchlistSubscriptionDtoViewModel(foundNotification);
                            var captionFound = tables.FirstOrDefault(f =>
                                        f.Uid.InfoAreaId == foundNotification.WatchedItemType &&
                                        f.Uid.RecordId.ToString() ==
                                        foundNotification.WatchedItemIdentifier &&
                                        f.RecordExists);
                            if (captionFound != null)
                                foundNotificationValue.WatchedItemCaption = captionFound.Text;
                            else
                                foundNotificationValue.WatchedItemCaption = foundNotification.WatchedItemType + " - " + foundNotification.WatchedItemIdentifier;
                            watchlistSubscriptionDtos.Add(foundNotificationValue);
                        }
                        // The found list is cleared and replaced the same way as in
                        // FindChangeNotifications, with the same effect on anyone holding the old
                        // list.
                        results.FoundWatchlistSubscriptions.Clear();
                        results.FoundWatchlistSubscriptions = watchlistSubscriptionDtos;
                    }

                    return results;
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual MarkNotificationsAsReadResponse MarkNotificationsAsRead(MarkNotificationsAsReadRequest request)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    // Mark-as-read goes to the notifications manager, not the inbox used by the
                    // read-side methods, and its response is returned as is.
                    var operation = scope.Resolve<IChangeNotificationsManager>();
                    return operation.MarkNotificationsAsRead(request);
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public virtual DeactivateWatchlistItemResponse DeactivateWatchlistItem(DeactivateWatchlistItemRequest request)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    // Deactivation and activation both go to the subscriptions manager and pass
                    // the request through without any field enrichment.
                    var operation = scope.Resolve<IWatchlistSubscriptionsManager>();
                    return operation.DeactivateWatchlistItem(request);
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }
        [ChannelMethod]
        [CLSCompliant(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public virtual ActivateWatchlistItemResponse ActivateWatchlistItem(ActivateWatchlistItemRequest request)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IWatchlistSubscriptionsManager>();
                    return operation.ActivateWatchlistItem(request);
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual RetrieveAllMyRecentNotificationsResponse RetrieveAllMyRecentNotifications(
            RetrieveAllMyRecentNotificationsRequest request)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IChangeNotificationsInbox>();
                    // The recent-notifications list gets the same caption enrichment as
                    // FindChangeNotifications, but the request itself is not enriched with fields.
                    var results = operation.RetrieveAllMyRecentNotifications(request);
                    var changeNotificationDtos = new List<ChangeNotificationDto>();

                    if (results != null && results.AllMyRecentNotifications.Count > 0)
                    {
                        var tableCaptions = new List<UidAndTableCaptionName>(results.AllMyRecentNotifications.Count);
                        results.AllMyRecentNotifications.ForEach(c => tableCaptions.Add(new UidAndTableCaptionName()
                        {
                            TableCaptionName = c.NotificationSubscription.WatchedItemType,
                            Uid = new RecordUid
                            {
                                InfoAreaId = c.NotificationSubscription.WatchedItemType,
                                RecordId = RecordId.FromString(c.NotificationSubscription.WatchedItemIdentifier)
                            }
                        }));

                        var tables = Services.Get<ITableCaptionService>().Read(new ReadTableCaptionsRecords
                        {
                            Records = tableCaptions.ToArray()
                        });

                        foreach (var foundNotification in results.AllMyRecentNotifications)
                        {
                            var foundNotificationValue = new ChangeNotificationViewModel(foundNotification);
                            var captionFound = tables.FirstOrDefault(f =>
                                        f.Uid.InfoAreaId == foundNotification.NotificationSubscription.WatchedItemType &&
                                        f.Uid.RecordId.ToString() ==
                                        foundNotification.NotificationSubscription.WatchedItemIdentifier &&
                                        f.RecordExists);
                            if (captionFound != null)
                                foundNotificationValue.ChangedItemCaption = captionFound.Text;
                            else
                                foundNotificationValue.ChangedItemCaption = foundNotification.NotificationSubscription.WatchedItemType + " - " + foundNotification.NotificationSubscription.WatchedItemIdentifier;
                            changeNotificationDtos.Add(foundNotificationValue);
                        }
                        results.AllMyRecentNotifications.Clear();
                        results.AllMyRecentNotifications = changeNotificationDtos;
                    }

                    return results;
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }
        [ChannelMethod]
        [CLSCompliant(false)]
        public virtual RetrieveAllMyTodayNotificationsResponse RetrieveAllMyTodayNotifications(
            RetrieveAllMyTodayNotificationsRequest request)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {
                    var operation = scope.Resolve<IChangeNotificationsInbox>();
                    // This matches RetrieveAllMyRecentNotifications except for the inbox call and
                    // for AllMyTodayNotifications being the list that is read and replaced.
                    var results = operation.RetrieveAllMyTodayNotifications(request);
                    var changeNotificationDtos = new List<ChangeNotificationDto>();

                    if (results != null && results.AllMyTodayNotifications.Count > 0)
                    {
                        var tableCaptions = new List<UidAndTableCaptionName>(results.AllMyTodayNotifications.Count);
                        results.AllMyTodayNotifications.ForEach(c => tableCaptions.Add(new UidAndTableCaptionName()
                        {
                            TableCaptionName = c.NotificationSubscription.WatchedItemType,
                            Uid = new RecordUid
                            {
                                InfoAreaId = c.NotificationSubscription.WatchedItemType,
                                RecordId = RecordId.FromString(c.NotificationSubscription.WatchedItemIdentifier)
                            }
                        }));

                        var tables = Services.Get<ITableCaptionService>().Read(new ReadTableCaptionsRecords
                        {
                            Records = tableCaptions.ToArray()
                        });

                        foreach (var foundNotification in results.AllMyTodayNotifications)
                        {
                            var foundNotificationValue = new ChangeNotificationViewModel(foundNotification);
                            var captionFound = tables.FirstOrDefault(f =>
                                        f.Uid.InfoAreaId == foundNotification.NotificationSubscription.WatchedItemType &&
                                        f.Uid.RecordId.ToString() ==
                                        foundNotification.NotificationSubscription.WatchedItemIdentifier &&
                                        f.RecordExists);
                            if (captionFound != null)
                                foundNotificationValue.ChangedItemCaption = captionFound.Text;
                            else
                                foundNotificationValue.ChangedItemCaption = foundNotification.NotificationSubscription.WatchedItemType + " - " + foundNotification.NotificationSubscription.WatchedItemIdentifier;
                            changeNotificationDtos.Add(foundNotificationValue);
                        }
                        results.AllMyTodayNotifications.Clear();
                        results.AllMyTodayNotifications = changeNotificationDtos;
                    }

                    return results;
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }

        [ChannelMethod]
        [CLSCompliant(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public virtual UpdateWatchlistItemResponse UpdateWatchlistItem(UpdateWatchlistItemRequest request, int[] selectedFields)
        {
            if (Application.IsEnterpriseVersion == false) throw new InvalidOperationException("Notifications engine enabled only in enterprise license version.");
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // As in AddItemToWatchList, the field list is rebuilt from selectedFields, so an
            // update with null or empty selectedFields sends an empty list to the engine.
            request.NotifyOnSpecificFields = new List<FieldDefinitionDto>();
            if (selectedFields != null && selectedFields.Length > 0)
            {
                var dbSchema = Services.Get<IDatabaseSchema>();
                if (dbSchema.InfoAreaIds.Contains(request.WatchItemType))
                {
                    var infoArea = dbSchema[request.WatchItemType];
                    foreach (var selectedField in selectedFields)
                    {
                        var field = infoArea.Fields.FirstOrDefault(s => s.FieldId == selectedField);
                        if (field != null)
                            request.NotifyOnSpecificFields.Add(new FieldDefinitionDto()
                            {
                                FieldDefinitionId = selectedField,
                                FieldDefinitionName = field.Name,
                                FieldDefinitionType = Enum.GetName(typeof(FieldDataType), field.DataType)
                            });
                    }
                }
            }

            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                try
                {                    
                    var operation = scope.Resolve<IWatchlistSubscriptionsManager>();
                    // The update is forwarded without the creator e-mail that AddItemToWatchList
                    // fills in.
                    return operation.UpdateWatchlistItem(request);
                }
                catch (Exception ex)
                {
                    throw new Exception(BuildErrorMessage(ex));
                }
            }
        }
        #endregion


        #region private methods and classes

        /// <summary>
        /// Returns the exception's own message unless it is a DomainModelException whose error key
        /// has a translation in the current text set. In that case the translation is used as a
        /// format string filled with the exception's parameters: a text "Item {0} is locked" with
        /// parameter "X" gives "Item X is locked".
        /// </summary>
        private string BuildErrorMessage(Exception exception)
        {
            var message = exception.Message;
            var domainModelException = exception as DomainModelException;
            if(domainModelException != null)
            {
                var notificationErrorKey = domainModelException.GetNotificationErrorKey;
                var notificationParams = domainModelException.GetNotificationErrorParams;
                var translatedError = update.Configuration.Texts.Current[notificationErrorKey];
                // A null lookup keeps the untranslated message. A translation with a placeholder
                // index beyond the supplied parameters makes string.Format throw a
                // FormatException, which then leaves the caller's catch block in place of the
                // wrapped exception.
                if (translatedError != null)
                    message = string.Format(translatedError, notificationParams);
            }
            return message;
        }
        #endregion
    }
}
