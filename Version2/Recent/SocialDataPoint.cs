/*
 * Plain data holders for one located social post, with its id, longitude and latitude, time, text,
 * picture link and source medium, and the posting user's details held separately.
 */
namespace Version2.Recent
{
    using static TwitterUtil;

    public class SocialDataPoint
    {
        public decimal Id { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        public System.DateTime BirthDate { get; set; }
        public string Text { get; set; }
        public UserInfo User { get; set; }
        public string PictureUrl { get; set; }
        public SocialMedium Source { get; set; }
    }

    public class UserInfo
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string OtherInfo { get; set; }
    }
}
