/*
 * Repository for DocumentType with no own members; it only passes the context to
 * GenericRepository<DocumentType>.
 */
using Microsoft.EntityFrameworkCore;

using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class DocumentTypeRepository : GenericRepository<DocumentType>, IDocumentTypeRepository
    {
        public DocumentTypeRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {

        }


    }
}
