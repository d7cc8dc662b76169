/*
 * Product repository whose GetAll hides the generic one to return ProductDTOView. It adds
 * inventory views, either all of them or one found by barcode within a branch, category listings,
 * and an update that takes the id apart from the edit DTO.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IProductRepository : IGenericRepository<Product>
    {
        void SetId(Guid id);
        new IEnumerable<ProductDTOView> GetAll();
        IEnumerable<ProductDTOViewInventory> GetAllInventory();
        ProductDTOViewInventory GetAllInventory(string barcode, Guid idSucursal);
        IEnumerable<CategoryProductDTOView> GetAllCategoryProducto();
        IEnumerable<CategoryProductDTOView> GetAllCategory(Guid id);
        IEnumerable<CategoryProductDTOView> GetAllCategoryBarber();
        Task Update(Guid id, ProductDTOEdit productDTOEdit);
    }
}
