/*
 * Sucursal repository that adds a DTO listing, GetAll2, and a user set through its own call.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface ISucursalRepository : IGenericRepository<Sucursal>
    {
        IEnumerable<SucursalDTOView> GetAll2();
        void setUser(string user);
    }
}
