/*
 * Input for editing a document type; its only field, name, is required.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class DocumentTypeDTOEdit
    {
        [Required]
        public string name { get; set; }

    }
}
