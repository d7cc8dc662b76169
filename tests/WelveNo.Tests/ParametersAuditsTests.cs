/*
 * Integration tests that drive the API over HTTP through the shared ApiFactory fixture and check
 * results through JSON responses and the audit log. One test takes a parameter through create,
 * update, read and delete as the admin, then checks how invalid ids are answered. The other
 * registers a branch user, updates a parameter that already exists, and reads the audit trail
 * those actions leave. The "api" collection makes these classes run one after another and not in
 * parallel, so data created by earlier tests may still be there.
 */
using System.Net;
using System.Net.Http.Json;
using Xunit;

namespace WelveNo.Tests
{
    [Collection("api")]
    public class ParametersAuditsTests(ApiFactory api)
    {
        [Fact]
        public async Task ManageParameters()
        {
            var admin = await api.Login();
            Assert.Equal(HttpStatusCode.OK, (await admin.PostAsJsonAsync("api/Parameters", new { name = "Propina", Price = 5 })).StatusCode);
            // The POST response body is not read, so the new id is found by looking the parameter
            // up by name.
            var id = await ApiFactory.IdOf(admin, "api/Parameters", "Propina");

            Assert.Equal(HttpStatusCode.OK, (await admin.PutAsJsonAsync($"api/Parameters/{id}", new { name = "Propina sugerida", Price = 8 })).StatusCode);
            var parameter = (await admin.Data($"api/Parameters/{id}"));
            Assert.Equal("Propina sugerida", parameter.GetProperty("name").GetString());
            Assert.Equal(8, parameter.GetProperty("price").GetDecimal());

            Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"api/Parameters/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync($"api/Parameters/{id}")).StatusCode);
            // An empty Guid gives BadRequest, which differs from the NotFound returned for an id
            // that was deleted.
            Assert.Equal(HttpStatusCode.BadRequest, (await admin.GetAsync($"api/Parameters/{Guid.Empty}")).StatusCode);

            var desconocido = Guid.NewGuid();
            // Updating an id that never existed is refused with BadRequest, yet an audit entry is
            // still expected whose oldValues mention that id.
            Assert.Equal(HttpStatusCode.BadRequest, (await admin.PutAsJsonAsync($"api/Parameters/{desconocido}", new { name = "Nadie", Price = 1 })).StatusCode);
            Assert.Contains((await admin.Data("api/Audits")).EnumerateArray(), x => x.GetProperty("oldValues").GetString().Contains(desconocido.ToString()));
        }

        [Fact]
        public async Task RegisterUsersAndReadTheAuditTrail()
        {
            var (usuario, sucursal) = await api.Sucursal("Sede Norte");
            var admin = await api.Login();
            // The test never creates this parameter, so it must already exist by that name.
            var lavadores = await ApiFactory.IdOf(admin, "api/Parameters", "Porcentaje lavadores");
            await admin.PutAsJsonAsync($"api/Parameters/{lavadores}", new { name = "Porcentaje lavadores", Price = 30 });

            var audits = (await admin.Data("api/Audits")).EnumerateArray().ToList();
            // Only the first "Registrar" entry is checked; it must be a "created" event by an
            // admin whose location JSON has Bogota as the city.
            var creado = audits.First(x => x.GetProperty("auditableType").GetString() == "Registrar");
            Assert.Equal("created", creado.GetProperty("event").GetString());
            Assert.Equal("admin", creado.GetProperty("userType").GetString());
            Assert.Contains("\"city\":\"Bogota\"", creado.GetProperty("ubication").GetString());
            // The expected text is "Sede Norte" in lowercase with the space removed.
            Assert.Contains("sedenorte", creado.GetProperty("newValues").GetString());
            // A parameter update is logged with the event "update", not "created".
            Assert.Contains(audits, x => x.GetProperty("auditableType").GetString() == "PutParameter" && x.GetProperty("event").GetString() == "update");

            // The branch user sees exactly one branch, the one that was just registered.
            var sucursales = (await usuario.Data("api/Sucursales"));
            Assert.Equal(sucursal, sucursales.EnumerateArray().Single().GetProperty("id").GetGuid());
        }
    }
}
