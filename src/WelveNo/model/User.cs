/*
 * Describes a login account with names, an optional email and password, a status flag, a creation
 * time and one role via fk_idrol. It carries no Guid id, and UserSucursales refers to it by the
 * username string.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class User
    {

        public string UserName { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string? Email{ get; set; }

        public string? Password { get; set; }

        public bool Statu { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays DateTime.MinValue unless assigned.
        /// </summary>
        public DateTime DateCreation { get; set; } 

        public Guid fk_idrol { get; set; }

        /// <summary>
        /// The role and every collection below are hidden from JSON, which keeps serialized users
        /// to their own fields.
        /// </summary>
        [JsonIgnore]

        public virtual Rol Roles { get; set; }

        [JsonIgnore]
        public virtual ICollection<Entrances> Entrances { get; set; }

        [JsonIgnore]
        public virtual ICollection<Departures> Departures { get; set; }

        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }

        [JsonIgnore]
        public virtual ICollection<UserSucursales> UserSucursals { get; set; }

    }
}
