/*
 * Read shape for a barber: the editable fields plus id, statu, DateCreation and NameSucural.
 * NameSucural is a name string carried next to FK_SucursalId, so callers need no second lookup.
 */
using System;

namespace WelveNo.Dtos
{
    public class BarberDTOView
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string lastName { get; set; }
        public string alias { get; set; }
        public  long identification { get; set; }
        public long  phone { get; set; }
        public Guid  FK_SucursalId { get; set; }
        public decimal porc { get; set; }
        public string NameSucural { get; set; }
        public bool statu { get; set; }
        public DateTime DateCreation { get; set; }
    }
}
