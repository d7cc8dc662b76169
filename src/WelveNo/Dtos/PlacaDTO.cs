/*
 * OrderPlacaEdit pairs a placa with an optional order Guid; OrderPlacaResp reports an order Guid,
 * a servicioAsociado flag and an estado string.
 */
using System;

namespace WelveNo.Dtos
{
    public class OrderPlacaEdit
    {
        public Guid? OrderId { get; set; }
        public string placa { get; set; }
    }

    public class OrderPlacaResp
    {
        public Guid? OrderId { get; set; }
        public bool servicioAsociado { get; set; }
        public string estado { get; set; }
    }
}
