/*
 * Holds a numeroLavadas count against an NIT and a placa string. It has no navigation properties
 * and no creation date.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Fidelizacion
    {
        public Guid id { get; set; }
        public string NIT { get; set; }
        public string placa { get; set; }
        public int numeroLavadas { get; set; }

        public Fidelizacion()
        {
            
        }
    }
}
