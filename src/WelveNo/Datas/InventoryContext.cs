using Microsoft.EntityFrameworkCore;
using WelveNo.Jwt;
using WelveNo.model;

namespace WelveNo.Datas
{
    public class InventoryContext : DbContext
    {
        public InventoryContext(DbContextOptions<InventoryContext> options) : base(options)
        {
        }

        public DbSet<Audit> Audits { get; set; }
        public DbSet<Barber> Barbers { get; set; }
        public DbSet<Categorys> Categorys { get; set; }
        public DbSet<Cubiculo> Cubiculos { get; set; }
        public DbSet<Departures> Departures { get; set; }
        public DbSet<DeparturesDetails> DeparturesDetails { get; set; }
        public DbSet<DetailOrder> DetailOrders { get; set; }
        public DbSet<EntranceDetails> EntranceDetails { get; set; }
        public DbSet<Entrances> Entrances { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<Parameter> Parameters { get; set; }
        public DbSet<Placa> Placas { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Rol> Roles { get; set; }
        public DbSet<RolesPermissions> RolesPermissions { get; set; }
        public DbSet<States> States { get; set; }
        public DbSet<Sucursal> Sucursales { get; set; }
        public DbSet<UserSucursales> UserSucursales { get; set; }
        public DbSet<User> users { get; set; }
        public DbSet<WashMan> WashMans { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<User>().HasKey(x => x.UserName);
            modelBuilder.Entity<User>().HasOne(x => x.Roles).WithMany(x => x.Users).HasForeignKey(x => x.fk_idrol);
            modelBuilder.Entity<UserSucursales>().HasOne(x => x.User).WithMany(x => x.UserSucursals).HasForeignKey(x => x.FK_Username);
            modelBuilder.Entity<UserSucursales>().HasOne(x => x.Sucursal).WithMany(x => x.UserSucursals).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<RolesPermissions>().HasOne(x => x.Roles).WithMany(x => x.RolesPermissions).HasForeignKey(x => x.FK_RoleId);
            modelBuilder.Entity<RolesPermissions>().HasOne(x => x.Permissions).WithMany(x => x.RolesPermissions).HasForeignKey(x => x.FK_PermissionId);

            modelBuilder.Entity<Barber>().HasOne(x => x.Sucursal).WithMany(x => x.Barbers).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<WashMan>().HasOne(x => x.Sucursal).WithMany(x => x.WashMans).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<Cubiculo>().HasOne(x => x.Sucursal).WithMany(x => x.Cubiculos).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<Categorys>().HasOne(x => x.Sucursal).WithMany(x => x.Categories).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<Product>().HasOne(x => x.Category).WithMany(x => x.Products).HasForeignKey(x => x.FK_CategoryId);
            modelBuilder.Entity<Client>().HasOne(x => x.DocumentType).WithMany(x => x.Clients).HasForeignKey(x => x.FK_idtypeIdentification);
            modelBuilder.Entity<PlacaClient>().HasOne(x => x.Client).WithMany(x => x.PlacaClients).HasForeignKey(x => x.FK_ClientId);

            modelBuilder.Entity<Order>().HasOne(x => x.Sucursal).WithMany(x => x.Orders).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<Order>().HasOne(x => x.Cubiculo).WithMany(x => x.Orders).HasForeignKey(x => x.FK_CubiculoId);
            modelBuilder.Entity<Order>().HasOne(x => x.WashMan).WithMany(x => x.Orders).HasForeignKey(x => x.FK_WashManId);
            modelBuilder.Entity<Order>().HasOne(x => x.Barber).WithMany(x => x.Orders).HasForeignKey(x => x.FK_barber);
            modelBuilder.Entity<Order>().HasOne(x => x.States).WithMany(x => x.Orders).HasForeignKey(x => x.FK_StatesId);
            modelBuilder.Entity<Order>().HasOne(x => x.PaymentMethod).WithMany(x => x.Orders).HasForeignKey(x => x.FK_PaymentMethodId);
            modelBuilder.Entity<Order>().HasOne(x => x.Client).WithMany(x => x.Orders).HasForeignKey(x => x.FK_ClientId);
            modelBuilder.Entity<Order>().HasOne(x => x.User).WithMany(x => x.Orders).HasForeignKey(x => x.UserName);
            modelBuilder.Entity<DetailOrder>().HasOne(x => x.Order).WithMany(x => x.DetailOrders).HasForeignKey(x => x.FK_OrderId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<DetailOrder>().HasOne(x => x.Product).WithMany(x => x.DetailOrders).HasForeignKey(x => x.FK_ProductlId);

            modelBuilder.Entity<Entrances>().HasOne(x => x.Sucursal).WithMany(x => x.Entrances).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<Entrances>().HasOne(x => x.States).WithMany(x => x.Entrances).HasForeignKey(x => x.FK_StatesId);
            modelBuilder.Entity<Entrances>().HasOne(x => x.User).WithMany(x => x.Entrances).HasForeignKey(x => x.UserName);
            modelBuilder.Entity<EntranceDetails>().HasOne(x => x.Entrance).WithMany(x => x.EntranceDetails).HasForeignKey(x => x.FK_EntranceId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<EntranceDetails>().HasOne(x => x.Product).WithMany(x => x.EntranceDetails).HasForeignKey(x => x.FK_ProductId);

            modelBuilder.Entity<Departures>().HasOne(x => x.Sucursal).WithMany(x => x.Departures).HasForeignKey(x => x.FK_SucursalId);
            modelBuilder.Entity<Departures>().HasOne(x => x.States).WithMany(x => x.Departures).HasForeignKey(x => x.FK_StatesId);
            modelBuilder.Entity<Departures>().HasOne(x => x.User).WithMany(x => x.Departures).HasForeignKey(x => x.UserName);
            modelBuilder.Entity<DeparturesDetails>().HasOne(x => x.Departures).WithMany(x => x.DeparturesDetails).HasForeignKey(x => x.FK_DepartureId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<DeparturesDetails>().HasOne(x => x.Product).WithMany(x => x.DeparturesDetails).HasForeignKey(x => x.FK_ProductId);

            foreach (var foreignKey in modelBuilder.Model.GetEntityTypes().SelectMany(x => x.GetForeignKeys()).Where(x => x.PrincipalEntityType.ClrType == typeof(Sucursal)))
            {
                foreignKey.DeleteBehavior = DeleteBehavior.Restrict;
            }

            modelBuilder.Entity<Product>().Property(x => x.amount).HasDefaultValue(0);
            // New records start active: false, the value a create DTO leaves, takes the database default.
            foreach (var activo in new[]
            {
                modelBuilder.Entity<Product>().Property(x => x.statu),
                modelBuilder.Entity<Barber>().Property(x => x.statu),
                modelBuilder.Entity<WashMan>().Property(x => x.statu),
                modelBuilder.Entity<PaymentMethod>().Property(x => x.statu),
                modelBuilder.Entity<Sucursal>().Property(x => x.statu),
                modelBuilder.Entity<Cubiculo>().Property(x => x.status)
            })
            {
                activo.HasDefaultValue(true).HasSentinel(false);
            }

            var creacion = new DateTime(2024, 3, 29);
            modelBuilder.Entity<States>().HasData(
                new States { id = new Guid("08db6e07-1d5b-4779-8c19-39fdf27e519e"), name = "En espera", color = "#f0ad4e", DateCreation = creacion },
                new States { id = new Guid("08db6e07-5a95-4d0a-87c4-e5d0601bc192"), name = "En proceso", color = "#5bc0de", DateCreation = creacion },
                new States { id = new Guid("08db6e07-530f-4f97-8099-bf2dc6f3f65b"), name = "Terminado", color = "#5cb85c", DateCreation = creacion },
                new States { id = new Guid("08db6e07-6c2e-4b1a-9d3f-7a8e2c4b6d10"), name = "Facturada", color = "#0275d8", DateCreation = creacion },
                new States { id = new Guid("08db6e07-7d3f-4c2b-8e4a-8b9f3d5c7e21"), name = "Cancelada", color = "#d9534f", DateCreation = creacion },
                new States { id = new Guid("08db6e07-8e4a-4d3c-9f5b-9cab4e6d8f32"), name = "Anulada", color = "#292b2c", DateCreation = creacion });

            var administrador = new Guid("08db6e08-1a2b-4c3d-8e4f-5a6b7c8d9e01");
            modelBuilder.Entity<Rol>().HasData(new Rol { id = administrador, name = "Administrador" });
            modelBuilder.Entity<User>().HasData(new User
            {
                UserName = "admin",
                Name = "Administrador",
                LastName = "WelveNo",
                Password = Encrypt.GetSHA256("admin"),
                Statu = true,
                DateCreation = creacion,
                fk_idrol = administrador
            });
            modelBuilder.Entity<Parameter>().HasData(new Parameter { id = new Guid("08db6e08-2b3c-4d4e-9f50-6b7c8d9e0f12"), name = "Porcentaje lavadores", Price = 30 });
        }
    }
}
