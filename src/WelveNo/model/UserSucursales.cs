/*
 * Joins a user, matched by the FK_Username string, to one Sucursal by its Guid. Both navigations
 * are omitted from JSON.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class UserSucursales
    {
        public Guid id { get; set; }

        public string FK_Username { get; set; }

        public Guid FK_SucursalId { get; set; }

        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }

        [JsonIgnore]
        public virtual User User { get; set; }


    }
}
