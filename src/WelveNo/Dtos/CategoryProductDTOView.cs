/*
 * Has the category read fields plus a Products list of ProductDTOView, so one object carries a
 * category together with its products.
 */
using System;
using System.Collections.Generic;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class CategoryProductDTOView
    {
        public Guid id { get; set; }
        public string name { get; set; }

        public CategoryType type { get; set; }
        public bool statu { get; set; }
        public string NameSucursal { get; set; }
        public Guid FK_SucursalId { get; set; }
        public List<ProductDTOView> Products { get; set; }
    }

}
