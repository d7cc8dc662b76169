/*
 * Header of a stock departure. It records who made it by UserName, a SerialNumber, the Sucursal, a
 * States entry and a Total, and it owns DeparturesDetails lines. Every navigation is excluded from
 * JSON, so a serialized departure carries only its own columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Departures
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
        public int SerialNumber { get; set; }
        public Guid FK_SucursalId { get; set; }
        public Guid FK_StatesId { get; set; }
        public decimal Total { get; set; }
        public DateTime DateCreation { get; set; }
        public string Observation { get; set; }

        [JsonIgnore]
        public virtual User User { get; set; }

        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }

        /// <summary>
        /// Unlike the other navigations it is not virtual, so lazy-loading proxies cannot load it.
        /// </summary>
        [JsonIgnore]
        public States States { get; set; }

        [JsonIgnore]
        public virtual ICollection<DeparturesDetails> DeparturesDetails { get; set; }
        public Departures()
        {
            DateCreation = DateTime.Now;
        }
    }
}
