/*
 * Input for creating a barber; alias is the only optional field. On the long, decimal and Guid
 * members, Required is met even when a value is omitted, since it then binds as zero or
 * Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class BarberDTOCreate
    {

        [Required]
        public string name { get; set; }
        [Required]
        public decimal porc { get; set; }
        [Required]
        public string lastName { get; set; }
        public string alias { get; set; }
        [Required]
        public long identification { get; set; }
        [Required]
        public long phone { get; set; }
        [Required]
        public Guid FK_SucursalId { get; set; }
    }
}
