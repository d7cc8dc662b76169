/*
 * Defines washman DTOs for create, edit and view, with name, identification, phone and branch id
 * in all three. The edit DTO adds a status flag, and the view adds the branch name and creation
 * date.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
	public class WashManDTOCreate
	{
		[Required]
		public string name { get; set; }
		[Required]
        public string lastName { get; set; }
        /// <summary>
        /// The alias is optional on create.
        /// </summary>
        public string? alias { get; set; }
		[Required]
        public long identification { get; set; }
        [Required]
        public long phone { get; set; }
		[Required]
        public Guid FK_SucursalId { get; set; }

	}

	public class WashManDTOEdit
	{
		[Required]
		public string name { get; set; }
		[Required]
		public string lastName { get; set; }
		/// <summary>
		/// [Required] on this nullable string makes the alias mandatory on edit, unlike create.
		/// </summary>
		[Required]
		public string? alias { get; set; }
		[Required]
		public long identification { get; set; }
		[Required]
		public long phone { get; set; }
		[Required]
		public Guid FK_SucursalId { get; set; }
		/// <summary>
		/// Only the edit DTO lets a client change the status flag.
		/// </summary>
		[Required]
		public bool statu { get; set; }

	}

	public class WashManDTOView
	{
		public Guid id { get; set; }
		public string name { get; set; }
		public string lastName { get; set; }
		public string? alias { get; set; }
		public long identification { get; set; }
		public long phone { get; set; }
		public Guid FK_SucursalId { get; set; }
		public string NameSucural { get; set; }
		public bool statu { get; set; }
		public DateTime DateCreation { get; set; }

	}
}
