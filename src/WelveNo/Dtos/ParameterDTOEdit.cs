/*
 * Input for editing a parameter, with the same fields and rules as the create shape.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class ParameterDTOEdit
    {
        [Required]
        public string name { get; set; }

        public decimal Price { get; set; }





    }
}
