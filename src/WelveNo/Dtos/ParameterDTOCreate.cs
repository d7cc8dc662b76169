/*
 * Input for creating a parameter: a required name and a Price that binds 0 when omitted.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class ParameterDTOCreate
    {


        [Required]
        public string name { get; set; }


        public decimal Price { get; set; }

    }
}
