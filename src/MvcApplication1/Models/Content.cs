/*
 * Entity with an Id and the string fields catagory, path, owner and course, read through
 * CRCDBEntities1.Contents.
 */
using System.Web;

namespace MvcApplication1.Models
{
    public class Content
    {
        public int Id { get; set; }
        public string catagory { get; set; }
        public string path { get; set; }
        public string owner { get; set; }

        public string course { get; set; }
    }
}
