/*
 * Describes a sellable item in one category, with purchase and sale prices, stock figures, an
 * image string, and flags for statu and for whether it is tracked in inventory. Only name,
 * salePrice, FK_CategoryId and the two flags are required, and the rest are nullable. Its category
 * and the detail collections from orders, entrances and departures are left out of JSON. The
 * constructor stamps DateCreation with local time.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Product
    {
  
        public Guid id { get; set; }
        
        public string name { get; set; }

        public string? barcode { get; set; }

        public decimal? purchasePrice { get; set; }

        public decimal salePrice { get; set; }

        public int? amount { get; set; }

        public int? stockMin { get; set; }

        public string? imagen { get; set; }

        public decimal? GananciaFija { get; set; }

        public string? Observaciones { get; set; }

        public Guid FK_CategoryId { get; set; }

        [JsonIgnore]
        public virtual Categorys Category { get; set; }

        [JsonIgnore]
        public virtual ICollection<DetailOrder> DetailOrders { get; set; }

        [JsonIgnore]
        public virtual ICollection<EntranceDetails> EntranceDetails { get; set; }

        [JsonIgnore]
        public virtual ICollection<DeparturesDetails> DeparturesDetails { get; set; }

        public bool statu { get; set ; }

        public bool is_inventory { get; set ; }

        public DateTime DateCreation { get; set; }

        public Product()
        {
            DateCreation = DateTime.Now;
        }
    }
}
