/*
 * Read shape for an entrance: its id, SerialNumber, Observation, Total and DateCreation, display
 * names for its sucursal, user and state, and its EntranceDetails lines. The list is virtual, so a
 * subclass may override it.
 */
using System;
using System.Collections.Generic;

namespace WelveNo.Dtos
{
    public class EntranceDTOView
    {
        public Guid Id { get; set; }
        public int SerialNumber { get; set; }
        public string Observation { get; set; }
        public string nameSurcursal { get; set; }
        public string nameUser { get; set; }
        public string nameStatu { get; set; }
        public decimal Total { get; set; }
        public DateTime DateCreation { get; set; }
        public Guid FK_SucursalId { get; set; }



        public virtual List<EntranceDetailDTOView> EntranceDetails { get; set; }

    }
}
