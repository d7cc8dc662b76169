using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface ICubiculoRepository : IGenericRepository<Cubiculo>
    {
        void SetId(Guid id);
        new IEnumerable<CubiculoDTOView> GetAll();
    }
}
