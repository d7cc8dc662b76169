using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IAuditRepository : IGenericRepository<Audit>
    {
    }
}
