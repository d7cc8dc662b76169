/*
 * Repository for EntranceDetails rows; it declares only a constructor that hands the context to
 * the generic base.
 */
using Microsoft.EntityFrameworkCore;

using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class EntranceDetailRepository : GenericRepository<EntranceDetails>, IEntranceDetailRepository
    {

        public EntranceDetailRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {

        }


    }
}
