/*
 * Exposes reading, searching, creating, updating and deleting of text groups, their texts,
 * per-language texts and custom texts as channel methods. Each method opens its own connection and
 * creates a TextGroupDao or TextGroupCustomTextDao on it. For most writes it also reads the owning
 * TextGroup and passes it to OnEntityChange, so listeners learn which group changed. Reads and
 * searches resolve through Session.ConfigurationHierarchy unless a config or vertical id is
 * supplied. Write methods carry DemandAccess on TextGroup with Create, Update or Delete, and
 * several pass an optional UnitHistoryInfo straight to the DAO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels {
    
    [Channel]
    [DemandAccess(typeof(TextGroup))]
    public class TextChannel : Channel {
        
        #region Default Texts

        [ChannelMethod]
        internal TextGroupText ReadDefaultTextById(int textGroupId, int index, int configId = -1) {
            using(var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                // A negative configId (the default is -1) uses the session's hierarchy. Any other
                // value builds the hierarchy for that config under the session vertical; for
                // example, configId 12 gives GetHierarchy(12, Session.VerticalId).
                var configHierarchy = (configId < 0) ? Session.ConfigurationHierarchy : ConfigurationTools.GetHierarchy(configId, Session.VerticalId);   
                return dao.ReadTextById(textGroupId, index, configHierarchy);
            }
        }
        
        [ChannelMethod]
        internal TextGroupText ReadDefaultTextByName(string textGroupName, int index) {
            using(var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                var texts = dao.FindDefaultAndUserTexts(textGroupName, Session.ConfigurationHierarchy);
                // Picks the first text whose Index matches from the combined default and user
                // texts; returns null when the DAO returns null or no text has that index.
                return (texts != null) ? texts.FirstOrDefault(textGroupText => textGroupText.Index == index) : null;
            }
        }

        [ChannelMethod]
        internal IEntityCollection<TextGroupText> FindDefaultTexts(string textGroupName) {
            using(var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                // Differs from FindTexts only in the DAO call: FindTextsByName here versus
                // FindDefaultAndUserTexts there.
                return dao.FindTextsByName(textGroupName, Session.ConfigurationHierarchy);
            }
        }

        [ChannelMethod]
        internal IEntityCollection<TextGroupText> FindTexts(string textGroupName) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                return dao.FindDefaultAndUserTexts(textGroupName, Session.ConfigurationHierarchy);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal TextGroupText AddText(TextGroupText text) {
            using(var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);

                dao.AddText(text);
                // The group is looked up by text.Id after AddText, and the event reports an Update
                // of that group rather than a Create of the text.
                var textGroup = dao.ReadByTextId(text.Id);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });

                // Returns the same object that was passed in, as dao.AddText left it.
                return text;
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Create)]
        internal TextGroup AddTextGroup(TextGroup textGroup) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);

                dao.Create(textGroup);

                // The Create event carries the same instance that dao.Create received.
                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Create
                });
                return textGroup;
            }
        } 

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal TextGroup RenameTextGroup(TextGroup textGroup, string newName) {
            using(var connection = Database.OpenConnection()) {
                // Unlike the other writes in this class, a rename raises no OnEntityChange.
                return CreateDao<TextGroupDao>(connection).RenameTextGroup(Session.ConfigurationHierarchy, textGroup, newName);
            }
        }

        [ChannelMethod]
        internal IEntityCollection<TextGroup> FindTextGroups() {
            using (var connection = Database.OpenConnection()) {
                return CreateDao<TextGroupDao>(connection).Find(Session.ConfigurationHierarchy);
            }
        }


        [ChannelMethod]
        internal IList<TextSearchResultItem> SearchText(string searchTerm, TextSearchOptions options) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                // Only the config ids of the session hierarchy are kept; the vertical is replaced
                // by the one chosen on the next line.
                var configIds = Session.ConfigurationHierarchy.AsEnumerable().Select(c => c.ConfigId);
                // A negative options.VerticalId falls back to the session vertical. For example,
                // -1 searches under Session.VerticalId, while 0 or higher searches that vertical
                // with the session's config ids.
                var verticalId = options.VerticalId >= 0 ? options.VerticalId : Session.VerticalId;
                var config = ConfigAndVerticalIdHierarchy.From(configIds, verticalId);
                return dao.SearchText(config, searchTerm, options);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void UpdateLanguageText(int textId, int langId, string text, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            // The entity carries only the session config, the session vertical, the text id and
            // the one language text set below, so the DAO receives just that language's text on
            // it.
            var entity = new TextGroupText {
                ConfigId = Session.ConfigId,
                VerticalId = Session.VerticalId,
                Id = textId
            };

            entity.SetTextForLanguage(langId, text);

            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                // The group is read before the update, so the event carries the group as it was
                // loaded before the write.
                var textGroup = dao.ReadByTextId(textId);
                dao.UpdateLanguageTexts(entity, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void UpdateLanguageCustomText(int textId, int langId, string text, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            // Unlike UpdateLanguageText, the language and text are plain properties of a
            // custom-text entity, which is written through TextGroupCustomTextDao rather than
            // TextGroupDao.
            var entity = new TextGroupCustomText {
                ConfigId = Session.ConfigId,
                VerticalId = Session.VerticalId,
                TextId = textId,
                LanguageId = langId,
                Text = text
            };

            using(var connection = Database.OpenConnection()) {
                var textGroup = CreateDao<TextGroupDao>(connection).ReadByTextId(textId);
                // This overwrites the ConfigId on the loaded object only, with the session config.
                // It is used just for the change event and is not saved here.
                textGroup.ConfigId = Session.ConfigId;

                var textGroupCustomTextDao = CreateDao<TextGroupCustomTextDao>(connection);
                textGroupCustomTextDao.Update(entity, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void UpdateDefaultText(TextGroupText entity, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                // Same order as UpdateLanguageText: read the group first, then update the whole
                // entity, then raise an Update event.
                var textGroup = dao.ReadByTextId(entity.Id);
                dao.UpdateDefaultText(entity, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void UpdateDefaultCustomText(TextGroupCustomText entity, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                var textGroup = CreateDao<TextGroupDao>(connection).ReadByTextId(entity.TextId);
                // As in UpdateLanguageCustomText, the session config is stamped on the event's
                // group before the custom text is written.
                textGroup.ConfigId = Session.ConfigId;

                var textGroupCustomTextDao = CreateDao<TextGroupCustomTextDao>(connection);
                textGroupCustomTextDao.Update(entity, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Delete)]
        internal void DeleteTextGroup(int textGroupId, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                // The group is read before Delete, so the event still has the loaded group after
                // the row is removed.
                var textGroup = dao.ReadById(textGroupId);

                dao.Delete(textGroupId, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Delete
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void DeleteText(int textId, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                var textGroup = dao.ReadByTextId(textId);

                // Removing a single text is reported as an Update of its group, not as a Delete.
                dao.DeleteText(textId, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void DeleteLanguageText(int textId, int langId, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                var dao = CreateDao<TextGroupDao>(connection);
                var textGroup = dao.ReadByTextId(textId);

                // Removing one language of a text is likewise reported as an Update of the group.
                dao.DeleteLanguageText(textId, langId, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void DeleteLanguageCustomText(int textId, int langId, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                var textGroup = CreateDao<TextGroupDao>(connection).ReadByTextId(textId);
                textGroup.ConfigId = Session.ConfigId;

                // Deletes the custom text for one language through the channel's Configuration;
                // DeleteCustomText below uses the overload without a language id.
                CreateDao<TextGroupCustomTextDao>(connection).Delete(Configuration, textId, langId, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void DeleteCustomText(int textId, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                // Same preparation as DeleteLanguageCustomText, but Delete is called without a
                // language id.
                var textGroup = CreateDao<TextGroupDao>(connection).ReadByTextId(textId);
                textGroup.ConfigId = Session.ConfigId;

                CreateDao<TextGroupCustomTextDao>(connection).Delete(Configuration, textId, historyInfo);

                OnEntityChange(new EntityChangeEventArgs {
                    Entity = textGroup,
                    Operation = EntityChangeOperation.Update
                });
            }
        }


        [ChannelMethod]
        [DemandAccess(typeof(TextGroup), EntityAccessType.Update)]
        internal void CopyCustomText(int textId, Contracts.Services.UnitHistoryInfo historyInfo = null) {
            using (var connection = Database.OpenConnection()) {
                // Copies through the session hierarchy and raises no change event.
                CreateDao<TextGroupCustomTextDao>(connection).Copy(Session.ConfigurationHierarchy, textId, historyInfo);
            }
        }

        #endregion
    }
}
