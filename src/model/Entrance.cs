/*
 * Entrance header for one Sucursal, holding the user name, serial number, observation, total and
 * optional status, with its lines in EntranceDetails; navigation properties are left out of JSON.
 */
using WelveNo.Dtos;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Entrance
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
        public int SerialNumber { get; set; }
        public string Observation { get; set; }
        public Guid FK_SucursalId { get; set; }   
        public decimal Total { get; set; }
        /// <summary>
        /// Nullable, so an entrance may carry no status.
        /// </summary>
        public Statu? Status { get; set; }
        public DateTime DateCreation { get; set; }

        //RELACION
        [JsonIgnore]
        public virtual User User { get; set; }
        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }
        [JsonIgnore]
        public virtual ICollection<EntranceDetail> EntranceDetails { get; set; }
        public Entrance()
        {
            DateCreation = DateTime.Now;
        }
    }
}
