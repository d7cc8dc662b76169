/*
 * Login credentials; both fields are required and carry their own validation messages.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
	public class UserLoginDTO
	{
		[Required(ErrorMessage = "El campo  UserName es Obligatorio")]
		public string UserName { get; set; }

		[Required(ErrorMessage = "El campo Password es Obligatorio")]
		public string Password { get; set; }
	}
}
