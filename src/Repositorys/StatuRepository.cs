/*
 * Exposes Statu data only through inherited GenericRepository<Statu> operations, adding no members
 * of its own.
 */
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class StatuRepository: GenericRepository<Statu>, IStatuRepository
    {
        public StatuRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {}
    }
}
