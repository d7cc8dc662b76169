using WelveNo.Dtos.Departures;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IDepartureRepository : IGenericRepository<Departures>
    {
        new IEnumerable<DeparturesDTOView> GetAll();
        new Task<DeparturesDTOView> GetById(Guid Id);
        new Task<int> Add(Departures entity);
        void setUser(string user);
    }
}
