/*
 * UserSucursales repository that adds a DTO list of the links for one user name.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IUserSucursalesRepository : IGenericRepository<UserSucursales>
    {
        List<UserSucursalesDTOView> GetAll2(string user);
    }
}
