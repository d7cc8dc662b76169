using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using WelveNo.Dtos.City;
using WelveNo.Services.Interfaces;

namespace WelveNo.Services
{
    public class ObtenerUbicacionService: IObtenerUbicacionService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        public ObtenerUbicacionService(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
         }

        public async Task<DatosIPDTO> GetUbicacion(string ip)
        {
            
            var client = _httpClientFactory.CreateClient();
            var httpResponse = await client.GetAsync("https://www.iplocate.io/api/lookup/" + ip);
            if (httpResponse.IsSuccessStatusCode)
            {
                var content = await httpResponse.Content.ReadAsStringAsync();
                var jsonObject = JObject.Parse(content);
                string city = (string)jsonObject["city"];
                string countryCode = (string)jsonObject["country_code"];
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
