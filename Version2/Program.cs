/*
 * Runs a console loop where each line's first word picks a command. The commands are a search or
 * recent query around a geocoded address, printed post by post; a stream printed as posts arrive;
 * or a Facebook query. An exception from any command prints its message and the loop reads on. The
 * search helper also owns the stream, which is closed again on exit. The CSV export is disposed
 * only if a search saved results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToTwitter;
using Version2;

namespace Social_Media_Visualization
{
    /// <summary>
    /// The start: reads one command a line from standard input until its end or "quit".
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // Sets up log4net with its default console appender, so the helpers' log lines show on
            // the console next to the output.
            log4net.Config.BasicConfigurator.Configure();
            var twitter = new TwitterUtil();
            var recent = new Version2.Recent.TwitterUtil();
            bool saved = false;
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Empty entries are dropped, so a blank line gives no words, FirstOrDefault
                // returns null and the null case skips it.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (words.FirstOrDefault())
                    {
                        case null:
                            break;
                        case "search": // search <time> <minutes> <radius> <address...>
                            // Arguments are positional, so the time must be a single word parsed
                            // in the current culture. The address is every word from the fifth on.
                            // A missing word throws, and the catch reports it.
                            var sp = new SearchParameters
                            {
                                Address = string.Join(" ", words.Skip(4)),
                                DateAndTime = DateTime.Parse(words[1]),
                                MinutesBeforeAndAfter = double.Parse(words[2]),
                                Radius = double.Parse(words[3])
                            };
                            double[] place = BingGeoCodeAPI.GeocodeAddress(sp.Address);
                            sp.Latitude = place[0];
                            sp.Longitude = place[1];
                            List<SocialDataPoint> found = twitter.search(sp);
                            Print(found);
                            // Null marks a refused search. An empty list still goes to the CSV and
                            // sets saved.
                            if (found != null)
                            {
                                ExportToCSV.SaveToFile(found);
                                saved = true;
                            }
                            break;
                        case "recent": // recent <minutes> <radius> <address...>
                            // Radius (words[2]) is passed before minutes (words[1]), the reverse
                            // of the command's order. For example, "recent 60 5 Main St" asks for
                            // the last 60 minutes within 5 of Main St.
                            Print(recent.getLastAllFromNow(string.Join(" ", words.Skip(3)), double.Parse(words[2]),
                                double.Parse(words[1]), new[] { Version2.Recent.TwitterUtil.SocialMedium.TWITTER }));
                            break;
                        case "stream":
                            // The stream hands each post over as a LinqToTwitter Status; the
                            // second callback argument is not used.
                            twitter.init((status, e) => Console.WriteLine("{0}: {1}", ((Status)status).User.ScreenName, ((Status)status).Text));
                            break;
                        case "close":
                            twitter.closeStream();
                            break;
                        case "facebook":
                            FacebookUtil.printGeoQueryResults();
                            break;
                        default:
                            Console.WriteLine("Commands: search <time> <minutes> <radius> <address>, recent <minutes> <radius> <address>, stream, close, facebook, quit");
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            twitter.closeStream();
            if (saved)
                ExportToCSV.Dispose();
        }

        /// <summary>
        /// One line a post (time, latitude, longitude, screen name, text), then the count.
        /// </summary>
        private static void Print(IEnumerable<dynamic> points)
        {
            if (points == null)
            {
                Console.WriteLine("Nothing came back (the log says why).");
                return;
            }
            foreach (dynamic p in points)
                Console.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}", p.BirthDate, p.Lat, p.Lon, p.User.Name, p.Text);
            Console.WriteLine("{0} posts", points.Count());
        }
    }
}
