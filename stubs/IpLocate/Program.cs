// Stand-in for the IP location service that WelveNo's ObtenerUbicacionService asks for a caller's location
// (GET /api/lookup/{ip}). It looks the address up in ranges.csv beside it: a CIDR range, then the fields.
// An address in no range answers its ip with every other field null.
using System.Globalization;
using System.Net;

var campos = new[] { "country", "country_code", "city", "continent", "latitude", "longitude", "time_zone", "postal_code", "org", "asn", "subdivision" };
var rangos = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ranges.csv")).Skip(1)
    .Select(linea => linea.Split(','))
    .Select(valores => (red: IPNetwork.Parse(valores[0]), valores: valores.Skip(1).ToArray()))
    .ToList();

var app = WebApplication.Create(args);

app.MapGet("/api/lookup/{ip}", (string ip) =>
{
    if (!IPAddress.TryParse(ip, out var direccion))
    {
        return Results.BadRequest(new { error = "Invalid IP address" });
    }
    var respuesta = new Dictionary<string, object> { ["ip"] = ip };
    var rango = rangos.FirstOrDefault(r => r.red.Contains(direccion));
    for (var i = 0; i < campos.Length; i++)
    {
        var valor = rango.valores?[i];
        respuesta[campos[i]] = campos[i] is "latitude" or "longitude" && valor != null
            ? double.Parse(valor, CultureInfo.InvariantCulture)
            : valor;
    }
    return Results.Ok(respuesta);
});

app.Run();
