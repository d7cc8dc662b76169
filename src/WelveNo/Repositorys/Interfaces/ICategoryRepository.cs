using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface ICategoryRepository : IGenericRepository<Category>
    {
    }
}
