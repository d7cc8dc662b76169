/*
 * Reads products and categories as AutoMapper-projected DTOs and updates a product from an edit
 * DTO. Several queries filter by a branch id held in instance state, so SetId must be called
 * before GetAllInventory(), GetAllCategoryProducto or GetAllCategoryBarber to scope them.
 * GetAllCategory and the barcode lookup take the branch id as an argument instead.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace WelveNo.Repositorys
{
    public class ProductRepository : GenericRepository<Product>, IProductRepository
    {
        private readonly InventoryContext _context;
        private readonly IMapper _mapper;
        /// <summary>
        /// This is the branch id matched against FK_SucursalId, and it stays Guid.Empty until SetId
        /// is called.
        /// </summary>
        private Guid id;

        public ProductRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;

        }

        public void SetId(Guid id)
        {
            this.id = id;
        }
        public IEnumerable<ProductDTOView> GetAll()
        {
            var products = _context.Products
                .ProjectTo<ProductDTOView>(_mapper.ConfigurationProvider).OrderBy(a => a.Name);
            return products.ToList();
        }

        public IEnumerable<ProductDTOViewInventory> GetAllInventory()
        {
            // Keeps only inventory products that are active (statu true) and whose category
            // belongs to the stored branch.
            var products = _context.Products
                .Where(x => x.is_inventory == true && x.statu == true && x.Category.FK_SucursalId == id)
                .ProjectTo<ProductDTOViewInventory>(_mapper.ConfigurationProvider).OrderBy(a => a.Name);
            return products.ToList();
        }

        public ProductDTOViewInventory GetAllInventory(string barcode, Guid idSucursal)
        {
            var products = _context.Products
                .Where(x => x.is_inventory == true && x.statu == true && x.Category.FK_SucursalId == idSucursal && x.barcode == barcode)
                .ProjectTo<ProductDTOViewInventory>(_mapper.ConfigurationProvider);
            // Returns null when no active inventory product in that branch has the barcode.
            return products.FirstOrDefault();
        }

        public IEnumerable<CategoryProductDTOView> GetAllCategoryProducto()
        {

            // Here the branch and Cafeteria filters apply to the projected DTO fields, after
            // ordering by name.
            var categorys = _context.Categorys
                .ProjectTo<CategoryProductDTOView>(_mapper.ConfigurationProvider).OrderBy(a => a.name).Where(x => x.FK_SucursalId == id && x.type == CategoryType.Cafeteria);
            return categorys.ToList();

        }

        public IEnumerable<CategoryProductDTOView> GetAllCategory(Guid id)
        {


            // The parameter id shadows the stored field, so SetId has no effect here.
            var categorys = _context.Categorys.Where(x => x.FK_SucursalId == id && x.type == CategoryType.Servicio)
                .ProjectTo<CategoryProductDTOView>(_mapper.ConfigurationProvider).OrderBy(a => a.name);
            return categorys.ToList();

        }

        public IEnumerable<CategoryProductDTOView> GetAllCategoryBarber()
        {

            var categorys = _context.Categorys
                .ProjectTo<CategoryProductDTOView>(_mapper.ConfigurationProvider).OrderBy(a => a.name);
            // With no branch set, every category of every type is returned, still ordered by name.
            if (id != Guid.Empty)
            {
                return categorys.Where(x => x.FK_SucursalId == id && x.type == CategoryType.Baraberia).ToList();
            }

            return categorys.ToList();
        }

        public async Task Update(Guid id, ProductDTOEdit productDTOEdit)
        {
            try
            {
                var producto = await _context.Products.FirstOrDefaultAsync(x => x.id == id);
                if (producto == null)
                {
                    throw new Exception("Producto no Existe");
                }
                // Map copies the DTO onto the tracked entity found above, and Update marks it
                // modified before saving.
                var data = _mapper.Map(productDTOEdit, producto);
                _context.Update(data);
                await _context.SaveChangesAsync();
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
