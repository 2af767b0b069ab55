namespace Version2.Recent
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text.RegularExpressions;
    using log4net;
    using LinqToTwitter;

    /// <summary>
    /// The twitter util.
    /// </summary>
    public class TwitterUtil
    {
        /// <summary>
        /// The social medium.
        /// </summary>
        public enum SocialMedium
        {
            /// <summary>
            /// The twitter.
            /// </summary>
            TWITTER,

            /// <summary>
            /// The facebook.
            /// </summary>
            FACEBOOK
        }

        /// <summary>
        /// data and last hold the most recent result of search and the parameters that produced it,
        /// and both start as null.
        /// </summary>
        private ILog logger;
        private Dictionary<string, string> codedLocations;
        private List<SocialDataPoint> data;
        private SearchParameters last;
        private SingleUserAuthorizer auth;

        /// <summary>
        /// Initializes a new instance of the <see cref="TwitterUtil"/> class.
        /// </summary>
        public TwitterUtil()
        {
            this.auth = new SingleUserAuthorizer
            {
                Credentials = new InMemoryCredentials
                {
                    ConsumerKey = "YOUR_CONSUMER_KEY",
                    ConsumerSecret = "YOUR_CONSUMER_SECRET",
                    AccessToken = "YOUR_ACCESS_TOKEN",
                    OAuthToken = "YOUR_OAUTH_TOKEN"
                }
            };

            this.logger =   LogManager.GetLogger(typeof(TwitterUtil));
            this.codedLocations = this.getCodes();

            this.data = null;
            this.last = null;           
        }

        /// <summary>
        /// The search.
        /// </summary>
        /// <param name="sp">
        /// The sp.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; SocialDataPoint].
        /// </returns>
        public List<SocialDataPoint> search(SearchParameters sp)
        {
            if (this.data != null && this.last != null)
            {
                // Earlier results are reused only for the same place and radius, when the stored
                // request's date matches the date at both ends of the new window. For example, a new
                // time of 23:30 with 60 minutes ends at 00:30 the next day, so the data is fetched again.
                if (this.last.Latitude == sp.Latitude && this.last.Longitude == sp.Longitude && this.last.Radius == sp.Radius
                    && this.last.DateAndTime.Date == sp.DateAndTime.AddMinutes(sp.MinutesBeforeAndAfter).Date
                    && this.last.DateAndTime.Date == sp.DateAndTime.AddMinutes(-sp.MinutesBeforeAndAfter).Date)
                {
                    this.logger.Info("Asking for info on same day, returning same results as before.");
                    return this.data;
                }
            }

            // A null result is stored as well, and because reuse needs data to be non-null, the
            // next call queries again.
            this.data = getTweets(sp.Latitude, sp.Longitude, sp.Radius, sp.DateAndTime, sp.MinutesBeforeAndAfter, new SocialMedium[] { SocialMedium.TWITTER });
            this.last = sp;

            return this.data;
        }

        /// <summary>
        /// The get last all from now.
        /// </summary>
        /// <param name="address">
        /// The address.
        /// </param>
        /// <param name="radius">
        /// The radius.
        /// </param>
        /// <param name="minAgoTillNow">
        /// The min ago till now.
        /// </param>
        /// <param name="sources">
        /// The sources.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; SocialDataPoint].
        /// </returns>
        public List<SocialDataPoint> getLastAllFromNow(string address, double radius, double minAgoTillNow, SocialMedium[] sources)
        {
            double lat;
            double lon;

            // Cached values have the form "lat,lon", for example "47.6,-122.3", written and read in
            // the invariant culture, and are split on the comma.
            if (this.getCodes().ContainsKey(address) && this.getCodes()[address] != null)
            {
                lat = double.Parse(this.getCodes()[address].Split(',')[0], CultureInfo.InvariantCulture);
                lon = double.Parse(this.getCodes()[address].Split(',')[1], CultureInfo.InvariantCulture);
            }
            else
            {
                var vals = BingGeoCodeAPI.GeocodeAddress(address);
                if (vals == null)
                {
                    this.logger.Info("Cannot get results when geocode is bad.");
                    // Failed geocodes are not cached, so the same address is tried again on the
                    // next call.
                    return null;
                }

                lat = vals[0];
                lon = vals[1];

                // Only successful geocodes are added, and the cache lasts as long as this
                // instance.
                this.getCodes()[address] = string.Concat(lat.ToString(CultureInfo.InvariantCulture), ",", lon.ToString(CultureInfo.InvariantCulture));
                this.logger.Debug("Added key:" + address + ", val:" + this.getCodes()[address]);
            }

            return this.getLastAllFromNow(lat, lon, radius, minAgoTillNow, sources);
        }

        /// <summary>
        /// The get last all from now.
        /// </summary>
        /// <param name="latitude">
        /// The latitude.
        /// </param>
        /// <param name="longitude">
        /// The longitude.
        /// </param>
        /// <param name="radius">
        /// The radius.
        /// </param>
        /// <param name="minAgoTillNow">
        /// The min ago till now.
        /// </param>
        /// <param name="sources">
        /// The sources.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; SocialDataPoint].
        /// </returns>
        public List<SocialDataPoint> getLastAllFromNow(double latitude, double longitude, double radius, double minAgoTillNow, SocialMedium[] sources)
        {
            // The window reaches minAgoTillNow minutes on both sides of the current time.
            return this.getTweets(latitude, longitude, radius, DateTime.Now, minAgoTillNow, sources);
        }

        /// <summary>
        /// The get tweets.
        /// </summary>
        /// <param name="latitude">
        /// The latitude.
        /// </param>
        /// <param name="longitude">
        /// The longitude.
        /// </param>
        /// <param name="radius">
        /// The radius.
        /// </param>
        /// <param name="dayAndTime">
        /// The day and time.
        /// </param>
        /// <param name="minutesBeforeAndAfter">
        /// The minutes before and after.
        /// </param>
        /// <param name="sources">
        /// The sources.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; SocialDataPoint].
        /// </returns>
        public List<SocialDataPoint> getTweets(double latitude, double longitude, double radius, DateTime dayAndTime, double minutesBeforeAndAfter, SocialMedium[] sources)
        {
            var geotaggedCount = 0;
            if (!this.CheckCoordinates(latitude, longitude))
            {
                this.logger.Info("Could not use bad coordinates.");
                return null;
            }

            // The radius is in miles and must be between 0 and 100, both included.
            if (radius < 0 || radius > 100)
            {
                this.logger.Info("Radius out of valid bounds 0 - 100 miles.");
                return null;
            }

            // Requests for times more than 7 days ago are refused before any query is made.
            if (dayAndTime < DateTime.Now.AddDays(-7))
            {
                this.logger.Info("Will not query Twitter for more than 7 days ago.");
                return null;
            }

            var results = new List<SocialDataPoint>();

            if (sources.Contains(SocialMedium.TWITTER))
            {
                // The keyword is a single space, so only the area and the day limit the search.
                var twitterResults = this.getTweetsForLocationAndRadius(latitude, longitude, radius, " ", dayAndTime, minutesBeforeAndAfter);
                if (twitterResults == null)
                {
                    return null;
                }

                foreach (var tweet in twitterResults)
                {
                    var lon = double.NaN;
                    var lat = double.NaN;
                    string picUrl = null;

                    var match = Regex.Match(tweet.Text, ".*(https?://\\S*).*");
                    if (match.Success)
                    {
                        picUrl = match.Groups[1].Value;
                    }

                    // Posts with no coordinates, or with a latitude of exactly 0.0, keep NaN as
                    // their position and are not counted as geotagged.
                    if (tweet.Coordinates != null && tweet.Coordinates.Latitude != 0.0)
                    {
                        lon = tweet.Coordinates.Longitude;
                        lat = tweet.Coordinates.Latitude;
                        geotaggedCount++;
                    }

                    results.Add(new SocialDataPoint
                    {
                        Id = Convert.ToDecimal(tweet.StatusID),
                        Lat = lat,
                        Lon = lon,
                        BirthDate = tweet.CreatedAt,
                        Text = tweet.Text,
                        PictureUrl = picUrl,
                        User = new UserInfo()
                        {
                            Name = tweet.ScreenName,
                            OtherInfo = tweet.User.Name
                        }
                    });
                }
            }
            
            // When FACEBOOK is among the sources, the method returns null even if the Twitter
            // results were gathered.
            if (sources.Contains(SocialMedium.FACEBOOK))
            {
                this.logger.Info("Cannot query Facebook; not implemented");
                return null;
            }

            if (results.Count == 0)
            {
                this.logger.Info(string.Format("Could not find any data with search params: lat={0} lon={1} rad={2} dayAndTime={3} mins={4}", latitude, longitude, radius, dayAndTime, minutesBeforeAndAfter));
            }

            this.logger.Debug("Returning " + results.Count + " data points, geotagged=" + geotaggedCount);
            return results;
        }

        /// <summary>
        /// The check coordinates.
        /// </summary>
        /// <param name="lat">
        /// The lat.
        /// </param>
        /// <param name="lon">
        /// The lon.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool CheckCoordinates(double lat, double lon)
        {
            // The bounds are exclusive, so a latitude of ±90 or a longitude of ±180 is rejected.
            return lat > -90 && lat < 90 && lon > -180 && lon < 180;
        }

        /// <summary>
        /// The get tweets for location and radius.
        /// </summary>
        /// <param name="lat">
        /// The lat.
        /// </param>
        /// <param name="lon">
        /// The lon.
        /// </param>
        /// <param name="radius">
        /// The radius.
        /// </param>
        /// <param name="keyword">
        /// The keyword.
        /// </param>
        /// <param name="min">
        /// The min.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; LinqToTwitter.Status].
        /// </returns>
        List<Status> getTweetsForLocationAndRadius(double lat, double lon, double radius, string keyword, double min)
        {
            return this.getTweetsForLocationAndRadius(lat, lon, radius, keyword, DateTime.Now, min);
        }

        /// <summary>
        /// The get tweets for location and radius.
        /// </summary>
        /// <param name="lat">
        /// The lat.
        /// </param>
        /// <param name="lon">
        /// The lon.
        /// </param>
        /// <param name="radius">
        /// The radius.
        /// </param>
        /// <param name="keyword">
        /// The keyword.
        /// </param>
        /// <param name="dayAndTime">
        /// The day and time.
        /// </param>
        /// <param name="min">
        /// The min.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; LinqToTwitter.Status].
        /// </returns>
        List<Status> getTweetsForLocationAndRadius(double lat, double lon, double radius, string keyword, DateTime dayAndTime, double min)
        {
            var since = dayAndTime.AddMinutes(-min).Date;
            // Twitter searches only by whole days, so the end is rounded up to the start of the
            // following day. For 23:30 plus 60 minutes, the window ends at 00:30 the next day, and
            // until becomes midnight starting the day after that.
            var until = dayAndTime.AddMinutes(min).Date.AddDays(1).Date;
            logger.Debug("Twitter allows only 'day' searching. Searching from: " + since.ToShortDateString() + " to " + until.ToShortDateString());

            // A new context is created for every query, using the shared authorizer.
            var twitterCtx = new TwitterContext(auth);

            var searchResponse =
                (from search in twitterCtx.Search
                 where search.Type == SearchType.Search &&
                         search.Query == keyword &&
                         search.Count == 100 &&
                         search.GeoCode == String.Format(CultureInfo.InvariantCulture, "{0},{1},{2}mi", lat, lon, radius) &&
                         search.Since == since &&
                         search.Until == until
                 select search).SingleOrDefault();

            // Null tells callers the search failed, and getTweets passes that null on.
            if (searchResponse == null || searchResponse.SearchMetaData == null)
            {
                this.logger.Warn("Found no results based on string");
                return null;
            }

            logger.Debug("Found a total of " + searchResponse.Statuses.Count + " results.");

            return searchResponse.Statuses;
        }

        /// <summary>
        /// The get codes.
        /// </summary>
        /// <returns>
        /// The System.Collections.Generic.Dictionary`2[T1 -&gt; System.String, T2 -&gt; System.String].
        /// </returns>
        public Dictionary<String, String> getCodes()
        {
            // This never returns null, so callers can read and add entries directly.
            if (this.codedLocations == null)
            {
                this.codedLocations = new Dictionary<string, string>();
            }

            return this.codedLocations;
        }
    }
}
