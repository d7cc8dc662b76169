/*
 * Describes a WashMan assigned to one Sucursal, with names, an alias, a numeric identification and
 * phone, a statu flag and a creation time stamped from the local clock.
 */
using System;
using System.Collections.Generic;

using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class WashMan
    {
        public Guid id { get; set; }

        public string name { get; set; }

        public string lastName { get; set; }

        public string alias { get; set; }

        /// <summary>
        /// Stored as a long, so leading zeros in an identification or phone number are not kept.
        /// </summary>
        public long identification { get; set; }

        public long phone { get; set; }

        public Guid FK_SucursalId { get; set; }

        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }

        public bool statu { get; set; }

        /// <summary>
        /// Hidden from JSON because Order serializes its WashMan, which avoids a cycle back through
        /// Orders.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }

        public DateTime DateCreation { get; set; }

        public WashMan()
        {
            DateCreation = DateTime.Now;
        }
    }
}
