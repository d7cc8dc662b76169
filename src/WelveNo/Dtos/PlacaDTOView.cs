/*
 * Read shape for a placa: its Guid id, the placa text and DateCreation.
 */
using System;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class PlacaDTOView
    {

        public Guid id { get; set; }
        public string placa { get; set; }
        public DateTime DateCreation { get; set; }



    }
}
