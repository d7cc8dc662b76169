/*
 * Input for editing a placa, with the same single required placa string.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class PlacaDTOEdit
    {
        [Required]
        public string placa { get; set; }



    }
}
