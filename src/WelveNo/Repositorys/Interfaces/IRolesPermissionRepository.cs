/*
 * RolesPermissions repository that adds nothing to the generic members.
 */
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IRolesPermissionRepository : IGenericRepository<RolesPermissions>
    {
    }
}
