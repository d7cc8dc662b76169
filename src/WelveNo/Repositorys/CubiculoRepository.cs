/*
 * Lists cubiculos as CubiculoDTOView projections. When SetId has stored a non-empty id, GetAll
 * keeps only rows with that FK_SucursalId and status true, ordered by busy. Otherwise it returns
 * all rows ordered by name.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;

using Microsoft.EntityFrameworkCore;

using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class CubiculoRepository : GenericRepository<Cubiculo>, ICubiculoRepository
    {
        private readonly InventoryContext _context;

        public readonly IMapper _mapper;
        /// <summary>
        /// Empty means unfiltered; the value persists across GetAll calls until SetId changes it.
        /// </summary>
        private Guid id = Guid.Empty;

        public CubiculoRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public void SetId(Guid id)
        {
            this.id = id;
        }

        public IEnumerable<CubiculoDTOView> GetAll()
        {

            var cubiculos = _context.Cubiculos
                .ProjectTo<CubiculoDTOView>(_mapper.ConfigurationProvider)
                .OrderBy(a=>a.name);
            if(id != Guid.Empty)
            {
                // This OrderBy starts a new ordering on busy, so busy rather than name becomes the
                // sort key for the filtered list.
                return cubiculos.Where(x => x.FK_SucursalId == id && x.status == true).OrderBy(x=>x.busy).ToList();
            }
            return cubiculos
                .ToList();
        }



    }
}
