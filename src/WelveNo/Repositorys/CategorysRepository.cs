/*
 * Lists categories as CategoryDTOView rows sorted by name, either all of them or, through the Guid
 * overload, only those whose FK_SucursalId equals the given id.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;

using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class CategorysRepository : GenericRepository<Categorys>, ICategorysRepository
    {
        private readonly InventoryContext _context;

        public readonly IMapper _mapper;

        public CategorysRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public IEnumerable<CategoryDTOView> GetAll()
        {
            // ProjectTo builds the projection from the AutoMapper configuration on the query
            // itself, so the sort on the DTO's name is composed into the query before ToList runs
            // it.
            return _context.Categorys
                .ProjectTo<CategoryDTOView>(_mapper.ConfigurationProvider)
                .OrderBy(a=>a.name)
                .ToList();
        }
        public IEnumerable<CategoryDTOView> GetAll(Guid id)
        {
            return _context.Categorys
                .ProjectTo<CategoryDTOView>(_mapper.ConfigurationProvider)
                .Where(x=>x.FK_SucursalId == id)
                .OrderBy(a=>a.name).ToList();
        }
    }
}
