/*
 * Stores and reads departures, projecting reads to DeparturesDTOView. Add works inside one
 * database transaction. It gives the new departure the next serial number for its sucursal, prices
 * each detail from its product, deducts stock, sums the total and saves everything in one
 * SaveChangesAsync. setUser supplies the UserName written by Add, so it must be called first.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;

using Microsoft.EntityFrameworkCore;

using WelveNo.Dtos.Departures;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;


namespace WelveNo.Repositorys
{
    public class DepartureRepository : GenericRepository<Departures>, IDepartureRepository
    {
        private readonly InventoryContext _context;

        public readonly IMapper _mapper;
        /// <summary>
        /// Holds the value set by setUser; until then it is null, and Add copies whatever it holds
        /// into UserName.
        /// </summary>
        private string user;
        public DepartureRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public IEnumerable<DeparturesDTOView> GetAll()
        {
            return _context.Departures
                .ProjectTo<DeparturesDTOView>(_mapper.ConfigurationProvider)
                .OrderBy(x=>x.SerialNumber)
                .ToList();
        }
        public async Task<DeparturesDTOView> GetById(Guid Id)
        {
            var entity = await _context.Departures
                 .ProjectTo<DeparturesDTOView>(_mapper.ConfigurationProvider)
                 .Where(x => x.Id == Id)
                 .FirstOrDefaultAsync();

            return entity;
        }
        public async Task<int> Add(Departures entity)
        {
            using var transaction = _context.Database.BeginTransaction();
            try
            {
                // Finds the highest serial number in the same FK_SucursalId; with none the new one
                // is 1, and a highest of 7 gives 8.
                var info = await _context.Departures
                    .Where(x => x.FK_SucursalId == entity.FK_SucursalId)
                    .OrderByDescending(x => x.SerialNumber)
                    .FirstOrDefaultAsync();
                

                // A new entity is built rather than saving the passed one, so only these copied
                // fields and the totals computed below come from the caller.
                var adjustment = new Departures
                {
                    Id = Guid.NewGuid(),
                    Observation = entity.Observation,
                    FK_SucursalId = entity.FK_SucursalId,
                    SerialNumber = info != null ? info.SerialNumber + 1 : 1,
                    UserName = user,
                    FK_StatesId = entity.FK_StatesId


                };


                _context.Departures.Add(adjustment);
                foreach (var detail in entity.DeparturesDetails)
                {
                    var product = await _context.Products
                        .FirstOrDefaultAsync(p => p.id == detail.FK_ProductId);

                    if (product == null)
                    {
                        throw new Exception("Producto no existe");
                    }
                    // A throw anywhere in this loop skips SaveChangesAsync and reaches the catch,
                    // which rolls the transaction back.
                    if (detail.amount <= 0)
                    {
                        throw new Exception("La cantidad debe ser mayor que cero");
                    }
                    // Only products flagged is_inventory have their amount reduced by the detail
                    // amount.
                    if (product.is_inventory)
                    {
                        product.amount = product.amount - detail.amount;
                        _context.Products.Update(product);

                    }

                    detail.FK_DepartureId = adjustment.Id;
                    detail.nameProduct = product.name;
                    detail.Price = product.salePrice;
                    // The price comes from the product's salePrice, not from the caller: a
                    // salePrice of 5 and an amount of 3 give a Total of 15, which is added to the
                    // departure's Total.
                    detail.Total = detail.Price * detail.amount;
                    adjustment.Total += detail.Total;
                    _context.DeparturesDetails.Add(detail);
                }


                await _context.SaveChangesAsync();

                transaction.Commit();

                return adjustment.SerialNumber;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw ex;
            }

        }
        public  void setUser(string user)
        {
            this.user = user;
        }

    }
}
