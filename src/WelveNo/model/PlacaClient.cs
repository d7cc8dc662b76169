/*
 * Links a plate string to one client through FK_ClientId, and the Client navigation is omitted
 * from JSON.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class PlacaClient
    {
        public Guid id { get; set; }  

        public Guid FK_ClientId { get; set; }

        public string placa { get; set; }

        [JsonIgnore]

        public virtual Client Client { get; set; }

    }
}
