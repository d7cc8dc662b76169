/*
 * Lists WashMan rows as view DTOs, optionally restricted to one Sucursal. The Sucursal id is
 * stored state set by SetId and read by GetAll; it stays Guid.Empty until set, which means no
 * restriction. GetById ignores that state and projects a single row.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelveNo.Repositorys
{
   public class WashManRepository : GenericRepository<WashMan>, IWashManRepository
    {
        private readonly InventoryContext _context;
        /// <summary>
        /// Guid.Empty by default; any other value makes GetAll keep only active rows whose
        /// FK_SucursalId equals it.
        /// </summary>
        private Guid id;
        public readonly IMapper _mapper;

        public WashManRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public void SetId(Guid id)
        {
            this.id = id;
        }

        public IEnumerable<WashManDTOView> GetAll()
        {
            var all = _context.WashMans.ProjectTo<WashManDTOView>(_mapper.ConfigurationProvider).OrderBy(a => a.name);
            // For example, after SetId(x) only rows with FK_SucursalId == x and statu true are
            // returned, sorted by name; without SetId, every row is returned, inactive ones
            // included.
            if(id != Guid.Empty)
            {
                var allId = all.Where(x => x.FK_SucursalId == id && x.statu == true).OrderBy(x => x.name).ToList();
                return allId;
            }
            return all.ToList();
        }
        public async Task<WashManDTOView> GetById(Guid id)
        {
            // The parameter hides the field, so the stored Sucursal filter plays no part here;
            // returns null when nothing matches.
            var washman = await _context.WashMans.ProjectTo<WashManDTOView>(_mapper.ConfigurationProvider).Where(x => x.id == id).FirstOrDefaultAsync();

            return washman;
        }
    }
}
