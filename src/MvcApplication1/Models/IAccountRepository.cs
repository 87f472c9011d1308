/*
 * The account operations that the admin and home controllers call, with AccountRepository bound to
 * it by Ninject. validate returns "admin", "teacher", "student" or an error message.
 */
using System.Collections.Generic;
using System.Web;

namespace MvcApplication1.Models
{
    public interface IAccountRepository
    {
        bool checkUsername(string uname);
        void create_Account(string uname, string pass, string fname, string lname, string email, int rid);
        string validate(string uname, string pass);

        bool delete_Account(string uname);

        string search_Account(string uname);

        List<User> return_List();

        User update_Confirm(int id);

        void update_Account(User u);
    }
}
