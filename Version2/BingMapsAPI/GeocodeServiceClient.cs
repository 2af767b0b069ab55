namespace Version2.BingMapsAPI
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GeocodeServiceClient : System.ServiceModel.ClientBase<IGeocodeService>, IGeocodeService
    {
        
        public GeocodeServiceClient()
        {
        }
        
        public GeocodeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public GeocodeServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public GeocodeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public GeocodeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public GeocodeResponse Geocode(GeocodeRequest request)
        {
            return base.Channel.Geocode(request);
        }
        
        public System.Threading.Tasks.Task<GeocodeResponse> GeocodeAsync(GeocodeRequest request)
        {
            return base.Channel.GeocodeAsync(request);
        }
        
        public GeocodeResponse ReverseGeocode(ReverseGeocodeRequest request)
        {
            return base.Channel.ReverseGeocode(request);
        }
        
        public System.Threading.Tasks.Task<GeocodeResponse> ReverseGeocodeAsync(ReverseGeocodeRequest request)
        {
            return base.Channel.ReverseGeocodeAsync(request);
        }
    }
}
