/*
 * Repository for DeparturesDetails rows that adds nothing to the generic base beyond passing the
 * context along.
 */
using Microsoft.EntityFrameworkCore;

using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class DepartureDetailRepository : GenericRepository<DeparturesDetails>, IDepartureDetailRepository
    {

        public DepartureDetailRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {

        }


    }
}
