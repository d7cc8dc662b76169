/*
 * Input for creating a document type, holding only a required name.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class DocumentTypeDTOCreate
    {
        [Required]
        public string name { get; set; }
    }
}
