/*
 * Describes a payment method with a name, a statu flag and a creation time that the constructor
 * stamps from the local clock.
 */
using System;
using System.Collections.Generic;

using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class PaymentMethod
    {
        public Guid id { get; set; }
        public string name { get; set; }

        public bool statu { get; set; }

        public DateTime DateCreation { get; set; } 

        /// <summary>
        /// Kept out of JSON, so serializing a method does not pull in its orders.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }
     
        public PaymentMethod()
        {
            DateCreation = DateTime.Now;
        }
    }
}
