/*
 * Input for editing a payment method: a required name and a statu flag that binds false.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class PaymentMethodDTOEdit
    {
        [Required]
        public string name { get; set; }
        public bool statu { get; set; }

    }
}
