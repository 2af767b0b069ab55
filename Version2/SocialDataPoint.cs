/*
 * Plain data holders for one social media post: its id, coordinates, posting time, text, picture
 * link and source medium, with the author's name, phone and other details in a separate UserInfo.
 */
using System;

using LinqToTwitter;

namespace Version2
{
    public class SocialDataPoint
    {
        // Type of the ID has to be ulong because thats what 
        // LinqToTwitter uses !!!
        public ulong Id { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        /// <summary>
        /// TwitterSearchMetadata compares this time with local times to decide whether stored posts
        /// cover a search window.
        /// </summary>
        public DateTime BirthDate { get; set; }
        public string Text { get; set; }
        public UserInfo User { get; set; }
        public string PictureUrl { get; set; }
        public TwitterUtil.SocialMedium Source { get; set; }
    }

    public class UserInfo
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string OtherInfo { get; set; }
    }
}
