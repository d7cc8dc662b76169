/*
 * Placa repository that adds an untyped listing and an update keyed by the plate string.
 */
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IPlacaRepository : IGenericRepository<Placa>
    {
        IEnumerable<object> GetPlaca();
        Task UpdatePlaca(string placa);
    }
}
