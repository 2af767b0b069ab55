/*
 * Drives both TwitterUtil classes and TwitterSearchMetadata against twitter.json, which each test
 * rewrites through TwitterData with post times counted back from now and Seattle as the centre.
 * The tests cover the area, window and order of search results, and reuse of an earlier search's
 * data. They also cover searches refused with null, the stream of followed accounts and its
 * closing, and the id ranges suggested around a known window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LinqToTwitter;
using Version2;
using Xunit;
using static Tests.TwitterData;

namespace Tests
{
    public class TwitterTests
    {
        private static readonly Newtonsoft.Json.Linq.JObject ann = User(1, "SeattleNews"), bob = User(2, "SeattleTraffic");

        /// <summary>
        /// Builds a window centred minutesAgo back and reaching minutes either side, around
        /// Seattle, with radius 5 unless one is given.
        /// </summary>
        private static SearchParameters Around(double minutesAgo, double minutes, double radius = 5)
        {
            return new SearchParameters { Address = "Seattle", Latitude = SeattleLat, Longitude = SeattleLon, Radius = radius,
                DateAndTime = DateTime.Now.AddMinutes(-minutesAgo), MinutesBeforeAndAfter = minutes };
        }

        [Fact]
        public void SearchGivesPostsInAreaAndWindowNewestFirst()
        {
            Write(new[] {
                Post(9, 200, ann, "too early", 47.62, -122.35),
                Post(10, 50, ann, "Coffee http://pic/1", 47.61, -122.34),
                Post(11, 20, bob, "Needle", 47.62, -122.35),
                Post(12, 10, bob, "Portland", 45.52, -122.68),
                Post(13, 5, bob, "no place") });

            // Of the five posts, only two fall inside now ± 60 minutes, within the radius and with
            // coordinates. The 200-minute post is too early, Portland is too far and "no place"
            // has none. The two come back by id, highest first.
            List<SocialDataPoint> found = new TwitterUtil().search(Around(0, 60));

            Assert.Equal(new[] { "Needle", "Coffee http://pic/1" }, Texts(found));
            Assert.Equal(47.62, found[0].Lat);
            Assert.Equal(-122.35, found[0].Lon);
            // User.Name holds the screen name, not the "name" field, and PictureUrl is the link
            // taken from the post's text.
            Assert.Equal("SeattleTraffic", found[0].User.Name);
            Assert.Equal("http://pic/1", found[1].PictureUrl);
        }

        /// <summary>
        /// A TwitterUtil whose last search, now plus or minus 60 minutes, found posts 50, 30 and 10 minutes old.
        /// </summary>
        private static TwitterUtil AfterFirstSearch()
        {
            var twitter = new TwitterUtil();
            Write(new[] { Post(10, 50, ann, "old", 47.62, -122.35), Post(11, 30, ann, "middle", 47.62, -122.35),
                Post(12, 10, ann, "new", 47.62, -122.35) });
            twitter.search(Around(0, 60));
            return twitter;
        }

        [Fact]
        public void SearchInsideEarlierWindowIsAnsweredFromItsData()
        {
            var twitter = AfterFirstSearch();
            Write(new[] { Post(11, 30, ann, "changed", 47.62, -122.35), Post(14, 29, ann, "wide", 47.65, -122.5) });

            // The window from 40 to 20 minutes ago lies inside the first search, so the kept
            // "middle" comes back, not the rewritten "changed". A radius of 20 is not covered, so
            // the file is read anew and "wide" (id 14, about 7 miles out) joins.
            Assert.Equal(new[] { "middle" }, Texts(twitter.search(Around(30, 10))));
            Assert.Equal(new[] { "wide", "changed" }, Texts(twitter.search(Around(30, 10, 20))));
        }

        [Fact]
        public void EmptyOrRefusedSearchKeepsEarlierData()
        {
            var twitter = AfterFirstSearch();

            // A refused search (radius 150) gives null and an empty one (latitude 10) an empty
            // list. Neither may displace the data of the first search.
            Assert.Null(twitter.search(Around(0, 60, 150)));
            var empty = Around(0, 60);
            empty.Latitude = 10;
            Assert.Empty(twitter.search(empty));
            Assert.Equal(new[] { "middle" }, Texts(twitter.search(Around(30, 10))));
        }

        [Fact]
        public void RefusedSearchesGiveNull()
        {
            Write(new[] { Post(10, 5, ann, "here", 47.62, -122.35) });
            var twitter = new TwitterUtil();
            var badCoordinates = Around(0, 60);
            badCoordinates.Latitude = 90;
            var eightDaysBack = Around(8 * 24 * 60, 60);

            // The refused cases are latitude 90, radius 100.5, a window eight days back and a
            // media list that includes Facebook.
            Assert.Null(twitter.search(badCoordinates));
            Assert.Null(twitter.search(Around(0, 60, 100.5)));
            Assert.Null(twitter.search(eightDaysBack));
            Assert.Null(twitter.getTweets(SeattleLat, SeattleLon, 5, DateTime.Now, 60,
                new[] { TwitterUtil.SocialMedium.TWITTER, TwitterUtil.SocialMedium.FACEBOOK }));
        }

        [Fact]
        public void StreamDeliversFollowedSeattleAccountsUntilClosed()
        {
            // Twenty fillers sit between ann and the rest, so the list of 24 friends spans more
            // than one page of 20.
            var friends = Enumerable.Range(10, 20).Select(i => User(i, "Filler" + i)).ToList();
            friends.Insert(0, ann);
            friends.AddRange(new[] { User(3, "PortlandNews"), User(4, "seattlelower"), bob });
            var posts = new List<Newtonsoft.Json.Linq.JObject> { Post(21, 9, bob, "bob first"), Post(22, 8, User(3, "PortlandNews"), "portland"),
                Post(23, 7, User(4, "seattlelower"), "lower"), Post(20, 3, ann, "ann later") };
            var heard = new List<string>();
            var twitter = new TwitterUtil();
            Write(posts.ToArray(), User(3, "PortlandNews"));
            // With PortlandNews as the only friend, nothing is followed, so the "none followed"
            // handler must never fire.
            twitter.init((status, e) => heard.Add("none followed"));
            twitter.closeStream();
            Write(posts.ToArray(), friends.ToArray());

            // Callbacks come from the stream's own thread, hence the lock around the shared list.
            twitter.init((status, e) => { lock (heard) heard.Add(((Status)status).User.ScreenName + ": " + ((Status)status).Text); });
            // Posts arrive oldest first: bob's at 9 minutes comes before ann's at 3, even though
            // ann's id is lower. PortlandNews and seattlelower are never heard.
            WaitFor(() => heard.Count >= 2);
            posts.Add(Post(24, 0, bob, "live"));
            Write(posts.ToArray(), friends.ToArray());
            WaitFor(() => heard.Count >= 3);
            twitter.closeStream();
            posts.Add(Post(25, 0, ann, "after close"));
            Write(posts.ToArray(), friends.ToArray());
            Thread.Sleep(500);

            Assert.Equal(new[] { "SeattleTraffic: bob first", "SeattleNews: ann later", "SeattleTraffic: live" }, heard);
        }

        private static void WaitFor(Func<bool> done)
        {
            // Waits at most 50 × 100 ms, then returns without failing and leaves the assertion to
            // report.
            for (int i = 0; i < 50 && !done(); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void RecentGivesPostsAroundAPoint()
        {
            Write(new[] { Post(9, 2 * 24 * 60, ann, "days ago", 47.62, -122.35), Post(10, 30, ann, "near", 47.61, -122.34),
                Post(11, 20, ann, "far", 45.52, -122.68) });

            // Recent looks back from now. The two-day-old post is outside the last 60 minutes and
            // Portland is outside radius 5.
            var found = new Version2.Recent.TwitterUtil().getLastAllFromNow(SeattleLat, SeattleLon, 5, 60,
                new[] { Version2.Recent.TwitterUtil.SocialMedium.TWITTER });

            Assert.Equal(new[] { "near" }, Texts(found));
            Assert.Equal(10m, found[0].Id);
            Assert.Equal(new[] { 47.61, -122.34 }, new[] { found[0].Lat, found[0].Lon });
        }

        [Fact]
        public void RecentSearchReusesDataOnlyForSamePlace()
        {
            Write(new[] { Post(10, 30, ann, "Seattle", 47.62, -122.35), Post(11, 20, ann, "Portland", 45.52, -122.68) });
            var recent = new Version2.Recent.TwitterUtil();
            recent.search(Around(0, 10));
            var portland = Around(0, 10);
            portland.Latitude = 45.52;
            portland.Longitude = -122.68;

            // Data kept from the Seattle search must not answer a search of the same window at
            // Portland.
            Assert.Equal(new[] { "Portland" }, Texts(recent.search(portland)));
        }

        [Fact]
        public void IdToStartFromSuggestsWindowsAroundKnownPosts()
        {
            var metadata = new TwitterSearchMetadata();
            Assert.Equal(0UL, metadata.idToStartFrom(Around(0, 10)).OldMaxId);
            metadata.updateLastSearchMetadata(Around(0, 60),
                new SocialDataPoint { Id = 10, BirthDate = DateTime.Now.AddMinutes(-50) },
                new SocialDataPoint { Id = 20, BirthDate = DateTime.Now.AddMinutes(-10) });

            var elsewhere = Around(30, 10);
            elsewhere.Address = "Portland";
            Assert.Equal(UInt64.MaxValue, metadata.idToStartFrom(elsewhere).RecentMaxId);
            // The earlier window covered ids 10 (50 minutes old) to 20 (10 minutes old). A window
            // inside it gets recent ids up to 20 and old ids down to 10. One reaching now gets
            // recent ids from 20 to UInt64.MaxValue and old ids from 0 to 10.
            var inside = metadata.idToStartFrom(Around(30, 10));
            Assert.Equal(new ulong[] { 20, 0, 0, 10 }, new[] { inside.RecentMaxId, inside.RecentMinId, inside.OldMaxId, inside.OldMinId });
            var reachingNowAndBefore = metadata.idToStartFrom(Around(0, 60));
            Assert.Equal(new ulong[] { UInt64.MaxValue, 20, 10, 0 },
                new[] { reachingNowAndBefore.RecentMaxId, reachingNowAndBefore.RecentMinId, reachingNowAndBefore.OldMaxId, reachingNowAndBefore.OldMinId });
        }
    }
}
