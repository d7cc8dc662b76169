/*
 * Gives States rows the generic repository's operations and adds nothing.
 */
using WelveNo.model;

namespace WelveNo.Repositorys
{
    public class StatesRepository : GenericRepository<States>, Interfaces.IStatesRepository
    {
        public StatesRepository(InventoryContext inventoryContext) : base(inventoryContext) { }
    }
}
