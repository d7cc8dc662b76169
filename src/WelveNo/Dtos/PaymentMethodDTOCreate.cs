/*
 * Input for creating a payment method, holding only its required name.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class PaymentMethodDTOCreate
    {

        [Required]
        public string name { get; set; }

    }
}
