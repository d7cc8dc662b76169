/*
 * Read shape for a document type: its Guid id and its name.
 */
using System;
namespace WelveNo.Dtos
{
    public class DocumentTypeDTOView
    {

        public Guid id { get; set; }
        public string name { get; set; }


    }
}
