/*
 * Input for editing a client, with the create shape's fields. Here phone is a non-nullable long,
 * so an omitted phone binds as 0.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class ClientDTOEdit
    {

        [Required]
        public long identification { get; set; }
        [Required]
        public string name { get; set; }
        [Required]
        public string lastName { get; set; }
        [Required]
        public Guid FK_idtypeIdentification { get; set; }
        public long phone { get; set; }
        

    }
}
