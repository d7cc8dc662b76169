using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class OrderDTOEdit
    {



    }
}
