/*
 * Read shape for one entrance line: amount, unit Price, Total, the entrance and product Guids, and
 * the product name.
 */
using System;

namespace WelveNo.Dtos
{
    public class EntranceDetailDTOView
    {
        public Guid Id { get; set; }
        public int amount { get; set; }
        public decimal Price { get; set; }
        public Guid FK_EntranceId { get; set; }
        public Guid FK_ProductId { get; set; }
        public string nameProduct { get; set; }
        public decimal Total { get; set; }
    }

}
