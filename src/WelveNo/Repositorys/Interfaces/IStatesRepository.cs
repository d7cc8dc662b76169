/*
 * States repository that adds nothing to the generic members.
 */
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IStatesRepository : IGenericRepository<States>
    {
    }
}
