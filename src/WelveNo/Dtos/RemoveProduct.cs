/*
 * Same shape as AddProduct: an order Guid and a product Guid, both required, an amount from 1 to
 * int.MaxValue, and an optional observation. Zero or negative amounts fail validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class RemoveProduct
    {

        [Required]
        public Guid IdOrder { get; set; }
        [Required]
        public Guid FK_ProductlId { get; set; }
        [Required]
        [Range(1, int.MaxValue, ErrorMessage = "El campo amount debe ser mayor que cero")]
        public int amount { get; set; }
        public string observation { get; set; }


    }
}
