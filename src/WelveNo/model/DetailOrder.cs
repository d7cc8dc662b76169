/*
 * One line of an order, with product, name, price, amount, total and an observation. Product is
 * serialized with the line, but Order is JsonIgnore, which avoids looping back to the parent.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class DetailOrder
    {
        public Guid id { get; set; }
        public Guid FK_OrderId { get; set; }
        public Guid FK_ProductlId { get; set; }
        public string nameProduct { get; set; }
        public decimal priceProduct { get; set; }
        public int amount { get; set; }
        public decimal total { get; set; }
        public string observation { get; set; }
        public DateTime DateCreation { get; set; }

        /// <summary>
        /// Without JsonIgnore, a serialized line includes the product whenever it is loaded.
        /// </summary>
        public virtual Product Product { get; set; }


        [JsonIgnore]
        public virtual Order Order { get; set; }

        public DetailOrder()
        {
            DateCreation = DateTime.Now;
        }
    }
}
