// Stands in for the Lyris HQ API's account state and its calls (type/activity) that the CRM makes: list query-listdata
// and add, demographic query-all, add, enable and update (options), message add, update and query-data, segment add,
// query-listdata and query-contacts, contact add and update. Each call's DATASET names the site (SITE_ID), the API
// password (DATA type="extra" id="password") and, where a mailing list is concerned, the list (MLID); an unknown
// site, password, list, demographic, segment, contact or message, a message without subject or valid sender, a list or
// demographic without name or with the name of another, a contact without valid e-mail or with an option its
// demographic lacks answer TYPE error (a contact added twice: "Email address already exists.").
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
            public List<Contact> Contacts = new List<Contact>();
            public Dictionary<string, Message> Messages = new Dictionary<string, Message>();
            public List<Segment> Segments = new List<Segment>();
        }

        private sealed class Contact
        {
            public string Email;
            public Dictionary<string, List<string>> Values = new Dictionary<string, List<string>>();
        }

        // A segment holds the contacts of its list whose demographic has each condition's value.
        private sealed class Segment
        {
            public string Id, Name;
            public DateTime Created;
            public List<KeyValuePair<string, string>> Conditions = new List<KeyValuePair<string, string>>();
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
        private int _nextMessageId = 5001, _nextListId = 1101, _nextDemographicId = 101, _nextSegmentId = 7001;
        private static readonly int[] EnumeratedTypes = { 1, 2, 7, 8 }, MultipleTypes = { 7, 8 };
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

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
                list.Contacts.AddRange(l.Elements("contact").Select(c => new Contact { Email = (string)c.Attribute("email") }));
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
                    case "list/add":
                        return AddList(input);
                    case "demographic/query-all":
                        return QueryDemographics(input);
                    case "demographic/enable":
                        return EnableDemographics(input);
                    case "demographic/add":
                        return AddDemographic(input);
                    case "demographic/update":
                        return UpdateDemographic(input);
                    case "message/add":
                        return SaveMessage(input, null);
                    case "message/update":
                        return SaveMessage(input, Data(input, "mid", null) ?? string.Empty);
                    case "message/query-data":
                        return QueryMessage(input);
                    case "segment/add":
                        return AddSegment(input);
                    case "segment/query-listdata":
                        return WithList(input, list => Success(null, list.Segments.Select(g => Record(Item("id", g.Id), Item("name", g.Name),
                            Item("create-date", g.Created.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))))));
                    case "segment/query-contacts":
                        return QuerySegmentContacts(input);
                    case "contact/add":
                        return SaveContact(input, false);
                    case "contact/update":
                        return SaveContact(input, true);
                    default:
                        return Error("Unknown call type=" + type + " activity=" + activity + ".");
                }
            }
        }

        private XElement QueryDemographics(XElement input)
        {
            return WithList(input, list =>
            {
                bool enabledOnly = Data(input, "extra", "enabled") == "true", details = Data(input, "extra", "details") == "true";
                return Success(null, list.Demographics.Where(d => !enabledOnly || d.Enabled).Select(d => Record(
                    new[] { Item("id", d.Id), Item("name", d.Name), Item("type", d.Type.ToString()), Item("enabled", d.Enabled ? "true" : "false") }
                        .Concat(details ? d.Options.Select(o => Item("option", o)) : Enumerable.Empty<XElement>()).ToArray())));
            });
        }

        private XElement EnableDemographics(XElement input)
        {
            return WithList(input, list =>
            {
                var ids = Items(input, "id");
                var unknown = ids.FirstOrDefault(id => list.Demographics.All(d => d.Id != id));
                if (unknown != null) return Error("Unknown demographic " + unknown + ".");
                foreach (var d in list.Demographics.Where(d => ids.Contains(d.Id))) d.Enabled = true;
                Console.WriteLine("list {0}: demographics {1} enabled", list.Id, string.Join(",", ids));
                return Success(ids.Count.ToString(), null);
            });
        }

        private XElement SaveMessage(XElement input, string messageId)
        {
            return WithList(input, list =>
            {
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
                if (fromEmail == null || !EmailPattern.IsMatch(fromEmail)) return Error("The sender e-mail '" + fromEmail + "' is not valid.");
                message.Subject = subject;
                message.FromEmail = fromEmail;
                message.FromName = Data(input, "from-name", null);
                message.Format = Data(input, "message-format", null) ?? "HTML";
                message.Html = Data(input, "message-html", null);
                message.Text = Data(input, "message-text", null);
                list.Messages[message.Id] = message;
                Console.WriteLine("list {0}: message {1} {2} ({3}, from {4})", list.Id, message.Id, messageId == null ? "added" : "updated", message.Subject, message.FromEmail);
                return Success(message.Id, null);
            });
        }

        private XElement WithList(XElement input, Func<MailingList, XElement> call)
        {
            MailingList list;
            return _lists.TryGetValue((string)input.Element("MLID") ?? string.Empty, out list) ? call(list) : Error("Unknown mailing list.");
        }

        private XElement AddList(XElement input)
        {
            string name = (Data(input, "name", null) ?? string.Empty).Trim();
            if (name.Length == 0) return Error("The mailing list has no name.");
            if (_lists.Values.Any(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase))) return Error("A mailing list named '" + name + "' exists already.");
            var list = new MailingList { Id = (_nextListId++).ToString(), Name = name };
            _lists.Add(list.Id, list);
            Console.WriteLine("list {0} added ({1})", list.Id, list.Name);
            return Success(list.Id, null);
        }

        private XElement AddDemographic(XElement input)
        {
            return WithList(input, list =>
            {
                string name = (Data(input, "name", null) ?? string.Empty).Trim();
                int type;
                if (name.Length == 0) return Error("The demographic has no name.");
                if (list.Demographics.Any(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))) return Error("A demographic named '" + name + "' exists already.");
                if (!int.TryParse(Data(input, "type", null), out type) || type < 1 || type > 8) return Error("Unknown demographic type '" + Data(input, "type", null) + "'.");
                var options = Items(input, "option");
                if (EnumeratedTypes.Contains(type) && !MultipleTypes.Contains(type) && options.Count == 0) return Error("The demographic '" + name + "' needs options.");
                var demographic = new Demographic { Id = (_nextDemographicId++).ToString(), Name = name, Type = type, Enabled = Data(input, "enabled", null) == "true", Options = options.Distinct().ToList() };
                list.Demographics.Add(demographic);
                Console.WriteLine("list {0}: demographic {1} added ({2}, type {3})", list.Id, demographic.Id, demographic.Name, demographic.Type);
                return Success(demographic.Id, null);
            });
        }

        // Adds the options (extra mode "add") or deletes them ("delete") of an enumerated demographic.
        private XElement UpdateDemographic(XElement input)
        {
            return WithList(input, list =>
            {
                var demographic = list.Demographics.FirstOrDefault(d => d.Id == Data(input, "id", null));
                if (demographic == null) return Error("Unknown demographic " + Data(input, "id", null) + ".");
                if (!EnumeratedTypes.Contains(demographic.Type)) return Error("The demographic " + demographic.Id + " has no options.");
                var options = Items(input, "option");
                if (Data(input, "extra", "mode") == "delete") demographic.Options.RemoveAll(options.Contains);
                else demographic.Options.AddRange(options.Where(o => !demographic.Options.Contains(o)).Distinct());
                Console.WriteLine("list {0}: demographic {1} options {2}", list.Id, demographic.Id, string.Join(",", demographic.Options));
                return Success(demographic.Id, null);
            });
        }

        private XElement QueryMessage(XElement input)
        {
            return WithList(input, list =>
            {
                Message message;
                if (!list.Messages.TryGetValue(Data(input, "mid", null) ?? string.Empty, out message)) return Error("Unknown message " + Data(input, "mid", null) + ".");
                return Success(null, new[] { Record(Item("mid", message.Id), Item("subject", message.Subject), Item("from-email", message.FromEmail), Item("message-format", message.Format)) });
            });
        }

        private XElement AddSegment(XElement input)
        {
            return WithList(input, list =>
            {
                string name = (Data(input, "name", null) ?? string.Empty).Trim();
                if (name.Length == 0) return Error("The segment has no name.");
                var segment = new Segment { Id = (_nextSegmentId++).ToString(), Name = name, Created = DateTime.Now };
                foreach (var condition in input.Elements("DATA").Where(e => (string)e.Attribute("type") == "demographic"))
                {
                    string id = (string)condition.Attribute("id");
                    if (list.Demographics.All(d => d.Id != id)) return Error("Unknown demographic " + id + ".");
                    segment.Conditions.Add(new KeyValuePair<string, string>(id, condition.Value));
                }
                list.Segments.Add(segment);
                Console.WriteLine("list {0}: segment {1} added ({2})", list.Id, segment.Id, segment.Name);
                return Success(segment.Id, null);
            });
        }

        private XElement QuerySegmentContacts(XElement input)
        {
            return WithList(input, list =>
            {
                var segment = list.Segments.FirstOrDefault(g => g.Id == Data(input, "segment-id", null));
                if (segment == null) return Error("Unknown segment " + Data(input, "segment-id", null) + ".");
                return Success(null, list.Contacts
                    .Where(c => segment.Conditions.All(k => c.Values.ContainsKey(k.Key) && c.Values[k.Key].Contains(k.Value)))
                    .Select(c => Record(new[] { Item("email", c.Email) }.Concat(c.Values.SelectMany(v => v.Value.Select(value => DemographicItem(v.Key, value)))).ToArray())));
            });
        }

        // Adds a contact, or updates the one of DATA type="extra" id="current-email" (its e-mail becomes the given one).
        // The values of a multiple-choice demographic are added to the contact's (extra mode "add") or replace them.
        private XElement SaveContact(XElement input, bool update)
        {
            return WithList(input, list =>
            {
                string email = Data(input, "email", null) ?? string.Empty;
                if (!EmailPattern.IsMatch(email)) return Error("The e-mail '" + email + "' is not valid.");
                string current = update ? Data(input, "extra", "current-email") ?? email : email;
                var contact = list.Contacts.FirstOrDefault(c => string.Equals(c.Email, current, StringComparison.OrdinalIgnoreCase));
                if (!update && contact != null) return Error("Email address already exists.");
                if (update && contact == null) return Error("Unknown contact " + current + ".");
                if (update && !string.Equals(current, email, StringComparison.OrdinalIgnoreCase) && list.Contacts.Any(c => string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase))) return Error("Email address already exists.");
                var values = new Dictionary<string, List<string>>();
                var demographics = new Dictionary<string, Demographic>();
                foreach (var item in input.Elements("DATA").Where(e => (string)e.Attribute("type") == "demographic"))
                {
                    string id = (string)item.Attribute("id");
                    var demographic = list.Demographics.FirstOrDefault(d => d.Id == id);
                    if (demographic == null) return Error("Unknown demographic " + id + ".");
                    if (EnumeratedTypes.Contains(demographic.Type) && !demographic.Options.Contains(item.Value)) return Error("The demographic " + id + " has no option '" + item.Value + "'.");
                    if (!values.ContainsKey(id))
                    {
                        values[id] = new List<string>();
                        demographics[id] = demographic;
                    }

                    values[id].Add(item.Value);
                }

                contact = contact ?? new Contact();
                bool add = Data(input, "extra", "mode") == "add";
                foreach (var value in values)
                {
                    List<string> old;
                    bool multiple = MultipleTypes.Contains(demographics[value.Key].Type);
                    contact.Values[value.Key] = multiple && add && contact.Values.TryGetValue(value.Key, out old) ? old.Union(value.Value).ToList() : value.Value;
                }
                contact.Email = email;
                if (!update) list.Contacts.Add(contact);
                Console.WriteLine("list {0}: contact {1} {2}", list.Id, email, update ? "updated" : "added");
                return Success(email, null);
            });
        }

        private static List<string> Items(XElement input, string type)
        {
            return input.Elements("DATA").Where(e => (string)e.Attribute("type") == type).Select(e => e.Value).ToList();
        }

        private static XElement DemographicItem(string id, string value)
        {
            return new XElement("DATA", new XAttribute("type", "demographic"), new XAttribute("id", id), value);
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
