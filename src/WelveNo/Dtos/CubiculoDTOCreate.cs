/*
 * Input for creating a cubiculo: a required name and a required FK_SucursalId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class CubiculoDTOCreate
    {

        [Required]
        public string name { get; set; }

        [Required]
        public Guid FK_SucursalId { get; set; }
    }
}
