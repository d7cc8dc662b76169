/*
 * Read shape for a product. Unlike the input shapes, purchasePrice, stockMin and GananciaFija are
 * non-nullable here, so they read 0 unless set. amount is a stored quantity kept apart from
 * stockMin. Next to the two foreign-key Guids it carries the sucursal and category names, the
 * CategoryType, and the Statu and is_inventory flags.
 */
using System;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class ProductDTOView
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string barcode { get; set; }
        public decimal purchasePrice { get; set; }
        public decimal SalePrice { get; set; }
        public string Imagen { get; set; }
        public int stockMin { get; set; }
        public int amount { get; set; }
        public decimal GananciaFija { get; set; }
        public string Observaciones { get; set; }
        public string NameSucursal { get; set; }
        public string NameCategory { get; set; }
        public Guid FK_CategoryId { get; set; }
        public Guid FK_SucursalId { get; set; }
        public CategoryType TypeCategory { get; set; }
        public bool Statu { get; set; }
        public bool is_inventory {get; set;}
    }
}
