using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IBarberRepository : IGenericRepository<Barber>
    {
        void SetId(Guid id);
        new IEnumerable<BarberDTOView> GetAll();
        new Task<BarberDTOView> GetById(Guid id);
    }
}
