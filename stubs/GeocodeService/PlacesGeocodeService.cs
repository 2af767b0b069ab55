// Stand-in for Bing Maps' geocode SOAP service, which can't be reached from here. It hosts the
// program's own IGeocodeService contract with WCF on the program's client endpoint address (in
// App.config, on localhost) until it is stopped, and answers from a places file, read afresh for
// every request: one place a line, "name|latitude|longitude". Every answer is an exact match of a
// name, so of high confidence. Sign-in is not rebuilt: the key in Credentials is not checked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Version2.BingMapsAPI;

namespace GeocodeService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PlacesGeocodeService : IGeocodeService
    {
        private readonly string placesFile;

        public PlacesGeocodeService(string placesFile)
        {
            this.placesFile = placesFile;
        }

        public static void Main(string[] args)
        {
            using (ServiceHost host = Start(args[0]))
            {
                Console.WriteLine("Geocoding from {0} at {1}", args[0], host.Description.Endpoints[0].Address);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Opens the service at the address of the program's BasicHttpBinding_IGeocodeService.
        /// </summary>
        public static ServiceHost Start(string placesFile)
        {
            var host = new ServiceHost(new PlacesGeocodeService(placesFile));
            var client = new GeocodeServiceClient("BasicHttpBinding_IGeocodeService");
            host.AddServiceEndpoint(typeof(IGeocodeService), client.Endpoint.Binding, client.Endpoint.Address.Uri);
            host.Open();
            return host;
        }

        public GeocodeResponse Geocode(GeocodeRequest request)
        {
            return Answer(Places().Where(p => string.Equals(p.DisplayName, request.Query.Trim(), StringComparison.OrdinalIgnoreCase)));
        }

        public Task<GeocodeResponse> GeocodeAsync(GeocodeRequest request)
        {
            return Task.FromResult(Geocode(request));
        }

        /// <summary>
        /// The nearest place, by distance on a flat map scaled to the latitude.
        /// </summary>
        public GeocodeResponse ReverseGeocode(ReverseGeocodeRequest request)
        {
            Location at = request.Location;
            double scale = Math.Cos(at.Latitude * Math.PI / 180);
            return Answer(Places().OrderBy(p => Math.Pow(p.Locations[0].Latitude - at.Latitude, 2)
                + Math.Pow((p.Locations[0].Longitude - at.Longitude) * scale, 2)));
        }

        public Task<GeocodeResponse> ReverseGeocodeAsync(ReverseGeocodeRequest request)
        {
            return Task.FromResult(ReverseGeocode(request));
        }

        private static GeocodeResponse Answer(IEnumerable<GeocodeResult> results)
        {
            return new GeocodeResponse { Results = results.Take(1).ToArray() };
        }

        private GeocodeResult[] Places()
        {
            return File.ReadLines(placesFile).Where(line => line.Trim().Length > 0).Select(line => line.Split('|')).Select(f => new GeocodeResult
            {
                DisplayName = f[0].Trim(),
                Locations = new[] { new GeocodeLocation {
                    Latitude = double.Parse(f[1], CultureInfo.InvariantCulture),
                    Longitude = double.Parse(f[2], CultureInfo.InvariantCulture) } }
            }).ToArray();
        }
    }
}
