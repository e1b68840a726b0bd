// Stands in for the Lyris HQ API's account state and its calls (type/activity) that the CRM makes: list query-listdata,
// demographic query-all and enable, message add and update. Each call's DATASET names the site (SITE_ID), the API
// password (DATA type="extra" id="password") and, where a mailing list is concerned, the list (MLID); an unknown
// site, password, list, demographic or message, and a message without subject or valid sender, answer TYPE error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace LyrisHq
{
    public sealed class Api
    {
        private sealed class MailingList
        {
            public string Id, Name;
            public List<Demographic> Demographics = new List<Demographic>();
            public List<string> Contacts = new List<string>();
            public Dictionary<string, Message> Messages = new Dictionary<string, Message>();
        }

        private sealed class Demographic
        {
            public string Id, Name;
            public int Type;
            public bool Enabled;
            public List<string> Options = new List<string>();
        }

        private sealed class Message
        {
            public string Id, Subject, FromEmail, FromName, Format, Html, Text;
        }

        private readonly Dictionary<string, MailingList> _lists = new Dictionary<string, MailingList>();
        private readonly string _siteId, _password;
        private int _nextMessageId = 5001;

        public Api(XElement data, string siteId, string password)
        {
            _siteId = siteId;
            _password = password;
            foreach (var l in data.Elements("list"))
            {
                var list = new MailingList { Id = (string)l.Attribute("id"), Name = (string)l.Attribute("name") };
                list.Demographics.AddRange(l.Elements("demographic").Select(d => new Demographic
                {
                    Id = (string)d.Attribute("id"),
                    Name = (string)d.Attribute("name"),
                    Type = (int)d.Attribute("type"),
                    Enabled = (bool?)d.Attribute("enabled") ?? false,
                    Options = d.Elements("option").Select(o => o.Value).ToList()
                }));
                list.Contacts.AddRange(l.Elements("contact").Select(c => (string)c.Attribute("email")));
                _lists.Add(list.Id, list);
            }
        }

        public XElement Handle(string type, string activity, XElement input)
        {
            if ((string)input.Element("SITE_ID") != _siteId) return Error("Unknown site id.");
            if (Data(input, "extra", "password") != _password) return Error("Wrong API password.");
            lock (_lists)
            {
                switch (type + "/" + activity)
                {
                    case "list/query-listdata":
                        return Success(null, _lists.Values.OrderBy(l => l.Id).Select(l => Record(Item("id", l.Id), Item("name", l.Name))));
                    case "demographic/query-all":
                        return QueryDemographics(input);
                    case "demographic/enable":
                        return EnableDemographics(input);
                    case "message/add":
                        return SaveMessage(input, null);
                    case "message/update":
                        return SaveMessage(input, Data(input, "mid", null) ?? string.Empty);
                    default:
                        return Error("Unknown call type=" + type + " activity=" + activity + ".");
                }
            }
        }

        private XElement QueryDemographics(XElement input)
        {
            MailingList list;
            if (!_lists.TryGetValue((string)input.Element("MLID") ?? string.Empty, out list)) return Error("Unknown mailing list.");
            bool enabledOnly = Data(input, "extra", "enabled") == "true", details = Data(input, "extra", "details") == "true";
            return Success(null, list.Demographics.Where(d => !enabledOnly || d.Enabled).Select(d => Record(
                new[] { Item("id", d.Id), Item("name", d.Name), Item("type", d.Type.ToString()), Item("enabled", d.Enabled ? "true" : "false") }
                    .Concat(details ? d.Options.Select(o => Item("option", o)) : Enumerable.Empty<XElement>()).ToArray())));
        }

        private XElement EnableDemographics(XElement input)
        {
            MailingList list;
            if (!_lists.TryGetValue((string)input.Element("MLID") ?? string.Empty, out list)) return Error("Unknown mailing list.");
            var ids = input.Elements("DATA").Where(e => (string)e.Attribute("type") == "id").Select(e => e.Value).ToList();
            var unknown = ids.FirstOrDefault(id => list.Demographics.All(d => d.Id != id));
            if (unknown != null) return Error("Unknown demographic " + unknown + ".");
            foreach (var d in list.Demographics.Where(d => ids.Contains(d.Id))) d.Enabled = true;
            Console.WriteLine("list {0}: demographics {1} enabled", list.Id, string.Join(",", ids));
            return Success(ids.Count.ToString(), null);
        }

        private XElement SaveMessage(XElement input, string messageId)
        {
            MailingList list;
            if (!_lists.TryGetValue((string)input.Element("MLID") ?? string.Empty, out list)) return Error("Unknown mailing list.");
            Message message;
            if (messageId == null)
            {
                message = new Message { Id = (_nextMessageId++).ToString() };
            }
            else if (!list.Messages.TryGetValue(messageId, out message))
            {
                return Error("Unknown message " + messageId + ".");
            }

            string subject = Data(input, "subject", null), fromEmail = Data(input, "from-email", null);
            if (string.IsNullOrEmpty(subject)) return Error("The message has no subject.");
            if (fromEmail == null || !Regex.IsMatch(fromEmail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return Error("The sender e-mail '" + fromEmail + "' is not valid.");
            message.Subject = subject;
            message.FromEmail = fromEmail;
            message.FromName = Data(input, "from-name", null);
            message.Format = Data(input, "message-format", null) ?? "HTML";
            message.Html = Data(input, "message-html", null);
            message.Text = Data(input, "message-text", null);
            list.Messages[message.Id] = message;
            Console.WriteLine("list {0}: message {1} {2} ({3}, from {4})", list.Id, message.Id, messageId == null ? "added" : "updated", message.Subject, message.FromEmail);
            return Success(message.Id, null);
        }

        private static string Data(XElement input, string type, string id)
        {
            var data = input.Elements("DATA").FirstOrDefault(e => (string)e.Attribute("type") == type && (id == null || (string)e.Attribute("id") == id));
            return data == null ? null : data.Value;
        }

        private static XElement Item(string type, string value)
        {
            return new XElement("DATA", new XAttribute("type", type), value);
        }

        private static XElement Record(params XElement[] items)
        {
            return new XElement("RECORD", items);
        }

        private static XElement Success(string data, IEnumerable<XElement> records)
        {
            return new XElement("DATASET", new XElement("TYPE", "success"), data == null ? null : new XElement("DATA", data), records);
        }

        public static XElement Error(string message)
        {
            return new XElement("DATASET", new XElement("TYPE", "error"), new XElement("DATA", message));
        }
    }
}
