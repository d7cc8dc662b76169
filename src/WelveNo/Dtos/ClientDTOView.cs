/*
 * Read shape for a client. Its computed identificationName joins the identification and names; for
 * example, 123 with name "A" and lastName "B" gives "123 - A B".
 */
using System;

namespace WelveNo.Dtos
{
    public class ClientDTOView
    {
        public Guid id { get; set; }
        public long identification { get; set; }
        public string name { get; set; }
        public string lastName { get; set; }
        public Guid FK_idtypeIdentification { get; set; }
        public long phone { get; set; }
        public string identificationName { get { return $"{identification} - {name} {lastName}"; } }
    }
}
