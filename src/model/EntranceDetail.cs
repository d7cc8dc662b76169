/*
 * One line of an Entrance, tying a product to its entrance by foreign keys with count, price and
 * total; navigation properties are hidden from JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class EntranceDetail
    {
        public Guid Id { get; set; }
        public int Count { get; set; }
        public Guid FK_ProductId { get; set; }
        public Guid FK_EntranceId { get; set; }
        public decimal Price { get; set; }
        public decimal Total { get; set; }
        [JsonIgnore]
        public virtual Entrance Entrance { get; set; }
        [JsonIgnore]
        public virtual Product Product { get; set; }
        public DateTime DateCreation { get; set; }
        public EntranceDetail()
        {
            // Local creation time set at construction.
            DateCreation = DateTime.Now;
        }
    }
}
