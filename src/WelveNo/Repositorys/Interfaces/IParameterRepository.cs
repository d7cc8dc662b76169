/*
 * Parameter repository that adds nothing to the generic members.
 */
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IParameterRepository : IGenericRepository<Parameter>
    {
    }
}
