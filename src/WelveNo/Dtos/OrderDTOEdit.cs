/*
 * Input for editing an order. numberOrder, total, FK_StatesId and FK_SucursalId are required, and
 * total is supplied by the caller rather than computed here. Type and the link Guids are nullable,
 * so null means no value; UserName, placa and observation are optional.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class OrderDTOEdit
    {
        [Required]
        public int numberOrder { get; set; }
        public int? Type { get; set; }
        [Required]
        public decimal total { get; set; }
        public Guid? FK_CubiculoId { get; set; }
        public Guid? FK_WashManId { get; set; }
        public Guid? FK_barber { get; set; }
        [Required]
        public Guid FK_StatesId { get; set; }
        [Required]
        public Guid FK_SucursalId { get; set; }
        public Guid? FK_PaymentMethodId { get; set; }
        public Guid? FK_ClientId { get; set; }
        public string UserName { get; set; }
        public string placa { get; set; }
        public string observation { get; set; }
    }
}
