/*
 * Repository for Parameter entities that hands the InventoryContext to GenericRepository and
 * declares nothing else.
 */
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class ParameterRepository : GenericRepository<Parameter>, IParameterRepository
    {
        public ParameterRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {
        }
    }
}
