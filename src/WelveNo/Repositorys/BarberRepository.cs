/*
 * Reads barbers as BarberDTOView rows through AutoMapper's ProjectTo. After SetId stores a
 * non-empty sucursal id, GetAll returns only that FK_SucursalId's barbers whose statu is true;
 * otherwise it returns all of them. Both lists are sorted by name. GetById returns the matching
 * projection, or null when none matches.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;

using Microsoft.EntityFrameworkCore;

using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class BarberRepository : GenericRepository<Barber>, IBarberRepository
    {
        private readonly InventoryContext _context;

        public readonly IMapper _mapper;
        /// <summary>
        /// The filter stays on the instance, so it applies to every later GetAll call until SetId
        /// changes it; Guid.Empty means no filter.
        /// </summary>
        private Guid id = Guid.Empty;

        public void SetId(Guid id)
        {
            this.id = id;
        }
        public BarberRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public IEnumerable<BarberDTOView> GetAll()
        {
            var barbers = _context.Barbers
                .ProjectTo<BarberDTOView>(_mapper.ConfigurationProvider)
                .OrderBy(a=>a.name);

            if(id != Guid.Empty)
            {
               return barbers.Where(x => x.FK_SucursalId == id && x.statu==true).OrderBy(x=>x.name).ToList();
          
            }
            return barbers
                .ToList();
        }
        public async Task<BarberDTOView> GetById(Guid id)
        {
            var entity = await _context.Barbers
                .ProjectTo<BarberDTOView>(_mapper.ConfigurationProvider)
                .Where(x => x.id == id)
                .FirstOrDefaultAsync();

            return entity;
        }

    }
}
