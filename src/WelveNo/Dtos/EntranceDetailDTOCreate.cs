/*
 * One product line of a new entrance: a required product Guid and an amount from 1 to
 * int.MaxValue.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class EntranceDetailDTOCreate
    {

        [Required]
        public Guid FK_ProductId { get; set; }

        [Required]
        [Range(1, int.MaxValue, ErrorMessage = "El campo amount debe ser mayor que cero")]
        public int amount { get; set; }
    }
}
