/*
 * Category kinds numbered 1 to 3; the tests send these same numbers as a category's type.
 */
namespace WelveNo.model
{
    public enum CategoryType
    {
        Servicio = 1,
        Cafeteria,
        Baraberia
    }
}
