/*
 * Audit repository over the generic base that lists audits newest first by DateCreation. Before
 * adding an audit, it detaches every tracked entry that is not Unchanged.
 */
using AutoMapper;

using Microsoft.EntityFrameworkCore;

using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class AuditRepository : GenericRepository<Audit>, IAuditRepository
    {
        private readonly InventoryContext _context;

        public readonly IMapper _mapper;

        public AuditRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public override IEnumerable<Audit> GetAll()
        {
            return _context.Audits.OrderByDescending(a=>a.DateCreation).ToList();
        }

        public override async Task Add(Audit entity)
        {
            // ToList copies the entries first because changing their state alters the tracker
            // being enumerated; once detached, pending changes on this shared context are no
            // longer saved with the audit or by any later SaveChanges.
            foreach (var entry in _context.ChangeTracker.Entries().Where(e => e.State != EntityState.Unchanged).ToList())
            {
                entry.State = EntityState.Detached;
            }
            await base.Add(entity);
        }
        
        
       

    }
}
