/*
 * Describes a product category within one Sucursal, with an active flag and a CategoryType. Its
 * Products and Sucursal navigations are kept out of JSON, and creation time defaults to
 * construction time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Categorys
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public bool statu { get; set; }
        public Guid FK_SucursalId { get; set; }
        public CategoryType type { get; set; }
        public DateTime DateCreation { get; set; }

        [JsonIgnore]
        public virtual ICollection<Product> Products { get; set; }

        [JsonIgnore]
        public virtual Sucursal Sucursal { get; set; }
        
        public Categorys()
        {
            DateCreation = DateTime.Now;
        }
    }
}
