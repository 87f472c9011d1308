/*
 * A role together with its users; the constructor starts Users as an empty set, so it is never
 * null on new roles.
 */
namespace MvcApplication1.Models
{
    using System.Collections.Generic;
    
    public class Role
    {
        public Role()
        {
            this.Users = new HashSet<User>();
        }
    
        public int Id { get; set; }
        public string name { get; set; }
    
        public virtual ICollection<User> Users { get; set; }
    }
}
