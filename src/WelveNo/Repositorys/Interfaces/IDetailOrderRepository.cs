/*
 * Declares the DetailOrder repository with only the generic create, read, update and delete
 * members.
 */
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IDetailOrderRepository : IGenericRepository<DetailOrder>
    {
    }
}
