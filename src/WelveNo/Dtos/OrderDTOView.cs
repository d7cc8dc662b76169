/*
 * Read shape for an order. It carries its id, numberOrder and total; the state Guid with nameStatu
 * and color; and display strings for the wash man, barber, cubiculo, user and client, so callers
 * need no extra lookups. DetailOrders holds the lines as DetailOrderDTOView. FKPaymentMethodId is
 * nullable, so an order with no payment method can carry null there next to namePaymentMethod.
 */
using System;
using System.Collections.Generic;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class OrderDTOView
    {

        public Guid id { get; set; }
        public int numberOrder { get; set; }
        public decimal total { get; set; }
        public Guid FK_SucursalId { get; set; }
        public string nameWasman { get; set; }
        public string nameBarber { get; set; }
        public string nameCubiculo { get; set; }
        public string NombreUsuario { get; set; }
        public string nameClient { get; set; }
        public string identificationClient { get; set; }
        public Guid FK_StatesId { get; set; }
        public string placa { get; set; }
        public string nameStatu { get; set; }
        public List<DetailOrderDTOView> DetailOrders { get; set; }
        public string color { get; set; }
        public Guid? FKPaymentMethodId { get; set; }
        public string namePaymentMethod { get; set; }
        public string observation{ get; set; }
        public DateTime DateCreation { get; set; }


    }
}
