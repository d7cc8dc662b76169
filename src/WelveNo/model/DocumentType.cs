/*
 * Names a kind of identity document that Client rows reference.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class DocumentType
    {
        public Guid id { get; set; }
        public string name { get; set; }

        [JsonIgnore]
        public virtual ICollection<Client> Clients { get; set; }
    }
}
