/*
 * Repository for Permissions entities, built on GenericRepository with the InventoryContext and no
 * added members.
 */
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class PermissionRepository : GenericRepository<Permissions>, IPermissionRepository
    {
        public PermissionRepository(InventoryContext inventoryContext) : base(inventoryContext) { }
    }
}
