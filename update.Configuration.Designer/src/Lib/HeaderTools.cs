/*
 * Turns a posted header editor form into a Header with its buttons, info areas and links, and
 * writes it through HeaderDao unless the stored header changed after the form was loaded. Child
 * entries are listed by ';'-separated numbers in "buttonlist", "infoarealist" and "linklist", and
 * each number is appended to field names to find that entry's values. Link entries whose text was
 * typed by hand get a new text in the "header_link_texts" group of the configuration and vertical.
 * The Header is returned whether or not it was written.
 */
using update.Configuration.Designer.Channels;
using update.Configuration.Entities;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using System;
using System.Collections.Specialized;
using System.Globalization;

namespace update.Configuration.Designer.Lib
{
    internal static class HeaderTools
    {
        /// <summary>
        /// headerTextGroupId and headerTextId only serve as fallbacks for the "textgroupid" and
        /// "textid" fields.
        /// </summary>
        internal static Header SaveHeader(NameValueCollection form, IDatabaseConnection connection, UnitHistoryInfo historyInfo, int headerTextGroupId, int headerTextId, int configId, int verticalId)
        {
            Header header = new Header()
            {
                Id = form.GetInt32("headerid", -1),
                HeaderGroupId = form.GetInt32("headergroupid", -1),
                HeaderTypeId = form.GetInt32("headertypeid", -1),
                Name = form.GetString("headername", string.Empty),
                Flags = form.GetInt32("displaytype"),
                ImageName = form.GetString("imagename"),
                TextGroupId = form.GetInt32("textgroupid", headerTextGroupId),
                TextId = form.GetInt32("textid", headerTextId),
                Description = form.GetString("description", string.Empty),
                Buttons = EntityCollection.Create<HeaderButton>(),
                InfoAreas = EntityCollection.Create<HeaderInfoArea>(),
                Links = EntityCollection.Create<HeaderLink>(),
            };
            string buttons = form.GetString("buttonlist");
            if (!string.IsNullOrEmpty(buttons))
            {
                // For a "buttonlist" of "1;3", the button names come from "button1" and "button3".
                foreach (string buttonNr in buttons.Split(';'))
                {
                    header.Buttons.Add(new HeaderButton
                    {
                        HeaderId = header.Id,
                        ButtonName = form.GetString("button" + buttonNr),
                    });
                }
            }
            string infoAreas = form.GetString("infoarealist");
            if (!string.IsNullOrEmpty(infoAreas))
            {
                foreach (string infoAreaNr in infoAreas.Split(';'))
                {
                    // "InfoText_<nr>" must hold "textGroupId;textId": Convert.ToInt32 throws on a
                    // non-numeric part, and a value without ';' has no second element.
                    string[] textIds = form.GetString("InfoText_" + infoAreaNr).Split(';');
                    int textGroupId = Convert.ToInt32(textIds[0], CultureInfo.CurrentCulture);
                    int textId = Convert.ToInt32(textIds[1], CultureInfo.CurrentCulture);
                    // Any negative text group id or text id is stored as int.MinValue.
                    if (textGroupId < 0)
                    {
                        textGroupId = int.MinValue;
                    }
                    if (textId < 0)
                    {
                        textId = int.MinValue;
                    }
                    header.InfoAreas.Add(new HeaderInfoArea
                    {
                        HeaderId = header.Id,
                        TableId = form.GetInt32("InfoArea_" + infoAreaNr),
                        TextGroupId = textGroupId,
                        TextId = textId,
                        FieldGroupName = form.GetString("InfoFieldgroup_" + infoAreaNr),
                        HeaderGroupName = form.GetString("InfoHeadergroup_" + infoAreaNr),
                        FilterName = form.GetString("InfoFiltername_" + infoAreaNr),
                        TabCssName = form.GetString("InfoSublistkey_" + infoAreaNr),
                        SubListParams = form.GetString("InfoSubListParams_" + infoAreaNr),
                        ContextMenu = form.GetString("InfoContextMenu_" + infoAreaNr),
                        FormName = form.GetString("InfoForm_" + infoAreaNr),
                        SearchAndListName = form.GetString("InfoSearchAndList_" + infoAreaNr),
                        Flags = form.GetInt32("InfoFlags_" + infoAreaNr),
                        LinkId = form.GetInt32("link_" + infoAreaNr, int.MinValue),
                        ProcessId = form.GetInt32("processid_" + infoAreaNr, int.MinValue),
                    });
                }
            }
            string links = form.GetString("linklist");
            if (!string.IsNullOrEmpty(links))
            {
                var textGroupDao = DaoTools.CreateDao<TextGroupDao>(connection);
                foreach (string linkNr in links.Split(';'))
                {
                    string textId = form.GetString("LinkTextID_" + linkNr);
                    string msgNr = form.GetString("LinkMsg_" + linkNr);
                    string[] textValues = textId.Split(';');
                    int textGroupId = Convert.ToInt32(textValues[0], CultureInfo.CurrentCulture);
                    int linkTextId;
                    // A text group of -1 means the link text was typed rather than picked. The
                    // text in "LinkText_<nr>" is stored as a new text in the "header_link_texts"
                    // group, and that group is created first when GetTextGroupId returns -1. These
                    // texts are written even when the header update below is skipped.
                    if (textGroupId == -1)
                    {
                        textId = form.GetString("LinkText_" + linkNr);
                        textGroupId = textGroupDao.GetTextGroupId(verticalId, configId, "header_link_texts");
                        if (textGroupId == -1)
                        {
                            textGroupId = textGroupDao.Create("header_link_texts", configId, verticalId);
                        }
                        linkTextId = textGroupDao.CreateText(textGroupId, textId, textId, configId, verticalId).TextId;
                    }
                    else
                    {
                        linkTextId = Convert.ToInt32(textValues[1], CultureInfo.CurrentCulture);
                    }
                    int tmpMassageNr;
                    // A message number that is not an integer is stored as int.MinValue.
                    if (!int.TryParse(msgNr, out tmpMassageNr))
                    {
                        tmpMassageNr = int.MinValue;
                    }
                    header.Links.Add(new HeaderLink
                    {
                        HeaderId = header.Id,
                        TextGroupId = textGroupId,
                        TextId = linkTextId,
                        MessageNo = tmpMassageNr,
                        Flags = form.GetInt32("LinkFlags_" + linkNr, 0),
                    });
                }
            }
            string lastModifyTime = form.GetString("lastmodifytime");
            bool notSavedAlreadyUpdated = form.GetBool("notsavedalreadyupdated", false);
            bool validate = true;
            // The stored modification time is checked only for an existing header (Id > 0) whose
            // form carried "lastmodifytime", or whenever "notsavedalreadyupdated" is set.
            if ((lastModifyTime != null && header.Id > 0) || notSavedAlreadyUpdated)
            {
                string ctryModifyTime = Channel.GetLastModifyTime(header.Id, "Header");
                // The times compare as strings, ignoring case. If the stored time sorts after the
                // form's time, or if the flag is set, the update is skipped and the returned
                // header gets LastModifyTime "NOW".
                if ((ctryModifyTime != null && string.Compare(ctryModifyTime, lastModifyTime, true) > 0) ||
                    notSavedAlreadyUpdated)
                {
                    validate = false;
                    header.LastModifyTime = "NOW";
                }
            }
            if (validate)
            {
                DaoTools.CreateDao<HeaderDao>(connection).Update(header, historyInfo);
            }
            return header;
        }
    }
}
