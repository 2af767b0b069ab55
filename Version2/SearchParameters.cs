/*
 * Holds the criteria for one search: a place given as an address and coordinates, a radius around
 * it, and a time window of some minutes either side of a moment. The copy constructor duplicates
 * every field, and Equals compares all fields except ID.
 */
using System;
using System.Linq;
using Version2;

namespace Version2
{
    public class SearchParameters
    {
        public int ID;
        public string Address;
        public double Latitude;
        public double Longitude;
        public double Radius;
        public DateTime DateAndTime;
        public double MinutesBeforeAndAfter;

        public SearchParameters()
        {

        }
        public SearchParameters(SearchParameters from)
        {
            this.ID = from.ID;
            this.Address = from.Address;
            this.Latitude = from.Latitude;
            this.Longitude = from.Longitude;
            this.Radius = from.Radius;
            this.DateAndTime = from.DateAndTime;
            this.MinutesBeforeAndAfter = from.MinutesBeforeAndAfter;
        }

        public override bool Equals(object obj)
        {
            SearchParameters in_obj = null;
            try
            {
                // An object of another type makes the cast throw, which returns false. A null obj
                // casts to null and is rejected below.
                in_obj = (SearchParameters)obj;
            }
            catch
            {
                return false;
            }

            if (in_obj == null)
            {
                return false;
            }

            // ID is not compared, so two searches with different IDs but the same criteria are
            // equal. The doubles must match exactly.
            if (this.Address == in_obj.Address
                && this.Latitude == in_obj.Latitude
                && this.Longitude == in_obj.Longitude
                && this.Radius == in_obj.Radius
                && this.DateAndTime == in_obj.DateAndTime
                && this.MinutesBeforeAndAfter == in_obj.MinutesBeforeAndAfter
            )
            {
                return true;
            }
            return false;



        }
    }
}
