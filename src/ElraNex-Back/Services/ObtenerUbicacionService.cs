/*
 * Looks up location data for an IP address by appending it to the configured "UbicacionUrl" value
 * and fetching that address with a factory-made HttpClient. A success response is deserialized
 * into a DatosIPDTO. A failure status, or a body without city or country_code, returns null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using WelveNo.Dtos.City;
using WelveNo.Services.Interfaces;

namespace WelveNo.Services
{
    public class ObtenerUbicacionService: IObtenerUbicacionService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IConfiguration _configuration;
        public ObtenerUbicacionService(IHttpClientFactory httpClientFactory, IConfiguration configuration)
        {
            _httpClientFactory = httpClientFactory;
            _configuration = configuration;
         }

        public async Task<DatosIPDTO> GetUbicacion(string ip)
        {
            
            var client = _httpClientFactory.CreateClient();
            var httpResponse = await client.GetAsync(_configuration["UbicacionUrl"] + ip);
            if (httpResponse.IsSuccessStatusCode)
            {
                var content = await httpResponse.Content.ReadAsStringAsync();
                var jsonObject = JObject.Parse(content);
                string city = (string)jsonObject["city"];
                string countryCode = (string)jsonObject["country_code"];
                // Both fields are checked on the parsed JObject before deserializing, so a
                // response missing either one yields null rather than a partly filled DTO.
                if(city is null || countryCode is null)
                {
                    return null;
                }
                var datos = JsonConvert.DeserializeObject<DatosIPDTO>(content);
                return datos;
            }
            else
            {
                return null;
            }

        }
    }
}
