/*
 * Order repository that extends the generic one with several kinds of query. It lists orders split
 * by kind (services, products, barbershop) and by invoiced or open. It offers single-field updates
 * that each take a small request object, adds and removes products on an existing order, answers
 * indicator and report queries, and looks up the last order number for a type.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IOrderRepository : IGenericRepository<Order>
    {
        void SetId(Guid id);
        IEnumerable<OrderDTOView> GetAllServices();
        IEnumerable<OrderDTOView> GetAllFacturadasServices();
        IEnumerable<OrderDTOView> GetAllProductos();
        IEnumerable<OrderDTOView> GetAllFacturadasProductos();
        IEnumerable<OrderDTOView> GetAllBarberiaServices();
        IEnumerable<OrderDTOView> GetAllFacturadasBarberia();
        void setUser(string user);
        /// <summary>
        /// Hides the generic Add so the caller gets the new order's Guid back.
        /// </summary>
        new Task<Guid> Add(Order entity);
        Task<int> GetLastNumberOrder(int type);
        Task UpdateStatu(StateOrder statusOrder);
        Task UpdateBarber(BarberOrder barberOrder);
        Task UpdateClient(ClienteOrder clienteOrder);
        Task UpdateWashman(WashmanOrder washmanOrder);
        Task UpdateCubiculo(CubiculoOrder cubiculoOrder);
        Task<OrderPlacaResp> VerifyOrderPlaca(OrderPlacaEdit req);
        Task UpdatePaymentMethodOrder(PaymentMethodOrderDTO data);
        Task DeleteProductDetail(Guid id);
        Task DeleteProductOrder(RemoveProduct removeProduct);
        Task<string> AddProductOrder(AddProduct addProduct);
        DTOIndicadoresView getIndicators();
        List<Order> ReportCafeteria(ReportDateDTO r);
        List<Order> ReportServicios(ReportDateDTO r);
        List<ReportWashman> ReportLavadores(ReportDateDTO r);
    }
}
