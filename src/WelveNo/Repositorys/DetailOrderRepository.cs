/*
 * Repository for DetailOrder rows with no members of its own; everything comes from the generic
 * base.
 */
using Microsoft.EntityFrameworkCore;

using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class DetailOrderRepository : GenericRepository<DetailOrder>, IDetailOrderRepository
    {
        public DetailOrderRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {

        }


    }
}
