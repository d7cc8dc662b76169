/*
 * Describes a customer whose document kind is referenced by FK_idtypeIdentification. Its loyalty,
 * plate and order collections are JsonIgnore. Unlike the other entities here, it has no creation
 * date.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Client
    {
        public Guid id { get; set; }
        public long identification { get; set; }
        public string name { get; set; }
        public string lastName { get; set; }
        public Guid FK_idtypeIdentification { get; set; }
        public long phone { get; set; }

        [JsonIgnore]
        public virtual DocumentType DocumentType { get; set; }

        [JsonIgnore]
        public virtual ICollection<Fidelizacion> Fidelizaciones { get; set; }

        [JsonIgnore]
        public virtual ICollection<PlacaClient> PlacaClients { get; set; }

        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }

        /// <summary>
        /// Does nothing; every property keeps its type's default.
        /// </summary>
        public Client() { }
    }
}
