/*
 * Guid-keyed repository contract: async add, delete, lookup and an update that returns the entity,
 * plus a synchronous GetAll.
 */
namespace WelveNo.Repositorys.Interfaces
{
    public interface IGenericRepository<TEntity> where TEntity : class
    {
        Task Add(TEntity entity);
        Task Delete(Guid Id);
        IEnumerable<TEntity> GetAll();
        Task<TEntity> GetById(Guid Id);
        Task<TEntity> Update(TEntity entity);
    }
}
