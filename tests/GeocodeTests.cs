using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using GeocodeService;
using Version2;
using Version2.BingMapsAPI;
using Xunit;
using static Tests.TwitterData;

namespace Tests
{
    /// <summary>
    /// Hosts the geocode stand-in on the program's endpoint, answering from places.txt.
    /// </summary>
    public sealed class GeocodeHost : IDisposable
    {
        /// <summary>
        /// xUnit builds this fixture once for the class, so the endpoint stays open for every test
        /// until Dispose closes it.
        /// </summary>
        private readonly ServiceHost host = PlacesGeocodeService.Start("places.txt");

        public void Dispose()
        {
            host.Close();
        }
    }

    public class GeocodeTests : IClassFixture<GeocodeHost>
    {
        // Fresh names each run, as codedaddresses.txt keeps what earlier runs stored.
        private readonly string place = "Place " + Guid.NewGuid(), pier = "Pier: " + Guid.NewGuid();

        private void Places(double lat, double lon)
        {
            File.WriteAllLines("places.txt", new[] { place + "|" + lat + "|" + lon, pier + "|1.5|2.5", "Portland|45.52|-122.68" });
        }

        [Fact]
        public void GeocodeAsksTheServiceOnceAndCachesTheAnswer()
        {
            Places(47.5, -122.25);

            Assert.Equal(new[] { 47.5, -122.25 }, BingGeoCodeAPI.GeocodeAddress(place));
            Assert.Equal(place.ToUpper() + ":47.5,-122.25", File.ReadLines("codedaddresses.txt").Last());
            // Moving the place changes nothing, which shows the second lookup is answered from the
            // cache without asking the service.
            Places(1, 2);
            Assert.Equal(new[] { 47.5, -122.25 }, BingGeoCodeAPI.GeocodeAddress(place));
            Assert.Equal("No Results Found", Assert.Throws<Exception>(() => BingGeoCodeAPI.GeocodeAddress("Nowhere")).Message);
            // The pier name holds a colon, the cache line's separator, yet the cached second
            // lookup must still give 1.5, 2.5.
            Assert.Equal(new[] { 1.5, 2.5 }, BingGeoCodeAPI.GeocodeAddress(pier));
            Assert.Equal(new[] { 1.5, 2.5 }, BingGeoCodeAPI.GeocodeAddress(pier));
        }

        [Fact]
        public void ReverseGeocodeGivesTheNearestPlace()
        {
            Places(47.5, -122.25);

            // From 45.6, -122.5, Portland is about 0.08 degrees away in latitude and 0.18 × cos
            // 45.6° ≈ 0.13 in scaled longitude, far nearer than the other two places.
            var found = new GeocodeServiceClient("BasicHttpBinding_IGeocodeService").ReverseGeocode(
                new ReverseGeocodeRequest { Location = new Location { Latitude = 45.6, Longitude = -122.5 } });

            Assert.Equal("Portland", found.Results.Single().DisplayName);
            Assert.Equal(-122.68, found.Results[0].Locations[0].Longitude);
        }

        [Fact]
        public void RecentByAddressGivesPostsAroundIt()
        {
            Places(SeattleLat, SeattleLon);
            Write(new[] { Post(10, 30, User(1, "SeattleNews"), "near", 47.63, -122.35), Post(11, 20, User(1, "SeattleNews"), "far", 45.52, -122.68) });

            var found = new Version2.Recent.TwitterUtil().getLastAllFromNow(place, 5, 60, new[] { Version2.Recent.TwitterUtil.SocialMedium.TWITTER });

            Assert.Equal(new[] { "near" }, Texts(found));
        }

        [Fact]
        public void CommaDecimalCultureKeepsCoordinates()
        {
            Places(SeattleLat, SeattleLon);
            Write(new[] { Post(10, 30, User(1, "SeattleNews"), "near", 47.63, -122.35) });
            UnderCommaDecimals(() =>
            {
                // The first call fills the cache and the second reads it back, both under de-DE,
                // so the stored text must not depend on the culture.
                BingGeoCodeAPI.GeocodeAddress(place);
                double[] cached = BingGeoCodeAPI.GeocodeAddress(place);
                var found = new TwitterUtil().search(new SearchParameters { Address = place, Latitude = cached[0], Longitude = cached[1],
                    Radius = 5, DateAndTime = DateTime.Now, MinutesBeforeAndAfter = 60 });

                Assert.Equal(new[] { SeattleLat, SeattleLon }, cached);
                Assert.Equal(new[] { "near" }, Texts(found));
            });
        }
    }
}
