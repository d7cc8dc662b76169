/*
 * Named, colored status linked to Orders; DateCreation and Orders are excluded from JSON, and
 * DateCreation gets no default.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Statu
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string color { get; set; }

        [JsonIgnore]
        public DateTime DateCreation { get; set; }
        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }
    }
}
