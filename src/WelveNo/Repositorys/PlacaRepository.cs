/*
 * Tracks today's plate records. GetPlaca counts unflagged Placa rows per plate, and UpdatePlaca
 * flags one such row when a qualifying order for that plate exists. Both methods share a date
 * window set at construction.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class PlacaRepository : GenericRepository<Placa>, IPlacaRepository
    {
        private readonly InventoryContext _context;
        public readonly IMapper _mapper;
        /// <summary>
        /// The window runs from midnight to 23:59:59 of the day the instance is created, and later
        /// calls reuse that same day.
        /// </summary>
        private DateTime fechaInicio = DateTime.Today;
        private DateTime fechaFin = DateTime.Today.AddDays(1).AddSeconds(-1);
        private readonly IConfiguration _configuration;

        public PlacaRepository(InventoryContext inventoryContext, IMapper mapper, IConfiguration configuration) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
            _configuration = configuration;
        }

        public IEnumerable<object> GetPlaca()
        {

            // Each distinct plate string becomes one entry. For example, three unflagged rows for
            // one plate today give Count 3.
            var placa = _context.Placas
                 .Where(x => x.DateCreation >= fechaInicio && x.DateCreation <= fechaFin && x.statu == false)
                 .GroupBy(p => p.placa)
                 .Select(g => new { Placa = g.Key, Count = g.Count() })
                 .ToList();

            return placa;
        }

        public async Task UpdatePlaca(string placa)
        {
            // new Guid throws if either configuration key is absent or is not a valid GUID.
            var StatusCancelada = new Guid(_configuration["StatusCancelada"]);
            var StatusEspera = new Guid(_configuration["StatusEspera"]);
            var order = await _context.Orders.Where(o => o.States.id != StatusCancelada && o.States.id != StatusEspera && o.DateCreation >= fechaInicio && o.DateCreation <= fechaFin && o.Type == 1 && o.placa == placa)
                .Select(p => new { p.placa })
                .FirstOrDefaultAsync();
            if (order != null)
            {
                // Only the first unflagged row for the plate is flagged, so any others are still
                // counted by GetPlaca.
                var data = await _context.Placas.FirstOrDefaultAsync(c => c.placa == order.placa && c.statu == false);
                if (data != null)
                {
                    data.statu = true;
                    _context.Placas.Update(data);
                    await _context.SaveChangesAsync();
                }
            }

        }
    }
}
