// Stands in for the social community service's CRM API (the calls of update.Crm.Social's community client):
// POST crm/invite, PUT crm/posts/changeStage, POST and PUT crm/posts/child. Sites, their stages, members and posts
// are kept in memory, seeded from community.xml; the headers apiKey (and tenantId when set) must match the settings,
// siteId selects the site, userCrmKey names the acting CRM user.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace SocialCommunity
{
    public sealed class Community
    {
        private sealed class Site
        {
            public string Id;
            public List<string> Stages = new List<string>();
            public Dictionary<string, Member> Members = new Dictionary<string, Member>();
            public Dictionary<string, Post> Posts = new Dictionary<string, Post>();
        }

        private sealed class Member
        {
            public string Name, Source, Invitation;
        }

        private sealed class Post
        {
            public string Id, Stage, Title, Text, Type, LinkPostId, Author;
        }

        private readonly Dictionary<string, Site> _sites = new Dictionary<string, Site>();
        private readonly string _apiKey, _tenantId, _url;

        public Community(XElement data, string apiKey, string tenantId, string url)
        {
            _apiKey = apiKey;
            _tenantId = tenantId;
            _url = url;
            foreach (var s in data.Elements("site"))
            {
                var site = new Site { Id = (string)s.Attribute("id") };
                site.Stages.AddRange(s.Elements("stage").Select(e => (string)e.Attribute("id")));
                foreach (var p in s.Elements("post"))
                {
                    var post = new Post { Id = (string)p.Attribute("id"), Stage = (string)p.Attribute("stage"), Title = (string)p.Attribute("title") };
                    site.Posts.Add(post.Id, post);
                }

                _sites.Add(site.Id, site);
            }
        }

        public Reply Handle(string method, string path, NameValueCollection headers, JObject data)
        {
            if (headers["apiKey"] != _apiKey) return Reply.Error(401, "Unknown API key.");
            if (!string.IsNullOrEmpty(_tenantId) && headers["tenantId"] != _tenantId) return Reply.Error(403, "Unknown tenant.");
            lock (_sites)
            {
                var route = method + " " + path;
                switch (route)
                {
                    case "POST crm/invite": return Invite(headers["siteId"], data);
                    case "PUT crm/posts/changeStage": return ChangeStage(headers["siteId"], data);
                    case "POST crm/posts/child": return CreateChild(headers["siteId"], headers["userCrmKey"], data);
                    case "PUT crm/posts/child": return UpdateChild(headers["siteId"], data);
                    default: return Reply.Error(404, "No call " + route + ".");
                }
            }
        }

        /// <summary>Invites the author of a social message to the site: a member with an invitation link.</summary>
        private Reply Invite(string siteId, JObject data)
        {
            if (string.IsNullOrEmpty(siteId)) return Reply.Error(400, "An invitation needs a siteId.");
            Site site;
            if (!_sites.TryGetValue(siteId, out site)) return Reply.Error(404, "No site " + siteId + ".");
            var source = (string)data["source"];
            var user = (string)data["sourceUserId"];
            if (string.IsNullOrEmpty(user)) user = (string)data["authorExtId"];
            if (string.IsNullOrEmpty(user) || user == "0") return Reply.Error(400, "An invitation needs the author's sourceUserId or authorExtId.");

            var key = source + ":" + user;
            Member member;
            if (!site.Members.TryGetValue(key, out member))
            {
                member = new Member { Name = (string)data["author"], Source = source, Invitation = Guid.NewGuid().ToString("N") };
                site.Members.Add(key, member);
                Console.WriteLine("site {0}: {1} ({2}) invited", site.Id, member.Name, key);
            }

            return Reply.Ok(new { Url = _url + "invitations/" + member.Invitation });
        }

        private Reply ChangeStage(string siteId, JObject data)
        {
            Site site;
            Post post;
            var error = FindPost(siteId, (string)data["postId"], out site, out post);
            if (error != null) return error;
            var stage = (string)data["externalStageId"];
            if (!site.Stages.Contains(stage)) return Reply.Error(422, "The site " + site.Id + " has no stage '" + stage + "'.");

            Console.WriteLine("site {0}: post {1} moved from stage {2} to {3}", site.Id, post.Id, post.Stage, stage);
            post.Stage = stage;
            return Reply.Ok(new { Id = post.Id, Stage = post.Stage });
        }

        /// <summary>A post that mirrors a CRM record (parentPostId) under the post it answers (linkPostId).</summary>
        private Reply CreateChild(string siteId, string author, JObject data)
        {
            Site site;
            Post linked;
            var error = FindPost(siteId, (string)data["linkPostId"], out site, out linked);
            if (error != null) return error;
            var id = (string)data["parentPostId"];
            if (string.IsNullOrEmpty(id)) return Reply.Error(400, "A post needs a parentPostId.");
            if (site.Posts.ContainsKey(id)) return Reply.Error(409, "The site " + site.Id + " has a post " + id + " already.");

            var post = new Post { Id = id, LinkPostId = linked.Id, Author = author, Title = (string)data["title"], Text = (string)data["text"], Type = (string)data["commentType"] };
            site.Posts.Add(id, post);
            Console.WriteLine("site {0}: post {1} added under {2} by {3}", site.Id, id, linked.Id, author);
            return Reply.Ok(new { Url = _url + "posts/" + id });
        }

        private Reply UpdateChild(string siteId, JObject data)
        {
            Site site;
            Post post;
            var error = FindPost(siteId, (string)data["postId"], out site, out post);
            if (error != null) return error;
            if (post.LinkPostId == null) return Reply.Error(400, "The post " + post.Id + " is no child post.");

            post.Title = (string)data["title"];
            post.Text = (string)data["text"];
            post.Type = (string)data["commentType"];
            Console.WriteLine("site {0}: post {1} changed", site.Id, post.Id);
            return Reply.Ok(new { Url = _url + "posts/" + post.Id });
        }

        /// <summary>The post in the site that siteId names, or in any site when no siteId is sent.</summary>
        private Reply FindPost(string siteId, string postId, out Site site, out Post post)
        {
            post = null;
            site = null;
            if (string.IsNullOrEmpty(postId)) return Reply.Error(400, "No post id.");
            if (!string.IsNullOrEmpty(siteId) && !_sites.TryGetValue(siteId, out site)) return Reply.Error(404, "No site " + siteId + ".");

            foreach (var s in site != null ? new[] { site } : _sites.Values.ToArray())
            {
                if (s.Posts.TryGetValue(postId, out post))
                {
                    site = s;
                    return null;
                }
            }

            return Reply.Error(404, "No post " + postId + ".");
        }
    }
}
