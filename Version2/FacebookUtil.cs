/*
 * Sends one search request through the Facebook SDK client and writes the results to the console.
 * The one public method builds a client from the class's static app id and secret. It then asks
 * for posts matching a fixed term around a fixed coordinate, and prints the author and text of
 * each returned post that has a place or location.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Version2
{
    using System;
    using System.Dynamic;
    using Facebook;
    using Social_Media_Visualization;
    using log4net;

    public class FacebookUtil
    {
        static private string app_id = "YOUR_APP_ID"; 
        static private string secret = "YOUR_APP_SECRET"; 

        private static readonly ILog logger =
             LogManager.GetLogger(typeof(FacebookUtil));

        public static void printGeoQueryResults()
        {
            FacebookClient fb = new FacebookClient();
            fb.AppId = app_id;
            fb.AppSecret = secret;
            

            Console.WriteLine("LOCATION--");
            dynamic parameters = new ExpandoObject();
            parameters.q = "the";
            parameters.type = "post";
            double lat = 47.61992;
            double lon = -122.348725;
            // Formatted in the invariant culture, so the center stays "47.61992,-122.348725".
            parameters.center = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", lat, lon);

            dynamic outputresult = fb.Get(parameters);
            // The method reads the data list from entry [0], so a null result or a null first
            // entry ends it before any count is printed.
            if (outputresult == null || outputresult[0] == null)
            {
                Console.WriteLine("Could not find any data for geo query");
                return;
            }

            Console.WriteLine("Found {0} results", outputresult[0].data.Count);
            foreach (dynamic orow in outputresult[0].data)
            {
                // Rows with neither place nor location still count toward the total printed above,
                // but they are not listed.
                if (orow.place != null || orow.location != null)
                    Console.WriteLine("{0}: \"{1}\"", orow.from.name, orow.message);
            }
        }

    }
}
