/*
 * Input for editing a product: the create shape's fields plus a statu flag, which, like
 * is_inventory, binds false when omitted. name, salePrice and FK_CategoryId are required; the
 * nullable prices and stockMin stay null when absent.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class ProductDTOEdit
    {


        [Required]
        public string name { get; set; }
        [Required]
        public decimal salePrice { get; set; }

        public string barcode { get; set; }

        public decimal? purchasePrice { get; set; }
        public string Observaciones { get; set; }
        public string imagen { get; set; }
        public int?  stockMin { get; set; }

        [Required]
        public Guid FK_CategoryId { get; set; }
        public bool statu { get; set; }

        public bool is_inventory { get; set; }
        public decimal? GananciaFija { get; set; }

    }
}
