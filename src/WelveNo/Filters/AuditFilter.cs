/*
 * Writes an audit entry after each controller action it wraps. The action runs first. When its
 * result is an ObjectResult, the HTTP method picks the event name, and the Audit receives the
 * user's name claim, the action's route name, the serialized arguments, the Referer, the
 * connection's local IP and the User-Agent. A location lookup on that IP is then serialized into
 * Ubication, and the Audit is saved through IAuditRepository.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using WelveNo.Dtos;
using WelveNo.Dtos.City;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Services.Interfaces;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace WelveNo.Filters
{

    public class AuditFilter : IAsyncActionFilter
    {

        private readonly IObtenerUbicacionService _ubicacionService;
        private readonly IObtenerUbicacionService obtenerUbicacionService;
        private readonly IAuditRepository _auditRepository;


        public AuditFilter(IObtenerUbicacionService obtenerUbicacionService, IAuditRepository auditRepository)
        {

            _ubicacionService = obtenerUbicacionService;
            _auditRepository = auditRepository;

        }
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {

                var order = new OrderDTOCreate();

            //Recibe parametros
            //estableceo type
            string type = "";

            //Ejecuta el controlador
            var resultContext = await next();

            // Created before the result check, so the lookup and save below always get an object;
            // for results that are not ObjectResult, its fields stay unset.
            var Auditoria = new Audit();

            // Only ObjectResult results, such as those from Ok(value), get details filled; a plain
            // status-code or redirect result skips this block.
            var i = resultContext.Result as ObjectResult;

            if (i != null)
            {

                //Estable tipo evento
                switch (context.HttpContext.Request.Method)
                {

                    case "POST":
                        type = "created";
                        break;
                    case "PUT":
                        type = "update";
                        break;
                    case "DELETE":
                        type = "delete";
                        break;
                    default:
                        type = "";
                        break;
                }


             

                var identity = (ClaimsIdentity)context.HttpContext?.User.Identity;

                // The caller must carry a ClaimTypes.Name claim; otherwise FindFirst returns null
                // and reading Value throws. CreateToken writes this claim with the user name.
                Auditoria.UserType = identity.FindFirst(ClaimTypes.Name).Value;
                Auditoria.Event = type;
                Auditoria.AuditableType = context.HttpContext.GetRouteData().Values["action"].ToString();

                // Both start as "{}". PUT fills only OldValues, POST fills only NewValues, and
                // DELETE or other methods keep both as "{}".
                Auditoria.OldValues = "{}";
                Auditoria.NewValues = "{}";
                if (context.ActionArguments.Any() && type == "update")
                {
                    // Serializes all bound argument values as one JSON array; for example, an id
                    // and a DTO give [id, {...}].
                    Auditoria.OldValues = JsonConvert.SerializeObject(context.ActionArguments.Values);


                }
                else if (context.ActionArguments.Any() && type == "created")
                {
                    Auditoria.NewValues = JsonConvert.SerializeObject(context.ActionArguments.Values);


                }


                Auditoria.Url = context.HttpContext?.Request.Headers["Referer"];
                // LocalIpAddress is the server's end of the connection, not the client's; the
                // location lookup below uses this value.
                Auditoria.IpAddress = context.HttpContext?.Connection?.LocalIpAddress?.ToString();

                Auditoria.UserAgent = context.HttpContext?.Request.Headers["User-Agent"];
            }
            // Runs for every wrapped action; when the block above was skipped, IpAddress is unset
            // and the lookup receives that value.
            DatosIPDTO ubicacion = await _ubicacionService.GetUbicacion(Auditoria.IpAddress);


            Auditoria.Ubication = JsonConvert.SerializeObject(ubicacion);

            // The save happens after the action has already produced its result, so an exception
            // here surfaces after the controller's work is done.
            await _auditRepository.Add(Auditoria);
        }
    }
}
