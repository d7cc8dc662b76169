/*
 * Describes one Sucursal with a name, statu flag and creation time. It is the parent that washmen,
 * barbers, entrances, departures, orders, cubicles, categories and user links point to.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Sucursal
    {
        public Guid id { get; set; }

        public string name { get; set; }

        public bool statu { get; set; }

        public DateTime DateCreation { get; set; }



        /// <summary>
        /// Every collection below is hidden from JSON, so serializing a Sucursal returns only its
        /// own scalar fields.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<WashMan> WashMans { get; set; }

        [JsonIgnore]
        public virtual ICollection<Barber> Barbers { get; set; }

        [JsonIgnore]
        public virtual ICollection<Entrances> Entrances { get; set; }

        [JsonIgnore]
        public virtual ICollection<Departures> Departures { get; set; }

        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }

        [JsonIgnore]
        public virtual ICollection<Cubiculo> Cubiculos { get; set; }

        [JsonIgnore]
        public virtual ICollection<Categorys> Categories { get; set; }

        [JsonIgnore]
        public virtual ICollection<UserSucursales> UserSucursals { get; set; }

        public Sucursal()
        {
            DateCreation = DateTime.Now;
        }
    }



}
