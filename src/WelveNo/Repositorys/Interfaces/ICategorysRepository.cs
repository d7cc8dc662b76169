using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface ICategorysRepository : IGenericRepository<Categorys>
    {
        new IEnumerable<CategoryDTOView> GetAll();
        IEnumerable<CategoryDTOView> GetAll(Guid id);
    }
}
