/*
 * Read shape for a cubiculo, with separate status and busy flags, its DateCreation, and
 * NameSucursal shown next to FK_SucursalId.
 */
using System;
using System.Dynamic;

namespace WelveNo.Dtos
{
    public class CubiculoDTOView
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public bool status { get; set; }
        public bool busy { get; set; }
        public DateTime DateCreation { get; set; }
        public string NameSucursal { get; set; }

        public Guid FK_SucursalId { get; set; }
    }
}
