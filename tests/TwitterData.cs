using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Writes twitter.json in the working directory, with times relative to now.
    /// </summary>
    internal static class TwitterData
    {
        public const double SeattleLat = 47.62, SeattleLon = -122.35;

        public static JObject User(int id, string screenName)
        {
            return new JObject { ["id_str"] = id.ToString(), ["screen_name"] = screenName, ["name"] = screenName + " name",
                ["profile_image_url"] = "http://img/" + screenName };
        }

        /// <summary>
        /// A post minutesAgo old; with no latitude given, it has no coordinates.
        /// </summary>
        public static JObject Post(ulong id, double minutesAgo, JObject user, string text, double lat = double.NaN, double lon = 0)
        {
            var post = new JObject { ["id_str"] = id.ToString(), ["text"] = text, ["user"] = user,
                ["created_at"] = DateTime.UtcNow.AddMinutes(-minutesAgo).ToString("ddd MMM dd HH:mm:ss +0000 yyyy", CultureInfo.InvariantCulture) };
            if (!double.IsNaN(lat))
                post["coordinates"] = new JObject { ["type"] = "Point", ["coordinates"] = new JArray(lon, lat) };
            return post;
        }

        public static void Write(JObject[] posts, params JObject[] friends)
        {
            // Written aside and then renamed, so that a stream reading it never sees half a file.
            File.WriteAllText("twitter.json.new", new JObject { ["statuses"] = new JArray(posts),
                ["friends"] = new JObject { ["ExampleAccount"] = new JArray(friends) } }.ToString());
            if (File.Exists("twitter.json"))
                File.Replace("twitter.json.new", "twitter.json", null);
            else
                File.Move("twitter.json.new", "twitter.json");
        }

        /// <summary>
        /// Runs act with decimals written with a comma, as in German.
        /// </summary>
        public static void UnderCommaDecimals(Action act)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                act();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        public static string[] Texts(System.Collections.Generic.IEnumerable<dynamic> points)
        {
            return points.Select(p => (string)p.Text).ToArray();
        }
    }
}
