/*
 * Read shape for a category: it pairs FK_SucursalId with a NameSucursal string and exposes its
 * CategoryType and statu flag.
 */
using System;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class CategoryDTOView
    {
        public Guid id { get; set; }
        public string name { get; set; }

        public CategoryType type { get; set; }
        public bool statu { get; set; }
        public string NameSucursal { get; set; }
        public Guid FK_SucursalId { get; set; }

    }

}
