/*
 * Registers AutoMapper conversions between the entity classes and their create, edit and view
 * DTOs. Most pairs are declared with ReverseMap, so the same profile turns incoming DTOs into
 * entities and entities into outgoing DTOs. Pairs without custom members rely on AutoMapper's name
 * matching alone. View maps flatten related navigation objects (branch, category, state, client,
 * user) into plain name fields, so those fields are filled only when the navigation property is
 * loaded on the source entity.
 */
using AutoMapper;
using WelveNo.Dtos;
using WelveNo.Dtos.Rol;
using System.Linq;

namespace WelveNo.model
{
    /// <summary>
    /// AutoMapper profile whose constructor declares every map; the rules take effect when the
    /// profile is added to an AutoMapper configuration.
    /// </summary>
    public class MapperConfig : Profile
    {
        public MapperConfig()
        {
            CreateMap<Categorys, CategoryDTO>().ReverseMap();
            // The branch name comes from the category's Sucursal navigation, so a category read
            // without its Sucursal yields no NameSucursal.
            CreateMap<Categorys, CategoryDTOView>()
                .ForMember(dest => dest.NameSucursal,
                    opt => opt.MapFrom(src => src.Sucursal.name))
                .ReverseMap();

            // Only products whose statu is true are copied, e.g. a category with three products,
            // one of them with statu false, yields a view listing two products.
            CreateMap<Categorys, CategoryProductDTOView>()
                .ForMember(dest => dest.Products,
                    opt => opt.MapFrom(src => src.Products.Where(x => x.statu == true)))
                .ReverseMap();

            CreateMap<Product, ProductDTOCreate>().ReverseMap();
            CreateMap<Product, ProductDTOEdit>().ReverseMap();
            // No ReverseMap here, so this profile gives no path from ProductDTOView back to
            // Product. Both the branch name and FK_SucursalId are read through the product's
            // Category, so the Category must be loaded, and its Sucursal too, for the branch name.
            CreateMap<Product, ProductDTOView>()
                .ForMember(dest => dest.NameCategory,
                    opt => opt.MapFrom(src => src.Category.name))
                                              .ForMember(dest => dest.TypeCategory,
                    opt => opt.MapFrom(src => src.Category.type))
                .ForMember(dest => dest.NameSucursal,
                    opt => opt.MapFrom(src => src.Category.Sucursal.name))
                .ForMember(dest => dest.FK_SucursalId,
                    opt => opt.MapFrom(src => src.Category.FK_SucursalId));
            // A one-way inventory view that carries category and branch names but not the category
            // type or the branch id.
            CreateMap<Product, ProductDTOViewInventory>()
                .ForMember(dest => dest.NameCategory,
                    opt => opt.MapFrom(src => src.Category.name))
                .ForMember(dest => dest.NameSucursal,
                    opt => opt.MapFrom(src => src.Category.Sucursal.name));

            CreateMap<WashMan, WashManDTOCreate>().ReverseMap();
            CreateMap<WashMan, WashManDTOEdit>().ReverseMap();
            // NameSucural is the DTO's member name as written; the rule has to target it exactly
            // for the branch name to be filled.
            CreateMap<WashMan, WashManDTOView>()
                .ForMember(dest => dest.NameSucural,
                    opt => opt.MapFrom(src => src.Sucursal.name))
                .ReverseMap();

            CreateMap<Barber, BarberDTOCreate>().ReverseMap();
            CreateMap<Barber, BarberDTOEdit>().ReverseMap();
            CreateMap<Barber, BarberDTOView>()
                .ForMember(dest => dest.NameSucural,
                    opt => opt.MapFrom(src => src.Sucursal.name))
                .ReverseMap();


            // The role name is read from the Roles navigation, which must be loaded for nameRol to
            // be set.
            CreateMap<User, UserDTOView>()
                .ForMember(dest => dest.nameRol,
                opt => opt.MapFrom(src => src.Roles.name))
                .ReverseMap();
            // Login, create and edit DTOs use name matching only, so a DTO member copies only when
            // its name matches an entity member.
            CreateMap<User, UserLoginDTO>().ReverseMap();
            CreateMap<User, UserDTOCreate>().ReverseMap();
            CreateMap<User, UserDTOEditView>().ReverseMap();

            CreateMap<Placa, PlacaDTOCreate>().ReverseMap();
            CreateMap<Placa, PlacaDTOView>().ReverseMap();
            CreateMap<Placa, PlacaDTOEdit>().ReverseMap();


            CreateMap<PaymentMethod, PaymentMethodDTOCreate>().ReverseMap();
            CreateMap<PaymentMethod, PaymentMethodDTOView>().ReverseMap();
            CreateMap<PaymentMethod, PaymentMethodDTOEdit>().ReverseMap();


            CreateMap<DetailOrder, DetailOrderDTOCreate>().ReverseMap();
            // Reaches two levels down, from Product to Category, for the category type, and one
            // level down for the product image.
            CreateMap<DetailOrder, DetailOrderDTOView>()
                .ForMember(dest => dest.TypeCategory,
                    opt => opt.MapFrom(src => src.Product.Category.type))
                .ForMember(dest => dest.imagenProduct,
                    opt => opt.MapFrom(src => src.Product.imagen))
                .ReverseMap();

            CreateMap<Order, OrderDTOCreate>().ReverseMap();
            CreateMap<Order, OrderDTOEdit>().ReverseMap();
            // A one-way view that flattens seven navigations into names. DetailOrders are
            // converted with the DetailOrder map above, so each line carries its category type and
            // product image. FKPaymentMethodId is mapped explicitly because its name differs from
            // FK_PaymentMethodId by the underscore. nameClient joins name and lastName with one
            // space, e.g. name "A" and lastName "B" give "A B".
            CreateMap<Order, OrderDTOView>()
                .ForMember(dest => dest.nameStatu,
                    opt => opt.MapFrom(src => src.States.name))
                .ForMember(dest => dest.namePaymentMethod,
                    opt => opt.MapFrom(src => src.PaymentMethod.name))
                .ForMember(dest => dest.FKPaymentMethodId,
                    opt => opt.MapFrom(src => src.FK_PaymentMethodId))
                .ForMember(dest => dest.DetailOrders,
                    opt => opt.MapFrom(src => src.DetailOrders))
                .ForMember(dest => dest.nameCubiculo,
                    opt => opt.MapFrom(src => src.Cubiculo.name))
                .ForMember(dest => dest.nameWasman,
                    opt => opt.MapFrom(src => src.WashMan.name))
                .ForMember(dest => dest.nameBarber,
                    opt => opt.MapFrom(src => src.Barber.name))
                .ForMember(dest => dest.color,
                    opt => opt.MapFrom(src => src.States.color))
                .ForMember(dest => dest.NombreUsuario,
                    opt => opt.MapFrom(src => src.User.Name))
                .ForMember(dest => dest.identificationClient,
                    opt => opt.MapFrom(src => src.Client.identification))
                .ForMember(dest => dest.nameClient,
                    opt => opt.MapFrom(src => src.Client.name + " " + src.Client.lastName));


            // Plain two-way pairs with no custom members; every property is copied by matching
            // name in both directions.
            CreateMap<States, StateDTOCreate>().ReverseMap();
            CreateMap<States, StateDTOEdit>().ReverseMap();
            CreateMap<States, StateDTOView>().ReverseMap();

            CreateMap<Cubiculo, CubiculoDTOCreate>().ReverseMap();
            CreateMap<Cubiculo, CubiculoDTOEdit>().ReverseMap();
            CreateMap<Cubiculo, CubiculoDTOView>()
                .ForMember(dest => dest.NameSucursal,
                    opt => opt.MapFrom(src => src.Sucursal.name))
                .ReverseMap();


            // Branch DTOs are mapped by name only; no related data is flattened into them.
            CreateMap<Sucursal, SucursalDTOCreate>().ReverseMap();
            CreateMap<Sucursal, SucursalDTOEdit>().ReverseMap();
            CreateMap<Sucursal, SucursalDTOView>().ReverseMap();

            CreateMap<Parameter, ParameterDTOCreate>().ReverseMap();
            CreateMap<Parameter, ParameterDTOEdit>().ReverseMap();
            CreateMap<Parameter, ParameterDTOView>().ReverseMap();

            CreateMap<Client, ClientDTOCreate>().ReverseMap();
            CreateMap<Client, ClientDTOEdit>().ReverseMap();
            CreateMap<Client, ClientDTOView>().ReverseMap();

            CreateMap<DocumentType, DocumentTypeDTOCreate>().ReverseMap();
            CreateMap<DocumentType, DocumentTypeDTOEdit>().ReverseMap();
            CreateMap<DocumentType, DocumentTypeDTOView>().ReverseMap();


            CreateMap<Entrances, EntranceDTOCreate>().ReverseMap();
            // EntranceDetails are converted with the EntranceDetails to EntranceDetailDTOView map
            // declared below. Names for the user, state and branch come from their navigations.
            CreateMap<Entrances, EntranceDTOView>()
                .ForMember(dest => dest.nameUser,
                    opt => opt.MapFrom(src => src.User.Name))
                .ForMember(dest => dest.nameStatu,
                    opt => opt.MapFrom(src => src.States.name))
                .ForMember(dest => dest.nameSurcursal,
                    opt => opt.MapFrom(src => src.Sucursal.name))
                .ForMember(dest => dest.EntranceDetails,
                    opt => opt.MapFrom(src => src.EntranceDetails))
                .ReverseMap();
            CreateMap<Entrances, EntranceDTOEdit>().ReverseMap();

            // Detail maps used both for direct calls and by the nested EntranceDetails member of
            // the entrance view.
            CreateMap<EntranceDetails, EntranceDetailDTOCreate>().ReverseMap();
            CreateMap<EntranceDetails, EntranceDetailDTOView>().ReverseMap();


            // Maps for the UserSucursales entity, copied by name in both directions.
            CreateMap<UserSucursales, UserSucursalesDTOCreate>().ReverseMap();
            CreateMap<UserSucursales, UserSucursalesDTOView>().ReverseMap();


            // The departure DTO types are written with the Dtos.Departures prefix, which this file
            // does not import with a using.
            CreateMap<Departures, Dtos.Departures.DeparturesDTOCreate>().ReverseMap();
            // Follows the same layout as the entrance view. DeparturesDetails reuse the
            // DeparturesDetails to DeparturesDetailDTOView map declared right after.
            CreateMap<Departures, Dtos.Departures.DeparturesDTOView>()
                .ForMember(dest => dest.nameUser,
                    opt => opt.MapFrom(src => src.User.Name))
                .ForMember(dest => dest.nameSurcursal,
                    opt => opt.MapFrom(src => src.Sucursal.name))
                .ForMember(dest => dest.nameStatu,
                    opt => opt.MapFrom(src => src.States.name))
                .ForMember(dest => dest.DeparturesDetails,
                    opt => opt.MapFrom(src => src.DeparturesDetails))
                .ReverseMap();
            CreateMap<DeparturesDetails, Dtos.Departures.DeparturesDetailDTOCreate>().ReverseMap();
            CreateMap<DeparturesDetails, Dtos.Departures.DeparturesDetailDTOView>().ReverseMap();

            CreateMap<Rol, RolDTOCreate>().ReverseMap();
            // The RolesPermissions collection is converted element by element with the
            // RolesPermissions to RolPermissionDTOView map declared below.
            CreateMap<Rol, RolDTOView>()
                .ForMember(dest => dest.RolesPermissions,
                    opt => opt.MapFrom(src => src.RolesPermissions))
                .ReverseMap();
            CreateMap<Rol, RolDTOEdit>().ReverseMap();

            // Permission DTOs are copied by name in both directions.
            CreateMap<Permissions, PermissionDTOCreate>().ReverseMap();
            CreateMap<Permissions, PermissionDTOEdit>().ReverseMap();
            CreateMap<Permissions, PermissionDTOView>().ReverseMap();

            // active is set to true for every entry, whatever the source holds. FK_PermissionId is
            // read from the loaded Permissions object's id rather than from a foreign key field,
            // so Permissions must be loaded for it and for namePermission.
            CreateMap<RolesPermissions, RolPermissionDTOView>()
                .ForMember(dest => dest.namePermission,
                    opt => opt.MapFrom(src => src.Permissions.name))
                .ForMember(dest => dest.FK_RoleId,
                    opt => opt.MapFrom(src => src.FK_RoleId))
                .ForMember(dest => dest.FK_PermissionId,
                    opt => opt.MapFrom(src => src.Permissions.id))
                .ForMember(dest => dest.active,
                    opt => opt.MapFrom(src => true))
                .ReverseMap();
            // The create DTO maps by name only, without the constant active value or the
            // permission name.
            CreateMap<RolesPermissions, RolPermissionDTOCreate>().ReverseMap();

            CreateMap<Placa, PlacaDTOView>().ReverseMap();
        }
    }
}
