/*
 * Describes one order: its number, an optional type, a total, a plate, an optional note and the
 * creation time. Foreign-key values each pair with a navigation property. FK_StatesId and
 * FK_SucursalId are non-nullable Guids and must be set, while the other keys may stay null. When
 * serialized to JSON, the order includes DetailOrders, WashMan and PaymentMethod, but leaves out
 * Barber, Cubiculo, Sucursal, User, States and Client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Text.Json.Serialization;


namespace WelveNo.model
{
    public class Order
    {
        public Guid id { get; set; }

        public int numberOrder { get; set; }

        public int? Type { get; set; }

        public decimal total { get; set; }

        public Guid? FK_CubiculoId { get; set; }

        public Guid? FK_WashManId { get; set; }

        public Guid? FK_barber { get; set; }

        public Guid FK_StatesId { get; set; }

        public Guid FK_SucursalId { get; set ; }

        public Guid? FK_PaymentMethodId { get; set; }

        public Guid? FK_ClientId { get; set ; }
 
        public string UserName { get; set; }

        public string placa { get; set; }

        public string? observation { get; set; }

        public DateTime DateCreation { get; set ; }
       
        public virtual ICollection<DetailOrder> DetailOrders { get; set; }

        public virtual WashMan? WashMan { get; set; }

        [JsonIgnore]
        public virtual Barber? Barber { get; set; }

        public virtual PaymentMethod? PaymentMethod { get; set; }

        [JsonIgnore]
        public virtual Cubiculo? Cubiculo { get; set; }

        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }

        [JsonIgnore]
        public virtual User User { get; set; }

        [JsonIgnore]
        public virtual States States   { get; set ; }

        [JsonIgnore]
        public virtual Client? Client { get; set; }
        

        public Order()
        {
               // Local clock time, not UTC, is stamped when the object is built, and any value
               // assigned afterwards overwrites it.
               DateCreation = DateTime.Now;
        }
    }
}
