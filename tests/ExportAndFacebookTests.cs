/*
 * Checks two outputs: the CSV export of one post into the current hour's file, and the printout of
 * the Facebook geo query over a prepared facebook.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Version2;
using Xunit;
using static Tests.TwitterData;

namespace Tests
{
    public class ExportAndFacebookTests
    {
        [Fact]
        public void ExportWritesWellFormedHourFile()
        {
            UnderCommaDecimals(() =>
            {
                Directory.CreateDirectory("Social Data");
                // The expected name is the short date with any slashes turned to dashes, a space,
                // the hour and "00.csv", so hour 9 ends in " 900.csv". The junk written first must
                // be gone after the export.
                string file = Path.Combine("Social Data", DateTime.Now.ToShortDateString().Replace("/", "-") + " " + DateTime.Now.Hour + "00.csv");
                File.WriteAllText(file, new string('x', 5000) + "\nold,row\n");
                // The NaN longitude must come out as an empty field. The text, with a comma,
                // quotes and a line break, must come out as one quoted field with doubled quotes.
                var post = new SocialDataPoint { Id = 7, Lat = 47.5, Lon = double.NaN, BirthDate = DateTime.Now, Text = "Hi, \"you\"\nthere",
                    User = new UserInfo { Name = "ann" }, PictureUrl = "http://p" };

                ExportToCSV.SaveToFile(new List<SocialDataPoint> { post });
                ExportToCSV.Dispose();

                Assert.Equal("EntryTime,EntryID,Latitude,Longitude,Entry,User,PictureUrl\n"
                    + post.BirthDate + ",7,47.5,,\"Hi, \"\"you\"\"\nthere\",\"ann\",http://p\n", File.ReadAllText(file));
            });
        }

        [Fact]
        public void FacebookPrintsMatchingPostsWithAPlaceOnce()
        {
            File.WriteAllText("facebook.json", @"[
                {""id"": ""1"", ""from"": {""name"": ""Ann""}, ""message"": ""At the market"", ""place"": {""name"": ""Pike""}, ""location"": {""city"": ""Seattle""}},
                {""id"": ""2"", ""from"": {""name"": ""Bob""}, ""message"": ""THE pier"", ""location"": {""city"": ""Seattle""}},
                {""id"": ""3"", ""from"": {""name"": ""Cy""}, ""message"": ""the nowhere""},
                {""id"": ""4"", ""from"": {""name"": ""Di""}, ""message"": ""elsewhere"", ""place"": {""name"": ""Pike""}}]");
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try
            {
                FacebookUtil.printGeoQueryResults();
            }
            finally
            {
                Console.SetOut(console);
            }

            // Three posts match and are counted, but only the two with a place or location are
            // printed, and the one with both appears just once.
            Assert.Equal("LOCATION--\nFound 3 results\nAnn: \"At the market\"\nBob: \"THE pier\"\n", printed.ToString());
        }
    }
}
