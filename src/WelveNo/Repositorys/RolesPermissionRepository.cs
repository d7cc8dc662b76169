/*
 * Gives RolesPermissions rows the generic repository's operations over InventoryContext and adds
 * no members of its own.
 */
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class RolesPermissionRepository : GenericRepository<RolesPermissions>, IRolesPermissionRepository
    {
        public RolesPermissionRepository(InventoryContext inventoryContext): base(inventoryContext)
        {

        }
    }
}
