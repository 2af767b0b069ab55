/*
 * Keeps the oldest and newest posts and the parameters of the last search, so that a new search
 * can be checked against them. updateLastSearchMetadata stores that state. Until it has been
 * called, canReturnSameData returns false and idToStartFrom returns default id bounds. A new
 * search is compared by time only when its radius is no larger and its address, latitude and
 * longitude equal the stored ones.
 */
using System;
using System.Collections.Generic;

using log4net;

namespace Version2
{
    public class TwitterSearchMetadata
    {
        // Logging
        private static readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(typeof(TwitterSearchMetadata));

        private SocialDataPoint oldestPoint;
        private SocialDataPoint newestPoint;
        private SearchParameters lastParams;
        private Dictionary<DateTime, ulong> maxIdForDay =
            new Dictionary<DateTime, ulong>();

        /// <summary>
        /// Returns true only when the requested window lies inside the stored range; e.g. stored
        /// posts 10:00 to 12:00 and a request at 11:00 with 30 minutes each side gives 10:30 to
        /// 11:30, so true.
        /// </summary>
        public bool canReturnSameData(SearchParameters prms)
        {
            if (oldestPoint == null || newestPoint == null)
                return false;

            if (lastParams == null)
                return false;

            if (prms.Radius > lastParams.Radius)
                return false;
            else if (prms.Address != lastParams.Address)
                return false;
            else if (prms.Latitude != lastParams.Latitude)
                return false;
            else if (prms.Longitude != lastParams.Longitude)
                return false;

            DateTime askBefore = prms.DateAndTime.AddMinutes(-prms.MinutesBeforeAndAfter).ToLocalTime();
            DateTime askAfter = prms.DateAndTime.AddMinutes(prms.MinutesBeforeAndAfter).ToLocalTime(); // Tweet time and user time are not the same!!!
            // An end time later than now is cut back to now before the comparison.
            if (askAfter > DateTime.Now)
                askAfter = DateTime.Now;

            if (askBefore >= oldestPoint.BirthDate &&
                askAfter <= newestPoint.BirthDate)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Sets bounds for a recent window and an old window from the stored posts' ids, depending
        /// on which side of each stored time the request's edges fall; an edge equal to a stored
        /// time leaves that bound at its default.
        /// </summary>
        public SuggestedWindows idToStartFrom(SearchParameters sp)
        {
            logger.Debug("Using untested method! TwitterSearchMetadata.idToStartFrom");

            SuggestedWindows sw = new SuggestedWindows();

            // When we know about nothing it might be best to jump ahead and start searching new stuff
            if (lastParams == null || oldestPoint == null || newestPoint == null)
                return sw;

            if (sp.Radius > lastParams.Radius)
                return sw;
            else if (sp.Address != lastParams.Address)
                return sw;
            else if (sp.Latitude != lastParams.Latitude)
                return sw;
            else if (sp.Longitude != lastParams.Longitude)
                return sw;

            DateTime askBefore = sp.DateAndTime.AddMinutes(-sp.MinutesBeforeAndAfter).ToLocalTime();
            DateTime askAfter = sp.DateAndTime.AddMinutes(sp.MinutesBeforeAndAfter).ToLocalTime(); // Tweet time and user time are not the same!!!

            if (askAfter >= DateTime.Now) // Upper bound passes current datetime -> need to check current data
                sw.RecentMaxId = UInt64.MaxValue;
            // This runs after the check against now, so when both conditions hold, this id
            // replaces MaxValue.
            if (askAfter < newestPoint.BirthDate) // Must query for recent first
                sw.RecentMaxId = newestPoint.Id;
            if (askAfter > newestPoint.BirthDate)
                sw.RecentMinId = newestPoint.Id;

            if (askBefore < oldestPoint.BirthDate)
                sw.OldMaxId = oldestPoint.Id;
            if (askBefore > oldestPoint.BirthDate)
                sw.OldMinId = oldestPoint.Id;

            return sw;
        }

        public void updateLastSearchMetadata(SearchParameters sp, SocialDataPoint oldest, SocialDataPoint newest)
        {
            oldestPoint = oldest;
            newestPoint = newest;
            // Stores a new SearchParameters built from sp rather than sp itself.
            lastParams = new SearchParameters(sp);
        }

        /// <summary>
        /// Ignores sp; every call returns UInt64.MaxValue.
        /// </summary>
        public ulong findWindowForSearch(SearchParameters sp)
        {
            logger.Debug("Returning max value for window to search.");
            return UInt64.MaxValue;
        }
    }

    /// <summary>
    /// By default RecentMaxId is UInt64.MaxValue and the other three bounds are 0; idToStartFrom
    /// returns these defaults when stored state is missing or does not match.
    /// </summary>
    public class SuggestedWindows
    {
        public SuggestedWindows()
        {
            RecentMaxId = UInt64.MaxValue;
            RecentMinId = 0;

            OldMaxId = 0;
            OldMinId = 0;
        }

        public UInt64 RecentMinId { get; set; }

        public UInt64 RecentMaxId { get; set; }

        public UInt64 OldMinId { get; set; }

        public UInt64 OldMaxId { get; set; }
    }
}
