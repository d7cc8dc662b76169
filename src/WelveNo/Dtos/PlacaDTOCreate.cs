/*
 * Holds only a placa string; Required rejects null, empty or whitespace values.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class PlacaDTOCreate
    {


        [Required]
        public string placa { get; set; }




    }
}
