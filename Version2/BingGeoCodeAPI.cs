namespace Version2 {
	using Version2.BingMapsAPI;
	using System;
	using System.Linq;
	using System.ServiceModel;
	using System.Collections.Generic;
	using System.Globalization;
	using log4net;
	using System.IO;


	/// <summary>
	/// Static cache shared by all callers; keys are upper-cased addresses with ':' replaced by
	/// spaces, values are "lat,lng" text.
	/// </summary>
	public class BingGeoCodeAPI {
		private static Dictionary<string, string> codedAddrs = null;

		private static ILog logger = LogManager.GetLogger(typeof(BingGeoCodeAPI));

		/// <summary>
		/// Coded Address Storage Format - "<checkin address>:<lat>,<lng>"
		/// </summary>
		public static double[] GeocodeAddress(string address) {
			//should be more logically then pulling from a flat text file 
			//but it works and locations are pretty much static so I don't have to worry about jerky API
			address = address.ToUpper();
			String latLng;
			// Looked up under the key writeToFile stores: upper-cased, with ':' replaced by ' '.
			if (getCodedAddrs().TryGetValue(address.Replace(":", " "), out latLng)) {
				// Values are written and read in the invariant culture, whatever the current one.
				return new double[] { Double.Parse(latLng.Split(',')[0], CultureInfo.InvariantCulture), Double.Parse(latLng.Split(',')[1], CultureInfo.InvariantCulture) };
			}
			logger.Debug(String.Format("Have not precoded \"{0}\", geocoding now.", address));
			const string BING_MAPS_KEY = "YOUR_BING_MAPS_KEY";
			var request = new GeocodeRequest();
			request.Credentials = new Credentials();
			request.Credentials.ApplicationId = BING_MAPS_KEY;
			request.Query = address;
			// Set the options to only return high confidence results
			ConfidenceFilter[] filters = new ConfidenceFilter[1];
			filters[0] = new ConfidenceFilter();
			filters[0].MinimumConfidence = Confidence.High;
			GeocodeOptions options = new GeocodeOptions();
			options.Filters = filters;
			request.Options = options;
			// Make the geocode request
			GeocodeServiceClient geocodeService = new GeocodeServiceClient(
			"BasicHttpBinding_IGeocodeService");
			// A transport or service fault propagates to the caller; nothing is cached for that
			// address.
			GeocodeResponse geocodeResponse = geocodeService.Geocode(request);
			geocodeService.Close();
			// Only high-confidence results come back, so an empty array here means no confident
			// match rather than no place at all.
			if (geocodeResponse.Results.Length > 0) {
				//if we got a result
				//write it to file so we never have to hit the API again for that address
				//also add it to our current dictionary
				writeToFile(address, geocodeResponse.Results[0].Locations[0].Latitude.ToString(CultureInfo.InvariantCulture) + "," + geocodeResponse.Results[0].Locations[0].Longitude.ToString(CultureInfo.InvariantCulture));

				return new double[] { geocodeResponse.Results[0].Locations[0].Latitude, geocodeResponse.Results[0].Locations[0].Longitude };
			} else {
				// Callers get a plain Exception for a miss, and the miss is not cached, so the
				// same address hits the service again next time.
				throw new Exception("No Results Found");
			}


		}

		/// <summary>
		/// Lazy intialization of codedAddrs Dictionary from codedAddresses.txt
		/// Coded Address Storage Format : "<checkin address>:<lat>,<lng>""
		/// </summary>
		private static Dictionary<String, String> getCodedAddrs() {
			// Loaded once per process; later writes update both the file and this dictionary.
			if (codedAddrs == null) {
				codedAddrs = new Dictionary<string, string>();
				String line = null;
				//read line by line to reduce need for memory allocation
				//this file could potentially get quite large (for now when running it by itself, ~2000 locations takes 128KB)
				StreamReader reader = null;
				try {
					reader = new StreamReader(@".\codedaddresses.txt");
					while ((line = reader.ReadLine()) != null) {
						logger.Debug("Reading in: \"" + line + "\" to geocoded address map.");
						string[] pair = line.Split(':');
						// A line without ':' is skipped, and a repeated key keeps its last value.
						if (pair.Length > 1)
							codedAddrs[pair[0]] = pair[1];
					}
				} catch (Exception e) {
					// Any read failure, including a missing file on first run, leaves a partial or
					// empty cache instead of failing.
					e.ToString();
				} finally {
					if (reader != null)
						reader.Close();
				}
			}
			return codedAddrs;
		}

		/// <summary>
		/// A function for writing a new address to our cache.
		/// Used by GeocodeAddress() on new results.
		/// </summary>
		private static void writeToFile(String address, String lat_lon) {
			//need to basically remove or replace the ':' character as that is the delimiter for our key:value pairs
			address = address.Replace(":", " ");

			//since we'll only be creating the file if needed
			//just open a stream
			using (StreamWriter stream = new StreamWriter(@".\codedaddresses.txt", true)) {
				// Appends one "address:lat,lng" line, creating the file if absent.
				stream.WriteLine(address + ":" + lat_lon);

				//add to our current dictionary, when program restarts it will reinitialize the dictionary from the file on lazy initializing
				getCodedAddrs().Add(address, lat_lon);
			}
		}
	}
}
