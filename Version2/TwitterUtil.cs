/*
 * Fetches tweets with LinqToTwitter in two ways: a live user stream, and a geocoded search that is
 * turned into SocialDataPoint records. init pages through a fixed account's friend list, gathers
 * the IDs of friends whose screen names start with "Seattle", and streams their statuses into a
 * caller's callback until closeStream is called. search passes its parameters to getTweets, which
 * checks them and then calls getTweetsForLocationAndRadius to page through results. search keeps
 * the last full result in a field and filters it by time, so a later request that the metadata
 * object accepts is answered without a new query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LinqToTwitter;
using System.Linq;
using log4net;
// Newton Soft in order to parse JSON
using Newtonsoft.Json;
using System.Text.RegularExpressions;
namespace Version2
{
    public class TwitterUtil
    {
        private ILog logger;
        /// <summary>
        /// Set in the constructor through getCodes; the field is still null at that point, so it
        /// always starts as an empty dictionary.
        /// </summary>
        private Dictionary<String, String> codedLocations;
        /// <summary>
        /// Holds the last unfiltered result list from getTweets; it stays null until a search
        /// returns at least one point.
        /// </summary>
        private List<SocialDataPoint> data;

        private TwitterSearchMetadata srchMetaData;
        private UserStream uStream;
        /// <summary>
        /// Built once in the constructor and shared by every TwitterContext that init and
        /// getTweetsForLocationAndRadius create.
        /// </summary>
        private SingleUserAuthorizer auth;


        public TwitterUtil()
        {
            // Credentials need to be in place in order to pull down data.
            auth = new SingleUserAuthorizer
            {
                Credentials = new InMemoryCredentials
                {
                    ConsumerKey = "YOUR_CONSUMER_KEY",
                    ConsumerSecret = "YOUR_CONSUMER_SECRET",
                    AccessToken = "YOUR_ACCESS_TOKEN",
                    OAuthToken = "YOUR_OAUTH_TOKEN",
                }
            };

            logger = log4net.LogManager.GetLogger(typeof(TwitterUtil));

            codedLocations = getCodes();
            srchMetaData = new TwitterSearchMetadata();
            this.data = null;

            this.uStream = null;
        }

        /// <summary>
        /// The callback gets a Status holding only the text and the user's image URL, name and
        /// screen name, with null as the EventArgs.
        /// </summary>
        public void init(Action<object,EventArgs> callback)
        {

            logger.Info("Attempting to start streaming data.");
            // Setup twitter sdk context
            var ctx = new TwitterContext(auth);

            string ids = "";
            string cursor = "-1";

            // Friend lists come in pages; the cursor starts at "-1" for the first page, and the
            // API returns "0" as the next cursor after the last page.
            do
            {
                var friendship = (from friend in ctx.Friendship
                                  where friend.Type == FriendshipType.FriendsList && friend.ScreenName == "ExampleAccount" &&
                                  friend.Cursor == cursor
                                  select friend).SingleOrDefault();

                cursor = friendship.CursorMovement.Next;

                // Obtain all user names that start with seattle
                friendship.Users.ForEach(delegate(User user)
                {
                    // Matching is case-sensitive, so a screen name starting with "seattle" is not
                    // followed.
                    if (user.Identifier.ScreenName.StartsWith("Seattle"))
                        ids += (user.Identifier.UserID + ",");
                });
            } while (cursor != "0");
            // Drops the trailing comma left by the loop; with no such account, ids stays empty.
            ids = ids.TrimEnd(',');

            this.logger.Debug(String.Format("All ids: \n{0}\n", ids));
            // The comma-separated ID string becomes the stream's follow list, and the stream is
            // stored so closeStream can end it.
            this.uStream = (from stream in ctx.UserStream
                      where stream.Type == UserStreamType.User &&
                      stream.Follow == ids
                      select stream)
                      .StreamingCallback(stream =>
                      {
                          // Ensure the stream stopped intentionally.
                          if (stream.Status == TwitterErrorStatus.RequestProcessingException)
                          {
                              logger.Warn(stream.Error.ToString());
                              return;
                          }


                          // Empty content is skipped before any JSON parsing is tried.
                          if (stream.Content.Length > 0)
                          {
                              // Parse the data into a dynamic object
                              dynamic content = JsonConvert.DeserializeObject(stream.Content);

                              // ignore  the deletes
                              if (content == null || content.text == null || content.user == null)
                                  return;

                              logger.Debug(String.Format("Received status: {0}, img_url:{1}, name:{2}, screen_name:{3}", content.text,content.user.profile_image_url,content.user.name,content.user.screen_name));
                              callback(new Status(){Text = content.text , User = new User(){ProfileImageUrl = content.user.profile_image_url, Name=content.user.name, ScreenName = content.user.screen_name}}, null);
                          }
                      })
                      .SingleOrDefault();
        }

        /// <summary>
        /// Does nothing if init has not yet opened a stream.
        /// </summary>
        public void closeStream()
        {
            if (this.uStream == null)
                return;

            this.uStream.CloseStream();
            logger.Info("Closed the stream.");
        }
        public enum SocialMedium
        {
            TWITTER,
            FACEBOOK
        }

        /// <summary>
        /// The returned points are those strictly inside DateAndTime ± MinutesBeforeAndAfter; for
        /// 12:00 and 30, BirthDate must fall after 11:30 and before 12:30, so the bounds themselves
        /// are excluded.
        /// </summary>
        public List<SocialDataPoint> search(SearchParameters sp)
        {
            if (!srchMetaData.canReturnSameData(sp))
            {
                logger.Debug("Received new search request (or large alteration of parameters). " +
                "Pulling new data.");
                // A null or empty result leaves data and the cache metadata as they were, so both
                // still describe the same earlier search.
                List<SocialDataPoint> found = getTweets(sp.Latitude, sp.Longitude, sp.Radius, sp.DateAndTime,
                    sp.MinutesBeforeAndAfter, new SocialMedium[] { SocialMedium.TWITTER });
                if (found == null || found.Count == 0)
                    return found;
                this.data = found;

                // The metadata is given the last point and the first point of the new list, and it
                // uses them when it judges later requests.
                srchMetaData.updateLastSearchMetadata(sp, data[data.Count - 1], data[0]);
                return data.Where(sd => sd.BirthDate < sp.DateAndTime.AddMinutes(sp.MinutesBeforeAndAfter)
                    && sd.BirthDate > sp.DateAndTime.AddMinutes(-sp.MinutesBeforeAndAfter)).ToList();
            }
            else
            {
                logger.Debug("Search optimized! Returning same data.");
                // This branch filters this.data, so it depends on canReturnSameData returning true
                // only after an earlier search has stored data.
                return this.data.Where(sd => sd.BirthDate < sp.DateAndTime.AddMinutes(sp.MinutesBeforeAndAfter)
                    && sd.BirthDate > sp.DateAndTime.AddMinutes(-sp.MinutesBeforeAndAfter)).ToList();
            }
        }

        /// <summary>
        /// Returns null when any check fails, when the search request fails, or when FACEBOOK is
        /// among the sources, even if Twitter points were already collected.
        /// </summary>
        public List<SocialDataPoint> getTweets(double latitude,
            double longitude, double radius, DateTime dayAndTime, double minutesBeforeAndAfter, 
            SocialMedium[] sources)
        {
            int geoTagged = 0;

            // CheckCoordinates uses strict bounds, so a latitude of exactly 90 or a longitude of
            // exactly 180 is rejected.
            if (!CheckCoordinates(latitude, longitude))
            {
                logger.Info("Could not use bad coordinates.");
                return null;
            }

            if (radius < 0 || radius > 100)
            {
                logger.Info("Radius out of valid bounds 0 - 100 miles.");
                return null;
            }

            // The cutoff is seven days before the current local time, checked when the call is
            // made.
            if (dayAndTime < DateTime.Now.AddDays(-7))
            {
                logger.Info("Will not query Twitter for more than 7 days ago.");
                return null;
            }

            List<SocialDataPoint> datapoints = new List<SocialDataPoint>();

            if (sources.Contains(SocialMedium.TWITTER))
            {
                List<Status> statusCollection = getTweetsForLocationAndRadius(latitude, longitude, radius, " ",
                    dayAndTime, minutesBeforeAndAfter);

                if (statusCollection == null)
                    return null;

                foreach (Status status in statusCollection)
                {
                    double lon = Double.NaN;
                    double lat = Double.NaN;
                    String url = null;

                    // For single-line text, the greedy leading .* makes group 1 capture the last
                    // http or https URL, up to the next whitespace.
                    Match matchedUrl = Regex.Match(status.Text, @".*(https?://\S*).*");
                    if (matchedUrl.Success)
                        url = matchedUrl.Groups[1].Value;

                    // A latitude of exactly 0 counts as not geotagged, and Lat and Lon then stay
                    // NaN.
                    if (status.Coordinates != null && status.Coordinates.Latitude != 0)
                    {
                        lon = status.Coordinates.Longitude;
                        lat = status.Coordinates.Latitude;
                        geoTagged++;
                    }

                    // BirthDate is converted to local time because search compares it with the
                    // local DateAndTime in its parameters.
                    datapoints.Add(new SocialDataPoint()
                    {
                        Id = UInt64.Parse(status.StatusID),
                        Lat = lat,
                        Lon = lon,
                        BirthDate = status.CreatedAt.ToLocalTime(),
                        Text = status.Text,
                        PictureUrl = url,
                        User = new UserInfo() { Name = status.ScreenName, OtherInfo = status.User.Name }
                    });
                }
            }

            if (sources.Contains(SocialMedium.FACEBOOK))
            {
                logger.Info("Cannot query Facebook; not implemented");
                return null;
            }

            // An empty list is still returned rather than null, so the caller can tell no results
            // apart from a failed request.
            if (datapoints.Count == 0)
                logger.Info("Could not find any data with search params: lat=" + latitude + " lon="
                    + longitude + " rad=" + radius + " dayAndTime=" + dayAndTime + " mins=" + minutesBeforeAndAfter);

            logger.Debug("Returning " + datapoints.Count + " data points, geotagged=" + geoTagged);
            return datapoints;
        }

        public bool CheckCoordinates(double lat, double lon)
        {
            return lat > -90 && lat < 90 && lon > -180 && lon < 180;
        }


        /// <summary>
        /// startAt marks the oldest time needed; the search itself is limited only by an until
        /// date.
        /// </summary>
        private List<Status> getTweetsForLocationAndRadius(double lat, double lon, double radius,
            String keyword, DateTime dayAndTime, double min)
        {
            // For dayAndTime 10:00 and min 90, startAt is 08:30 and until is 11:30, both converted
            // to UTC.
            DateTime startAt = dayAndTime.AddMinutes(-min).ToUniversalTime();
            DateTime until = dayAndTime.AddMinutes(min).ToUniversalTime();

            // Twitter doesn't pay attention to the time, so we must round up the day
            if (until > DateTime.Now.ToUniversalTime())
                until = DateTime.Now.ToUniversalTime();

            // Because the query uses only until.Date, moving until one day later keeps tweets from
            // the end day itself; the clamp to the present comes first.
            until = until.AddDays(1);

            var ctx = new TwitterContext(auth);

            logger.Debug("Twitter allows only 'day' searching. Searching from: " + startAt.ToLocalTime()
                + " to " + until.ToLocalTime());
            // MaxID starts at the largest value, so the first page holds the newest matches.
            ulong max = UInt64.MaxValue;
            Search search = null;
            List<Status> statuses = new List<Status>();
            int cnt = 1;
            // Each page asks for up to 100 tweets. The loop stops on a failed or empty page, once
            // the oldest collected tweet is no longer after startAt, or when cnt reaches 20. Since
            // cnt starts at 1 and is raised before that check, at most 19 pages are requested.
            do
            {
                // The geocode is formatted with the invariant culture so that a comma decimal
                // separator cannot break the lat,lon,radius string; for example 47.6, -122.3 and 5
                // give "47.6,-122.3,5mi".
                search = (from s in ctx.Search
                          where s.Type == SearchType.Search &&
                          s.Query == keyword &&
                          s.Count == 100 &&
                          s.GeoCode == string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}mi", lat, lon, radius) &&
                          s.Until == until.Date &&
                          s.MaxID == max
                          select s).SingleOrDefault();
                

                // The next MaxID is one below the last status ID on this page, so the next page
                // begins with older tweets and none are repeated.
                if (search != null && search.Count > 0)
                {
                    statuses.AddRange(search.Statuses);
                    // Reduce return size by looking at only what we need
                    max = UInt64.Parse(search.Statuses[search.Statuses.Count - 1].StatusID) - 1;
                }

                logger.Debug("Searching page: " + cnt);
                cnt++;
            } while (search != null && search.Count > 0 && (statuses[statuses.Count - 1].CreatedAt > startAt && cnt < 20));
            // Only go through 20 pages; times out anyway

            if (search == null)
            {
                // A failed final page returns null, and the statuses already gathered are dropped.
                logger.Debug("Could not complete request. Time could be incorrect.");
                return null;
            }

            logger.Debug("Found a total of " + search.Statuses.Count + " results.");
            if (statuses.Count > 0)
                logger.Debug("Latest: " + statuses[0].CreatedAt.ToLocalTime() + " Earliest: " + statuses[statuses.Count - 1].CreatedAt.ToLocalTime());
            return statuses;
        }

        /// <summary>
        /// Creates the dictionary on first use and returns the same instance after that.
        /// </summary>
        public Dictionary<String, String> getCodes()
        {
            if (codedLocations == null)
                codedLocations = new Dictionary<string, string>();
            return codedLocations;
        }
    }
}
