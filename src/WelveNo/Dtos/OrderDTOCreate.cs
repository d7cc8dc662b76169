/*
 * Input for creating an order. FK_SucursalId, FK_StatesId, Type and DetailOrders are required. The
 * cubiculo, wash-man, barber, payment-method and client links are nullable Guids that may stay
 * null. Type must be from 1 to int.MaxValue, so 0 fails validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class OrderDTOCreate
    {
        [Required]
        public Guid FK_SucursalId { get; set; }
        public Guid? FK_CubiculoId { get; set; }
        public Guid? FK_WashManId { get; set; }
        public Guid? FK_barber { get; set; }
        [Required]
        public Guid FK_StatesId { get; set; }
        public Guid? FK_PaymentMethodId { get; set; }
        public Guid? FK_ClientId { get; set; }
        public string placa { get; set; }
        [Required]
        [Range(1, int.MaxValue, ErrorMessage = "El campo type debe ser mayor que cero")]
        public int Type { get; set; }

        [Required]
        public List<DetailOrderDTOCreate> DetailOrders { get; set; }

    }
}
