/*
 * Read shape for a parameter: its Guid id, name and decimal Price.
 */
using System;
using WelveNo.model;

namespace WelveNo.Dtos
{
    public class ParameterDTOView
    {
        public Guid id { get; set; }

        public string name { get; set; }

        public decimal Price { get; set; }

       



    }

}
