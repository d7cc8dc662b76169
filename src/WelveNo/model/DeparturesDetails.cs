/*
 * One line of a stock departure. It records the product, a copy of its name, its unit Price, the
 * amount and the line Total, and it points back to its Departures header through FK_DepartureId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class DeparturesDetails
    {
        public Guid Id { get; set; }
        public Guid FK_DepartureId { get; set; }
        public Guid FK_ProductId { get; set; }
        /// <summary>
        /// Stored on the line itself, so reading it needs no join to Product.
        /// </summary>
        public string nameProduct { get; set; }
        public decimal Price { get; set; }
        public int amount { get; set; }
        public decimal Total { get; set; }

        [JsonIgnore]
        public virtual Departures Departures { get; set; }

        [JsonIgnore]
        public virtual Product Product { get; set; }

        public DateTime DateCreation { get; set; }
        public DeparturesDetails()
        {
            DateCreation = DateTime.Now;
        }

    }
}
