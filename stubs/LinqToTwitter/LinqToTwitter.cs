// Stand-in for the LinqToTwitter 2.x library, which no package registry here serves, and for
// Twitter, which can't be reached. It holds only the members the program calls. Every query
// answers from twitter.json in the working directory, read afresh:
// {"statuses": [posts], "friends": {"<screen name>": [users]}}, posts and users in Twitter's JSON.
// Sign-in is not rebuilt: the credentials are carried and never checked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LinqToTwitter
{
    public class InMemoryCredentials
    {
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
        public string AccessToken { get; set; }
        public string OAuthToken { get; set; }
    }

    public class SingleUserAuthorizer
    {
        public InMemoryCredentials Credentials { get; set; }
    }

    public enum SearchType { Search }

    public enum FriendshipType { FriendsList }

    public enum UserStreamType { User }

    public enum TwitterErrorStatus { Success, RequestProcessingException }

    public class TwitterContext
    {
        public TwitterContext(SingleUserAuthorizer authorizer)
        {
        }

        public TwitterQuery<Search> Search => new TwitterQuery<Search>(LinqToTwitter.Search.Find);

        public TwitterQuery<Friendship> Friendship => new TwitterQuery<Friendship>(LinqToTwitter.Friendship.Find);

        public TwitterQuery<UserStream> UserStream => new TwitterQuery<UserStream>(stream => stream.Open());

        internal static JObject Data()
        {
            return JObject.Parse(File.ReadAllText("twitter.json"));
        }
    }

    /// <summary>
    /// One request: its where clause, read as "Property == value" tests joined by &&, sets the
    /// request's properties, and SingleOrDefault() sends it and gives the answer.
    /// </summary>
    public class TwitterQuery<T> where T : new()
    {
        internal readonly T Request = new T();
        private readonly Func<T, T> send;

        internal TwitterQuery(Func<T, T> send)
        {
            this.send = send;
        }

        public TwitterQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            Set(predicate.Body);
            return this;
        }

        public T SingleOrDefault()
        {
            return send(Request);
        }

        private void Set(Expression test)
        {
            var binary = (BinaryExpression)test;
            if (binary.NodeType == ExpressionType.AndAlso)
            {
                Set(binary.Left);
                Set(binary.Right);
                return;
            }
            // An enum test reaches here as Convert(property) == number.
            var left = binary.Left is UnaryExpression convert ? convert.Operand : binary.Left;
            var property = (PropertyInfo)((MemberExpression)left).Member;
            object value = Expression.Lambda(binary.Right).Compile().DynamicInvoke();
            property.SetValue(Request, property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, value) : value);
        }
    }

    public static class StreamingExtensions
    {
        public static TwitterQuery<UserStream> StreamingCallback(this TwitterQuery<UserStream> query, Action<StreamContent> callback)
        {
            query.Request.Callback = callback;
            return query;
        }
    }

    public class SearchMetaData
    {
    }

    public class Search
    {
        public SearchType Type { get; set; }
        public string Query { get; set; }
        public int Count { get; set; }
        public string GeoCode { get; set; }
        public DateTime Since { get; set; }
        public DateTime Until { get; set; }
        public ulong MaxID { get; set; }
        public List<Status> Statuses { get; set; }
        public SearchMetaData SearchMetaData { get; set; }

        /// <summary>
        /// The posts holding Query within GeoCode's "lat,lon,Rmi", created from the day Since and
        /// before the day Until (UTC) with ids up to MaxID (each test left out while unset), newest
        /// first, Count at most.
        /// </summary>
        internal static Search Find(Search search)
        {
            double[] geo = search.GeoCode.Replace("mi", "").Split(',').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            string query = (search.Query ?? "").Trim();
            // This differs from Twitter's search in three ways. Query is matched here as a
            // case-sensitive substring, where Twitter matches words regardless of case. Posts
            // without their own coordinates never match, instead of falling back to the author's
            // profile location. An unset Count gives no posts, where Twitter defaults to 15.
            search.Statuses = Status.All(TwitterContext.Data())
                .Where(s => s.Text.Contains(query) && s.Coordinates != null
                    && Miles(geo[0], geo[1], s.Coordinates.Latitude, s.Coordinates.Longitude) <= geo[2]
                    && (search.Since == default(DateTime) || s.CreatedAt >= search.Since.Date)
                    && (search.Until == default(DateTime) || s.CreatedAt < search.Until.Date)
                    && (search.MaxID == 0 || ulong.Parse(s.StatusID) <= search.MaxID))
                .OrderByDescending(s => ulong.Parse(s.StatusID))
                .Take(search.Count)
                .ToList();
            search.Count = search.Statuses.Count;
            search.SearchMetaData = new SearchMetaData();
            return search;
        }

        /// <summary>
        /// Great-circle distance in miles.
        /// </summary>
        private static double Miles(double lat1, double lon1, double lat2, double lon2)
        {
            const double toRadians = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * toRadians / 2), 2)
                + Math.Cos(lat1 * toRadians) * Math.Cos(lat2 * toRadians) * Math.Pow(Math.Sin((lon2 - lon1) * toRadians / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }

    public class Status
    {
        public string StatusID { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Text { get; set; }
        public string ScreenName { get; set; }
        public User User { get; set; }
        public Coordinate Coordinates { get; set; }

        internal static IEnumerable<Status> All(JObject data)
        {
            return (data["statuses"] ?? new JArray()).Select(From);
        }

        internal static Status From(JToken post)
        {
            var pair = (post["coordinates"] as JObject)?["coordinates"];
            return new Status
            {
                StatusID = (string)post["id_str"],
                CreatedAt = DateTime.ParseExact((string)post["created_at"], "ddd MMM dd HH:mm:ss +0000 yyyy",
                    CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal),
                Text = (string)post["text"],
                ScreenName = (string)post["user"]["screen_name"],
                User = User.From(post["user"]),
                // Twitter's JSON gives [longitude, latitude].
                Coordinates = pair == null ? null : new Coordinate { Latitude = (double)pair[1], Longitude = (double)pair[0] }
            };
        }
    }

    public class Coordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class UserIdentifier
    {
        public string UserID { get; set; }
        public string ScreenName { get; set; }
    }

    public class User
    {
        public string Name { get; set; }
        public string ScreenName { get; set; }
        public string ProfileImageUrl { get; set; }
        public UserIdentifier Identifier { get; set; }

        internal static User From(JToken user)
        {
            return new User
            {
                Name = (string)user["name"],
                ScreenName = (string)user["screen_name"],
                ProfileImageUrl = (string)user["profile_image_url"],
                Identifier = new UserIdentifier { UserID = (string)user["id_str"], ScreenName = (string)user["screen_name"] }
            };
        }
    }

    public class Cursors
    {
        public string Next { get; set; }
    }

    public class Friendship
    {
        public FriendshipType Type { get; set; }
        public string ScreenName { get; set; }
        public string Cursor { get; set; }
        public Cursors CursorMovement { get; set; }
        public List<User> Users { get; set; }

        /// <summary>
        /// A page of 20 of ScreenName's friends; cursor "-1" is the first page, "0" follows the last.
        /// </summary>
        internal static Friendship Find(Friendship friendship)
        {
            var all = (TwitterContext.Data()["friends"]?[friendship.ScreenName] ?? new JArray()).Select(User.From).ToList();
            int first = friendship.Cursor == "-1" ? 0 : int.Parse(friendship.Cursor);
            friendship.Users = all.Skip(first).Take(20).ToList();
            friendship.CursorMovement = new Cursors { Next = first + 20 < all.Count ? (first + 20).ToString() : "0" };
            return friendship;
        }
    }

    public class StreamContent
    {
        public TwitterErrorStatus Status { get; set; }
        public string Content { get; set; }
        public Exception Error { get; set; }
    }

    public class UserStream
    {
        public UserStreamType Type { get; set; }
        public string Follow { get; set; }
        internal Action<StreamContent> Callback;
        private volatile bool closed;

        public void CloseStream()
        {
            closed = true;
        }

        /// <summary>
        /// Here the user stream is a background thread that rereads twitter.json every 100 ms,
        /// where LinqToTwitter holds a long-lived HTTP connection to Twitter's streaming service.
        /// </summary>
        internal UserStream Open()
        {
            new Thread(Deliver) { IsBackground = true }.Start();
            return this;
        }

        /// <summary>
        /// Sends the friends preamble, then, until closed, every post of a followed user, oldest
        /// first, as it appears in twitter.json. A file that can't be read ends the stream.
        /// </summary>
        private void Deliver()
        {
            string[] follow = Follow.Split(',');
            var sent = new HashSet<string>();
            Send("{\"friends\":[" + Follow + "]}");
            while (!closed)
            {
                List<JToken> posts;
                try
                {
                    posts = TwitterContext.Data()["statuses"]
                        .Where(p => follow.Contains((string)p["user"]["id_str"]) && sent.Add((string)p["id_str"]))
                        .OrderBy(p => Status.From(p).CreatedAt).ToList();
                }
                catch (Exception e)
                {
                    Callback(new StreamContent { Status = TwitterErrorStatus.RequestProcessingException, Error = e });
                    return;
                }
                posts.ForEach(p => Send(p.ToString(Formatting.None)));
                Thread.Sleep(100);
            }
        }

        private void Send(string content)
        {
            if (!closed)
                Callback(new StreamContent { Status = TwitterErrorStatus.Success, Content = content });
        }
    }
}
