/*
 * Describes a cubicle within one Sucursal. It has separate status and busy flags, its orders and
 * Sucursal are hidden from JSON, and it records local creation time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Cubiculo
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public bool status { get; set; }
        public Guid FK_SucursalId { get; set; }
        public bool busy { get; set; }
        public DateTime DateCreation { get; set; }

        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }

        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }

        public Cubiculo()
        {
            DateCreation = DateTime.Now;
        }
    }
}
