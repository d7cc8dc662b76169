/*
 * Repository for PaymentMethod entities; it only passes the InventoryContext to GenericRepository
 * and adds no members.
 */
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class PaymentMethodRepository : GenericRepository<PaymentMethod>, IPaymentMethodRepository
    {
        public PaymentMethodRepository(InventoryContext inventoryContext) : base(inventoryContext)
        {
        }
    }
}
