/*
 * Builds the whole starting MySQL schema in one step, seeds the rows the rest of the data depends
 * on, and adds a stored procedure that reports on today's orders. Up creates the tables so that
 * every referenced table exists before any table that points at it. It then inserts the fixed
 * parameter, role, state and user rows, adds one index per foreign-key column, and creates the
 * procedure last. Down undoes all of this in reverse dependency order: the procedure first, then
 * each dependent table before the table it references. The seeded state ids are shared by the
 * States rows and the procedure's SQL, so the two must stay in step.
 */
#pragma warning disable CS1591
 
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace WelveNo.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sets the database's default character set to 4-byte UTF-8. Tables and text columns
            // created below without their own annotation inherit it, and each table and text
            // column also repeats the annotation explicitly.
            migrationBuilder.AlterDatabase()
                .Annotation("MySql:CharSet", "utf8mb4");

            // Every Guid key in this migration is stored as char(36) with an ASCII collation,
            // because a Guid's text form holds only hex digits and dashes. Audits has no foreign
            // keys in either direction, so it can be created first here and dropped first in Down
            // without affecting any other table.
            migrationBuilder.CreateTable(
                name: "Audits",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    UserType = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Event = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    AuditableType = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OldValues = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    NewValues = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Url = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Ubication = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IpAddress = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    UserAgent = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    // The key on Id is the only constraint on Audits. Every other column is
                    // nullable except DateCreation, so a row needs only an id and a timestamp.
                    table.PrimaryKey("PK_Audits", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // DocumentType must exist before Client, whose FK_idtypeIdentification column
            // references this table's id.
            migrationBuilder.CreateTable(
                name: "DocumentType",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentType", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Price uses decimal(65,30), the widest precision MySQL allows, which leaves up to 35
            // digits before the point and 30 after. The table is seeded with one row further down.
            migrationBuilder.CreateTable(
                name: "Parameters",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Price = table.Column<decimal>(type: "decimal(65,30)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Parameters", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // statu defaults to true, so an insert that leaves the column out stores 1 in the
            // tinyint(1) that holds the boolean. Orders references this table through an optional
            // FK_PaymentMethodId.
            migrationBuilder.CreateTable(
                name: "PaymentMethod",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: true),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PaymentMethod", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "Permissions",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Permissions", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Placas stands alone: it has no foreign keys, and no table references it. Unlike
            // PaymentMethod, its statu column has no default value, so inserts are expected to
            // supply one.
            migrationBuilder.CreateTable(
                name: "Placas",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    placa = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Placas", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Roles must be created before users and RolesPermissions, which both reference its
            // id. It is seeded with one row, and the seeded admin user points at that row.
            migrationBuilder.CreateTable(
                name: "Roles",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Roles", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // States is referenced by Orders, Departures and Entrances, all with cascading
            // deletes. Removing a state row therefore also removes every order, departure and
            // entrance in that state, along with their detail rows.
            migrationBuilder.CreateTable(
                name: "States",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    color = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_States", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Sucursales is referenced from eight tables: Barbers, Categorys, Cubiculos, WashMans,
            // Departures, Entrances, UserSucursales and Orders. Every one of those references uses
            // Restrict, so a branch row can only be deleted once all the rows that point at it are
            // gone.
            migrationBuilder.CreateTable(
                name: "Sucursales",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: true),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sucursales", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // identification and phone are bigint and non-null, so they hold numbers only, with no
            // leading zeros or symbols. The document type is required on every client.
            migrationBuilder.CreateTable(
                name: "Client",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    identification = table.Column<long>(type: "bigint", nullable: false),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    lastName = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FK_idtypeIdentification = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    phone = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Client", x => x.id);
                    // Cascade means deleting a DocumentType row deletes its clients, and through
                    // PlacaClient's cascade, their plates as well. A client referenced from Orders
                    // or Fidelizacion still blocks the delete, because those two references have
                    // no delete action.
                    table.ForeignKey(
                        name: "FK_Client_DocumentType_FK_idtypeIdentification",
                        column: x => x.FK_idtypeIdentification,
                        principalTable: "DocumentType",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Links roles to permissions through its own Guid key. No unique constraint covers the
            // (FK_RoleId, FK_PermissionId) pair, so the same pairing can be stored more than once.
            migrationBuilder.CreateTable(
                name: "RolesPermissions",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_RoleId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_PermissionId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RolesPermissions", x => x.id);
                    // Deleting a permission removes its link rows. The cascade from Roles below
                    // does the same for a deleted role, so link rows never outlive either side.
                    table.ForeignKey(
                        name: "FK_RolesPermissions_Permissions_FK_PermissionId",
                        column: x => x.FK_PermissionId,
                        principalTable: "Permissions",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RolesPermissions_Roles_FK_RoleId",
                        column: x => x.FK_RoleId,
                        principalTable: "Roles",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // UserName is varchar(255), not longtext, because it is the primary key and is
            // referenced by foreign keys. MySQL cannot index a longtext column in full.
            migrationBuilder.CreateTable(
                name: "users",
                columns: table => new
                {
                    UserName = table.Column<string>(type: "varchar(255)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    LastName = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Email = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Password = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Statu = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    fk_idrol = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    // The user name itself is the key, so each name can appear only once. The
                    // UserName and FK_Username columns elsewhere must keep the same varchar(255)
                    // type to stay valid foreign keys to it.
                    table.PrimaryKey("PK_users", x => x.UserName);
                    // Deleting a role cascades to the users who hold it. If any of those users is
                    // still referenced from Orders, Departures, Entrances or UserSucursales, those
                    // references have no delete action, and the whole delete is rejected.
                    table.ForeignKey(
                        name: "FK_users_Roles_fk_idrol",
                        column: x => x.fk_idrol,
                        principalTable: "Roles",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Barbers belong to exactly one branch. porc is a non-null decimal(65,30) value kept
            // per barber, and statu defaults to true when an insert omits it.
            migrationBuilder.CreateTable(
                name: "Barbers",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    lastName = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    alias = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    identification = table.Column<long>(type: "bigint", nullable: false),
                    phone = table.Column<long>(type: "bigint", nullable: false),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: true),
                    porc = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Barbers", x => x.id);
                    // Restrict blocks deleting a branch while any barber still points at it. The
                    // same rule applies to Categorys, Cubiculos, WashMans, Departures, Entrances,
                    // UserSucursales and Orders.
                    table.ForeignKey(
                        name: "FK_Barbers_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Categorys is scoped to a branch through FK_SucursalId and carries an int type
            // column. It must exist before Products, which requires a category on every row.
            migrationBuilder.CreateTable(
                name: "Categorys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    type = table.Column<int>(type: "int", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Categorys", x => x.id);
                    table.ForeignKey(
                        name: "FK_Categorys_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Cubiculos names its active flag status, where the other tables use statu, and
            // defaults it to true. busy has no default. Orders references a cubicle optionally
            // through FK_CubiculoId.
            migrationBuilder.CreateTable(
                name: "Cubiculos",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    status = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: true),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    busy = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Cubiculos", x => x.id);
                    table.ForeignKey(
                        name: "FK_Cubiculos_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // WashMans has the same shape as Barbers minus the porc column. Orders references it
            // optionally through FK_WashManId.
            migrationBuilder.CreateTable(
                name: "WashMans",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    lastName = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    alias = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    identification = table.Column<long>(type: "bigint", nullable: false),
                    phone = table.Column<long>(type: "bigint", nullable: false),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: true),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WashMans", x => x.id);
                    table.ForeignKey(
                        name: "FK_WashMans_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Clientid is nullable, so a Fidelizacion row can exist without a client. NIT and
            // placa are free text, and numeroLavadas is a required int.
            migrationBuilder.CreateTable(
                name: "Fidelizacion",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    NIT = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    placa = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    numeroLavadas = table.Column<int>(type: "int", nullable: false),
                    Clientid = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Fidelizacion", x => x.id);
                    // No onDelete is passed here, so the builder's default of no action applies.
                    // MySQL then refuses to delete a Client that any Fidelizacion row still
                    // references.
                    table.ForeignKey(
                        name: "FK_Fidelizacion_Client_Clientid",
                        column: x => x.Clientid,
                        principalTable: "Client",
                        principalColumn: "id");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds plate text per client. Because the reference to Client cascades, a client's
            // plates are deleted with the client.
            migrationBuilder.CreateTable(
                name: "PlacaClient",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_ClientId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    placa = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PlacaClient", x => x.id);
                    table.ForeignKey(
                        name: "FK_PlacaClient_Client_FK_ClientId",
                        column: x => x.FK_ClientId,
                        principalTable: "Client",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // UserName is varchar(255) and nullable so that it can reference users.UserName while
            // still allowing a departure with no user. SerialNumber has no unique constraint or
            // default, so the application must supply its value.
            migrationBuilder.CreateTable(
                name: "Departures",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    UserName = table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SerialNumber = table.Column<int>(type: "int", nullable: false),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_StatesId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    Total = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    Observation = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Departures", x => x.Id);
                    // Deleting a state cascades to its departures, and through DeparturesDetails'
                    // cascade, to their detail lines too.
                    table.ForeignKey(
                        name: "FK_Departures_States_FK_StatesId",
                        column: x => x.FK_StatesId,
                        principalTable: "States",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // A branch that still has departures cannot be deleted.
                    table.ForeignKey(
                        name: "FK_Departures_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                    // No delete action is set for this reference, so a user with departures cannot
                    // be deleted until those rows are gone or their UserName is cleared.
                    table.ForeignKey(
                        name: "FK_Departures_users_UserName",
                        column: x => x.UserName,
                        principalTable: "users",
                        principalColumn: "UserName");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Entrances has exactly the same columns and constraint pattern as Departures, only
            // for incoming stock. EntranceDetails hangs off it.
            migrationBuilder.CreateTable(
                name: "Entrances",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    UserName = table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SerialNumber = table.Column<int>(type: "int", nullable: false),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_StatesId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    Total = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    Observation = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Keyed on Id, with a capital I. EntranceDetails' foreign key names
                    // principalColumn "Id" to match.
                    table.PrimaryKey("PK_Entrances", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Entrances_States_FK_StatesId",
                        column: x => x.FK_StatesId,
                        principalTable: "States",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Entrances_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Entrances_users_UserName",
                        column: x => x.UserName,
                        principalTable: "users",
                        principalColumn: "UserName");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Joins users to branches through its own Guid key. No unique constraint covers the
            // (FK_Username, FK_SucursalId) pair, and FK_Username may be null.
            migrationBuilder.CreateTable(
                name: "UserSucursales",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_Username = table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserSucursales", x => x.id);
                    // Restrict: a branch with user assignments cannot be deleted until those
                    // assignments are removed.
                    table.ForeignKey(
                        name: "FK_UserSucursales_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                    // No delete action is set, so a user with branch assignments cannot be deleted
                    // until those rows are removed.
                    table.ForeignKey(
                        name: "FK_UserSucursales_users_FK_Username",
                        column: x => x.FK_Username,
                        principalTable: "users",
                        principalColumn: "UserName");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Only salePrice is required among the money columns; purchasePrice and GananciaFija
            // may be null. amount is nullable but defaults to 0 when an insert omits it, and
            // stockMin has no default.
            migrationBuilder.CreateTable(
                name: "Products",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    name = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    barcode = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    purchasePrice = table.Column<decimal>(type: "decimal(65,30)", nullable: true),
                    salePrice = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    amount = table.Column<int>(type: "int", nullable: true, defaultValue: 0),
                    stockMin = table.Column<int>(type: "int", nullable: true),
                    imagen = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    GananciaFija = table.Column<decimal>(type: "decimal(65,30)", nullable: true),
                    Observaciones = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FK_CategoryId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    statu = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: true),
                    is_inventory = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Products", x => x.id);
                    // Deleting a category deletes its products. Those deletes cascade further into
                    // DetailOrders, DeparturesDetails and EntranceDetails, because all three
                    // reference Products with Cascade.
                    table.ForeignKey(
                        name: "FK_Products_Categorys_FK_CategoryId",
                        column: x => x.FK_CategoryId,
                        principalTable: "Categorys",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Only FK_StatesId and FK_SucursalId are required. Cubicle, washer, barber, payment
            // method, client and user are all optional, so an order can be saved before any of
            // them is known.
            migrationBuilder.CreateTable(
                name: "Orders",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    numberOrder = table.Column<int>(type: "int", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: true),
                    total = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    FK_CubiculoId = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci"),
                    FK_WashManId = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci"),
                    FK_barber = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci"),
                    FK_StatesId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_SucursalId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_PaymentMethodId = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci"),
                    FK_ClientId = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci"),
                    UserName = table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    placa = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    observation = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    // Of the eight foreign keys below, only States cascades and only Sucursales
                    // uses Restrict. The other six have no delete action, so any referenced
                    // barber, client, cubicle, payment method, washer or user cannot be deleted
                    // while an order points at it.
                    table.PrimaryKey("PK_Orders", x => x.id);
                    table.ForeignKey(
                        name: "FK_Orders_Barbers_FK_barber",
                        column: x => x.FK_barber,
                        principalTable: "Barbers",
                        principalColumn: "id");
                    table.ForeignKey(
                        name: "FK_Orders_Client_FK_ClientId",
                        column: x => x.FK_ClientId,
                        principalTable: "Client",
                        principalColumn: "id");
                    table.ForeignKey(
                        name: "FK_Orders_Cubiculos_FK_CubiculoId",
                        column: x => x.FK_CubiculoId,
                        principalTable: "Cubiculos",
                        principalColumn: "id");
                    table.ForeignKey(
                        name: "FK_Orders_PaymentMethod_FK_PaymentMethodId",
                        column: x => x.FK_PaymentMethodId,
                        principalTable: "PaymentMethod",
                        principalColumn: "id");
                    // Deleting a state removes every order in that state, and through
                    // DetailOrders' cascade, every line of those orders.
                    table.ForeignKey(
                        name: "FK_Orders_States_FK_StatesId",
                        column: x => x.FK_StatesId,
                        principalTable: "States",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Orders_Sucursales_FK_SucursalId",
                        column: x => x.FK_SucursalId,
                        principalTable: "Sucursales",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Orders_WashMans_FK_WashManId",
                        column: x => x.FK_WashManId,
                        principalTable: "WashMans",
                        principalColumn: "id");
                    table.ForeignKey(
                        name: "FK_Orders_users_UserName",
                        column: x => x.UserName,
                        principalTable: "users",
                        principalColumn: "UserName");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Each line stores its own copy of nameProduct, Price, amount and Total rather than
            // reading them from Products. Nothing in the schema enforces that Total equals Price
            // times amount; for example, Price 2.5 and amount 4 would need the application to
            // write a Total of 10.
            migrationBuilder.CreateTable(
                name: "DeparturesDetails",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_DepartureId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_ProductId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    nameProduct = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Price = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    amount = table.Column<int>(type: "int", nullable: false),
                    Total = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DeparturesDetails", x => x.Id);
                    // Deleting a departure deletes its detail lines.
                    table.ForeignKey(
                        name: "FK_DeparturesDetails_Departures_FK_DepartureId",
                        column: x => x.FK_DepartureId,
                        principalTable: "Departures",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a product deletes every departure line that references it, even
                    // though the parent departure and its Total stay in place.
                    table.ForeignKey(
                        name: "FK_DeparturesDetails_Products_FK_ProductId",
                        column: x => x.FK_ProductId,
                        principalTable: "Products",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Has the same columns as DeparturesDetails, only linked to Entrances instead.
            migrationBuilder.CreateTable(
                name: "EntranceDetails",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_EntranceId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_ProductId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    nameProduct = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Price = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    amount = table.Column<int>(type: "int", nullable: false),
                    Total = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EntranceDetails", x => x.Id);
                    // Deleting an entrance deletes its detail lines.
                    table.ForeignKey(
                        name: "FK_EntranceDetails_Entrances_FK_EntranceId",
                        column: x => x.FK_EntranceId,
                        principalTable: "Entrances",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a product removes its entrance lines as well, while the parent
                    // entrance rows remain.
                    table.ForeignKey(
                        name: "FK_EntranceDetails_Products_FK_ProductId",
                        column: x => x.FK_ProductId,
                        principalTable: "Products",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Has the same copy-on-write pattern as the other detail tables, plus a per-line
            // observation. The product column is named FK_ProductlId, and its foreign key and
            // index use that exact name.
            migrationBuilder.CreateTable(
                name: "DetailOrders",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_OrderId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FK_ProductlId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    nameProduct = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    priceProduct = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    amount = table.Column<int>(type: "int", nullable: false),
                    total = table.Column<decimal>(type: "decimal(65,30)", nullable: false),
                    observation = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    DateCreation = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DetailOrders", x => x.id);
                    // Deleting an order deletes its lines, either directly or through the States
                    // cascade on Orders.
                    table.ForeignKey(
                        name: "FK_DetailOrders_Orders_FK_OrderId",
                        column: x => x.FK_OrderId,
                        principalTable: "Orders",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_DetailOrders_Products_FK_ProductlId",
                        column: x => x.FK_ProductlId,
                        principalTable: "Products",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Seeds a single parameter row whose Price is 30, under the name shown. Price here
            // uses the same decimal(65,30) column defined for Parameters.
            migrationBuilder.InsertData(
                table: "Parameters",
                columns: new[] { "id", "Price", "name" },
                values: new object[] { new Guid("08db6e08-2b3c-4d4e-9f50-6b7c8d9e0f12"), 30m, "Porcentaje lavadores" });

            // This role's id must match the fk_idrol of the seeded admin user below. The role
            // insert has to run before the user insert, or the user's foreign key would have
            // nothing to point at.
            migrationBuilder.InsertData(
                table: "Roles",
                columns: new[] { "id", "name" },
                values: new object[] { new Guid("08db6e08-1a2b-4c3d-8e4f-5a6b7c8d9e01"), "Administrador" });

            // Seeds the six order states with display colours. Two of these ids are written
            // literally into the stored procedure at the end of Up: the one named Facturada and
            // the one named Cancelada. Changing either id here without changing the procedure
            // would make its counts wrong.
            migrationBuilder.InsertData(
                table: "States",
                columns: new[] { "id", "DateCreation", "color", "name" },
                values: new object[,]
                {
                    { new Guid("08db6e07-1d5b-4779-8c19-39fdf27e519e"), new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), "#f0ad4e", "En espera" },
                    { new Guid("08db6e07-530f-4f97-8099-bf2dc6f3f65b"), new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), "#5cb85c", "Terminado" },
                    { new Guid("08db6e07-5a95-4d0a-87c4-e5d0601bc192"), new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), "#5bc0de", "En proceso" },
                    { new Guid("08db6e07-6c2e-4b1a-9d3f-7a8e2c4b6d10"), new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), "#0275d8", "Facturada" },
                    { new Guid("08db6e07-7d3f-4c2b-8e4a-8b9f3d5c7e21"), new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), "#d9534f", "Cancelada" },
                    { new Guid("08db6e07-8e4a-4d3c-9f5b-9cab4e6d8f32"), new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), "#292b2c", "Anulada" }
                });

            // Seeds the account keyed "admin" with Statu true, no email, and a fixed string in
            // Password. It is attached to the role seeded just above through fk_idrol.
            migrationBuilder.InsertData(
                table: "users",
                columns: new[] { "UserName", "DateCreation", "Email", "LastName", "Name", "Password", "Statu", "fk_idrol" },
                values: new object[] { "admin", new DateTime(2024, 3, 29, 0, 0, 0, 0, DateTimeKind.Unspecified), null, "WelveNo", "Administrador", "8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918", true, new Guid("08db6e08-1a2b-4c3d-8e4f-5a6b7c8d9e01") });

            // Each index from here on covers exactly one foreign-key column, so lookups and the
            // engine's foreign-key checks on that column do not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_Barbers_FK_SucursalId",
                table: "Barbers",
                column: "FK_SucursalId");

            // Categorys is the first of the branch-scoped tables whose FK_SucursalId is indexed
            // the same way; Cubiculos, WashMans and the others follow below.
            migrationBuilder.CreateIndex(
                name: "IX_Categorys_FK_SucursalId",
                table: "Categorys",
                column: "FK_SucursalId");

            // Indexes Client by document type, which speeds up the cascade check run when a
            // DocumentType row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Client_FK_idtypeIdentification",
                table: "Client",
                column: "FK_idtypeIdentification");

            migrationBuilder.CreateIndex(
                name: "IX_Cubiculos_FK_SucursalId",
                table: "Cubiculos",
                column: "FK_SucursalId");

            migrationBuilder.CreateIndex(
                name: "IX_Departures_FK_StatesId",
                table: "Departures",
                column: "FK_StatesId");

            migrationBuilder.CreateIndex(
                name: "IX_Departures_FK_SucursalId",
                table: "Departures",
                column: "FK_SucursalId");

            // Indexes the nullable UserName on Departures. Rows with a null value are simply
            // included in the index.
            migrationBuilder.CreateIndex(
                name: "IX_Departures_UserName",
                table: "Departures",
                column: "UserName");

            migrationBuilder.CreateIndex(
                name: "IX_DeparturesDetails_FK_DepartureId",
                table: "DeparturesDetails",
                column: "FK_DepartureId");

            migrationBuilder.CreateIndex(
                name: "IX_DeparturesDetails_FK_ProductId",
                table: "DeparturesDetails",
                column: "FK_ProductId");

            // Indexes order lines by their order, so the cascade from a deleted order and
            // per-order line lookups can use it.
            migrationBuilder.CreateIndex(
                name: "IX_DetailOrders_FK_OrderId",
                table: "DetailOrders",
                column: "FK_OrderId");

            migrationBuilder.CreateIndex(
                name: "IX_DetailOrders_FK_ProductlId",
                table: "DetailOrders",
                column: "FK_ProductlId");

            migrationBuilder.CreateIndex(
                name: "IX_EntranceDetails_FK_EntranceId",
                table: "EntranceDetails",
                column: "FK_EntranceId");

            migrationBuilder.CreateIndex(
                name: "IX_EntranceDetails_FK_ProductId",
                table: "EntranceDetails",
                column: "FK_ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_Entrances_FK_StatesId",
                table: "Entrances",
                column: "FK_StatesId");

            migrationBuilder.CreateIndex(
                name: "IX_Entrances_FK_SucursalId",
                table: "Entrances",
                column: "FK_SucursalId");

            migrationBuilder.CreateIndex(
                name: "IX_Entrances_UserName",
                table: "Entrances",
                column: "UserName");

            // Indexes the nullable Clientid, which supports the no-action check made before a
            // Client row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Fidelizacion_Clientid",
                table: "Fidelizacion",
                column: "Clientid");

            // Orders receives eight single-column indexes, one per foreign key, starting with the
            // optional barber reference.
            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_barber",
                table: "Orders",
                column: "FK_barber");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_ClientId",
                table: "Orders",
                column: "FK_ClientId");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_CubiculoId",
                table: "Orders",
                column: "FK_CubiculoId");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_PaymentMethodId",
                table: "Orders",
                column: "FK_PaymentMethodId");

            // Indexes the state column used for the cascade from States. The stored procedure
            // filters on the same column, although it narrows the rows first by DateCreation.
            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_StatesId",
                table: "Orders",
                column: "FK_StatesId");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_SucursalId",
                table: "Orders",
                column: "FK_SucursalId");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_FK_WashManId",
                table: "Orders",
                column: "FK_WashManId");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_UserName",
                table: "Orders",
                column: "UserName");

            migrationBuilder.CreateIndex(
                name: "IX_PlacaClient_FK_ClientId",
                table: "PlacaClient",
                column: "FK_ClientId");

            migrationBuilder.CreateIndex(
                name: "IX_Products_FK_CategoryId",
                table: "Products",
                column: "FK_CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_RolesPermissions_FK_PermissionId",
                table: "RolesPermissions",
                column: "FK_PermissionId");

            migrationBuilder.CreateIndex(
                name: "IX_RolesPermissions_FK_RoleId",
                table: "RolesPermissions",
                column: "FK_RoleId");

            // Indexes users by role, which supports the cascade from Roles to users.
            migrationBuilder.CreateIndex(
                name: "IX_users_fk_idrol",
                table: "users",
                column: "fk_idrol");

            migrationBuilder.CreateIndex(
                name: "IX_UserSucursales_FK_SucursalId",
                table: "UserSucursales",
                column: "FK_SucursalId");

            migrationBuilder.CreateIndex(
                name: "IX_UserSucursales_FK_Username",
                table: "UserSucursales",
                column: "FK_Username");

            // This is the last foreign-key index; after it, only the stored procedure remains to
            // be created.
            migrationBuilder.CreateIndex(
                name: "IX_WashMans_FK_SucursalId",
                table: "WashMans",
                column: "FK_SucursalId");

            // Returns one row describing the orders whose DateCreation falls on the server's
            // current date, from midnight up to but not including the next midnight. Each MySQL
            // comparison yields 1 or 0, so summing one counts the matching rows. COALESCE turns
            // the NULL that SUM returns over no rows into 0. For example, three orders today (one
            // Facturada with total 50, one Cancelada with total 20, one En espera with total 10)
            // give total_orden 3, total_suma 50, total_facturada 1 and total_cancelada 1.
            migrationBuilder.Sql(@"CREATE PROCEDURE elranex_indicadores()
BEGIN
    SELECT COUNT(*) AS total_orden,
        COALESCE(SUM(CASE WHEN FK_StatesId = '08db6e07-6c2e-4b1a-9d3f-7a8e2c4b6d10' THEN total ELSE 0 END), 0) AS total_suma,
        COALESCE(SUM(FK_StatesId = '08db6e07-6c2e-4b1a-9d3f-7a8e2c4b6d10'), 0) AS total_facturada,
        COALESCE(SUM(FK_StatesId = '08db6e07-7d3f-4c2b-8e4a-8b9f3d5c7e21'), 0) AS total_cancelada
    FROM Orders
    WHERE DateCreation >= CURDATE() AND DateCreation < CURDATE() + INTERVAL 1 DAY;
END");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The procedure is dropped before the tables, and IF EXISTS keeps Down from failing
            // when the procedure is already gone.
            migrationBuilder.Sql("DROP PROCEDURE IF EXISTS elranex_indicadores");

            // Audits has no references in either direction, so it can be dropped first.
            migrationBuilder.DropTable(
                name: "Audits");

            // The three detail tables go before Departures, Orders, Entrances and Products,
            // because each of them holds foreign keys into those tables.
            migrationBuilder.DropTable(
                name: "DeparturesDetails");

            migrationBuilder.DropTable(
                name: "DetailOrders");

            migrationBuilder.DropTable(
                name: "EntranceDetails");

            // Fidelizacion and PlacaClient reference Client, so both must be dropped before Client
            // further down.
            migrationBuilder.DropTable(
                name: "Fidelizacion");

            migrationBuilder.DropTable(
                name: "Parameters");

            migrationBuilder.DropTable(
                name: "PlacaClient");

            migrationBuilder.DropTable(
                name: "Placas");

            // The role-permission links are dropped before Permissions and Roles, which they
            // reference.
            migrationBuilder.DropTable(
                name: "RolesPermissions");

            // The user-branch links are dropped before users and Sucursales.
            migrationBuilder.DropTable(
                name: "UserSucursales");

            // Departures, Orders and Entrances reference States, Sucursales, users and the staff
            // tables, so they are dropped before any of those.
            migrationBuilder.DropTable(
                name: "Departures");

            migrationBuilder.DropTable(
                name: "Orders");

            migrationBuilder.DropTable(
                name: "Entrances");

            // Products goes after every detail table that references it, and before Categorys,
            // which it references.
            migrationBuilder.DropTable(
                name: "Products");

            // Permissions can go now that RolesPermissions no longer points at it.
            migrationBuilder.DropTable(
                name: "Permissions");

            // Barbers, Cubiculos, WashMans and PaymentMethod are safe to drop only after Orders
            // has been dropped above.
            migrationBuilder.DropTable(
                name: "Barbers");

            // Client goes after Orders, Fidelizacion and PlacaClient have all been dropped, and
            // before DocumentType, which it references.
            migrationBuilder.DropTable(
                name: "Client");

            migrationBuilder.DropTable(
                name: "Cubiculos");

            migrationBuilder.DropTable(
                name: "PaymentMethod");

            migrationBuilder.DropTable(
                name: "WashMans");

            // States goes only after Orders, Departures and Entrances, the three tables that
            // cascade from it.
            migrationBuilder.DropTable(
                name: "States");

            // users must go before Roles, which it references, and after every table with a
            // UserName or FK_Username column.
            migrationBuilder.DropTable(
                name: "users");

            // Categorys goes after Products and before Sucursales, which it references.
            migrationBuilder.DropTable(
                name: "Categorys");

            migrationBuilder.DropTable(
                name: "DocumentType");

            migrationBuilder.DropTable(
                name: "Roles");

            // Sucursales is dropped last, because eight tables referenced it and all of them have
            // already been dropped.
            migrationBuilder.DropTable(
                name: "Sucursales");
        }
    }
}
