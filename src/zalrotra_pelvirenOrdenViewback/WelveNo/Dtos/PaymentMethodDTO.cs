/*
 * Pairs an order Guid with a second Guid, IdPaymentMethodOrder; both are marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class PaymentMethodOrderDTO
    {

        [Required]
        public Guid IdOrder { get; set; }

        [Required]

        public Guid IdPaymentMethodOrder { get; set; }
    }
}
