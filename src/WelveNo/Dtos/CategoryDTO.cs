/*
 * Input for a category. name and FK_SucursalId are required; statu binds false and type binds the
 * CategoryType default when omitted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class CategoryDTO
    {

        [Required]
        public string name { get; set; }
        public bool statu { get; set; }

        public CategoryType type { get; set; }
        [Required]
        public Guid FK_SucursalId { get; set; }
    }
}
