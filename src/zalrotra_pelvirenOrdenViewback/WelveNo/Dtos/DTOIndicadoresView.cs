/*
 * Holds four int counters: total_orden, total_suma, total_facturada and total_cancelada.
 */
namespace WelveNo.Dtos
{
    public class DTOIndicadoresView
    {
        public int total_orden { get; set; }
        public int total_suma { get; set; }
        public int total_facturada { get; set; }
        public int total_cancelada { get; set; }

    }
}
