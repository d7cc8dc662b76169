using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IDepartureDetailRepository : IGenericRepository<DeparturesDetails>
    {
    }
}
