/*
 * Read shape for a payment method: id, name, statu flag and its DateCreation timestamp.
 */
using System;

namespace WelveNo.Dtos
{

    public class PaymentMethodDTOView
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public bool statu { get; set; }
        public DateTime DateCreation { get; set; }
    }

}
