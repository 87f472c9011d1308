/*
 * Account entity whose attributes drive model validation. Every text field is required, username
 * and password are capped at 20 characters, and the names at 10.
 */
namespace MvcApplication1.Models
{
    using DataAnnotationsExtensions;
using System.ComponentModel.DataAnnotations;
    
    public class User
    {

        public int Id { get; set; }

        [Required]
        [StringLength(20)]
        public string username { get; set; }

        [StringLength(20)]
	    [Required]
        public string password { get; set; }

        [StringLength(10)]
        [Required]
        public string fname { get; set; }

        [Required]
        [StringLength(10)]
        public string lname { get; set; }

        [Required]
        public string email { get; set; }

        /// <summary>
        /// RID selects the role: the repository reads 1 as admin, 2 as teacher and 3 as student.
        /// </summary>
        [Required]
        [Integer(ErrorMessage="Enter only integer(1 or 2)")]
        public int RID { get; set; }

        public virtual Role Role { get; set; }
    }
}
