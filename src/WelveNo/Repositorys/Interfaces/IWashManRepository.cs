/*
 * WashMan repository whose GetAll and GetById hide the generic ones to return WashManDTOView, plus
 * SetId.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IWashManRepository : IGenericRepository<WashMan>
    {
        void SetId(Guid id);
        new IEnumerable<WashManDTOView> GetAll();
        new Task<WashManDTOView> GetById(Guid id);
    }
}
