/*
 * Read shape for one order line: the order and product Guids, the unit priceProduct, amount,
 * total, and the product's name and image.
 */
using System;
using System.Text.Json.Serialization;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class DetailOrderDTOView
    {

        public Guid id { get; set; }
        public Guid fK_OrderId { get; set; }
        public Guid fK_ProductlId { get; set; }
        public decimal priceProduct { get; set; }

        public string observation { get; set; }
        public string nameProduct { get; set; }
        public string imagenProduct { get; set; }
        public int amount { get; set; }
        public decimal total { get; set; }

        /// <summary>
        /// Left out when System.Text.Json serializes this object, so it is available in server code
        /// but absent from that JSON output.
        /// </summary>
        [JsonIgnore]
        public CategoryType TypeCategory { get; set; }
    }
}
