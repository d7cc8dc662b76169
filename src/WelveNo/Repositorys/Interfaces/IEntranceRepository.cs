/*
 * Entrances repository whose reads return EntranceDTOView instead of the entity, whose Add yields
 * an int, and which takes a user through its own call.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IEntranceRepository : IGenericRepository<Entrances>
    {
        new IEnumerable<EntranceDTOView> GetAll();
        new Task<EntranceDTOView> GetById(Guid Id);
        new Task<int> Add(Entrances entity);
        void setUser(string user);
    }
}
