/*
 * Reads entrances as EntranceDTOView projections and records new entrances with their detail lines
 * inside one database transaction. Add numbers each entrance per FK_SucursalId, prices each detail
 * from its product, raises stock for inventory products and sums the entrance total. The user name
 * stamped on new entrances comes from setUser, so that call must come before Add.
 */
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using AutoMapper;
using AutoMapper.QueryableExtensions;

namespace WelveNo.Repositorys
{
    public class EntranceRepository : GenericRepository<Entrances>, IEntranceRepository
    {
        private readonly InventoryContext _context;
        public  readonly IMapper _mapper;
        /// <summary>
        /// Used only to fill UserName in Add, and stays null until setUser is called.
        /// </summary>
        private string user;

        public EntranceRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _mapper = mapper;
            _context = inventoryContext;
        }
        public IEnumerable<EntranceDTOView> GetAll()
        {
            // AutoMapper runs the projection inside the query, and rows are ordered by
            // SerialNumber alone, so entrances with the same serial under different FK_SucursalId
            // values sit next to each other.
            return _context.Entrances
                .ProjectTo<EntranceDTOView>(_mapper.ConfigurationProvider)
                .OrderBy(x => x.SerialNumber)
                .ToList();
        }

        /// <summary>
        /// Returns null when no entrance has that Id.
        /// </summary>
        public async Task<EntranceDTOView> GetById(Guid Id)
        {
            var entrance =  await _context.Entrances
                .ProjectTo<EntranceDTOView>(_mapper.ConfigurationProvider)
                .FirstOrDefaultAsync(x => x.Id == Id);

            return entrance;
        }

        public async Task<int> Add(Entrances entity)
        {
            // The transaction wraps the serial lookup and the single SaveChangesAsync, and any
            // exception in the loop rolls it back and is rethrown.
            using var transaction = _context.Database.BeginTransaction();

            try
            {
                var lastEntrance = await _context.Entrances
                    .Where(x => x.FK_SucursalId == entity.FK_SucursalId)
                    .OrderByDescending(x => x.SerialNumber)
                    .FirstOrDefaultAsync();

                var entranceEntity = new Entrances
                {
                    Id = Guid.NewGuid(),
                    Observation = entity.Observation,
                    FK_SucursalId = entity.FK_SucursalId,
                    UserName = this.user,
                    FK_StatesId = entity.FK_StatesId,
                    SerialNumber = lastEntrance != null ? lastEntrance.SerialNumber + 1 : 1
                };

                _context.Entrances.Add(entranceEntity);

                foreach (var detail in entity.EntranceDetails)
                {
                    var product = await _context.Products.FirstOrDefaultAsync(p => p.id == detail.FK_ProductId);

                    if (product == null)
                    {
                        throw new Exception($"Producto no existe");
                    }

                    if (detail.amount <= 0)
                    {
                        throw new Exception($"La cantidad debe ser mayor que cero");
                    }

                    // Only products flagged is_inventory gain stock. Other products still produce
                    // a priced detail line.
                    if (product.is_inventory) 
                    {
                        product.amount += detail.amount;
                        _context.Products.Update(product);
                    }
                   

                    detail.FK_EntranceId = entranceEntity.Id;
                    detail.nameProduct = product.name;
                    // The product's salePrice replaces whatever price the caller sent. With
                    // salePrice 5 and amount 3, the detail Total is 15, and that 15 is added to
                    // the entrance Total.
                    detail.Price = product.salePrice;
                    detail.Total = detail.Price * detail.amount;

                    entranceEntity.Total += detail.Total;


                    _context.EntranceDetails.Add(detail);
                }

                await _context.SaveChangesAsync();
                transaction.Commit();

                // Returns the per-FK_SucursalId serial, not the new Guid Id.
                return entranceEntity.SerialNumber;
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
        }

        public void setUser(string user)
        {
            this.user = user;
        }
    }
}
