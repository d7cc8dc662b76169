/*
 * A label paired with a count, one entry per washman in a report.
 */
namespace WelveNo.Dtos.Reports
{
	public class WashMansDTO
	{
		public string Lavador { get; set; }
		public int Count { get; set; }		
	}
}
