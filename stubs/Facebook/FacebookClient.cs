// Stand-in for the Facebook C# SDK, which no package registry here serves, and for Facebook's
// Graph API, which can't be reached. It holds only the members the program calls. Get answers a
// post search from facebook.json in the working directory: an array of Graph API posts
// (id, from {name}, message, and place and/or location where they have one).
// Sign-in is not rebuilt: AppId and AppSecret are carried and never checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Facebook
{
    public class FacebookClient
    {
        public string AppId { get; set; }
        public string AppSecret { get; set; }

        /// <summary>
        /// For q and type "post": [{"data": [the posts whose message holds q, ignoring case]}].
        /// </summary>
        public object Get(object parameters)
        {
            var asked = (IDictionary<string, object>)parameters;
            string q = (string)asked["q"];
            var posts = JArray.Parse(File.ReadAllText("facebook.json"))
                .Where(post => (string)asked["type"] == "post"
                    && ((string)post["message"] ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0);
            return new JArray(new JObject(new JProperty("data", new JArray(posts))));
        }
    }
}
