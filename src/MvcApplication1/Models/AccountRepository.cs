using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace MvcApplication1.Models
{
    // all the account functions are stored in this class
    // create account, update account, delete account follow crud protocols


    public class AccountRepository : IAccountRepository
    {
        /// <summary>
        /// One context per repository instance. With the transient binding that means one per
        /// controller.
        /// </summary>
        CRCDBEntities db = new CRCDBEntities();
        User u = new User();

        //
        // check Username it will return true or false depending on if the username is unique or not

        public bool checkUsername(string uname)
        {
            try
            {

                // Single throws on no match or on duplicates, and the catch turns both into false.
                // So true means exactly one user has uname.
                User t = db.Users.Single(x => x.username.Equals(uname));
                if (t != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {

                return false;

            }
         
        }


        //
        // Validate username and passwrod will check if they are the correct credentials
        // will return the user profile which will determine what they can see.
        // if not correct it will return and invalid username or password
        //


        public string validate(string uname, string pass)
        {
          
            User u;
            // The same message covers an unknown user, a wrong password and an unknown role, so
            // the reply does not say which one failed.
            String message = "Invalid Username or password.";

            try {
                    // Single throws on no match or on duplicates. The catch keeps the failure
                    // message.
                    if (db.Users.Single(x => x.username.Equals(uname)) != null)
                    {
                        u = db.Users.Single(x => x.username.Equals(uname));
                        if (u.password.Equals(pass))
                        {
                            // These strings must match the role checks in the controllers: "admin"
                            // for 1, "teacher" for 2, "student" for 3.
                            if (u.RID == 1)
                            {
                                message = "admin";
                            }
                            else if (u.RID == 2)
                            {
                                message = "teacher";
                            }
                            else if (u.RID == 3)
                            {
                                message = "student";
                            }
                            else
                            {
                                message = "Invalid Username or password.";
                            }

                        }
                    }
            }
            catch
            {
                message = "Invalid Username or password.";
            }

            return message;
        }


        //
        // Creates accounts
        // the interface adds tuser as a teacher account or student account

        public void create_Account(string uname, string pass, string fname, string lname, string email, int rid)
        {


            User u = new User();

            // Only teacher (2) or student (3) can be created. Anything else, including 1, becomes
            // 2.
            if (rid != 2 && rid != 3)
            {
                rid = 2;
            }
            u.username = uname;
            u.password = pass;
            // Names and email are stored lowercased, while username and password are kept as
            // entered. A null fname, lname or email throws before anything is added.
            u.fname = fname.ToLower();
            u.lname = lname.ToLower();
            u.email = email.ToLower();
            u.RID = rid;
            db.Users.Add(u);


            db.SaveChanges();


        }


        //
        // This deletes accounts
        // find user by their username, then once the user is located the user is removed from the databse
        // make sure for try catch for error checking, if return false then it failed

        public bool delete_Account(string uname)
        {
            try
            {
                // SingleOrDefault gives null on no match and throws on duplicates. Both end as
                // false.
                User use = db.Users.SingleOrDefault(x => x.username.Equals(uname));
                if (use != null)
                {
                    db.Users.Remove(use);
                    db.SaveChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        //
        // This searches accounts, find user by their username, once located info is displayed that is all
        //


        public string search_Account(string uname)
        {
            string display;
            try
            {
                // With no match t is null, and reading it throws into the catch. Duplicates throw
                // too, so both show "not found".
                User t = db.Users.SingleOrDefault(x => x.username.Equals(uname));
                display = "User1:  [" + HttpUtility.HtmlEncode(t.username) + "] <br/> First name:  [" + HttpUtility.HtmlEncode(t.fname) + "]  <br/>Last name:  [" + HttpUtility.HtmlEncode(t.lname) + "]  <br/>Email:  [" + HttpUtility.HtmlEncode(t.email) + "]<br/>  Role:  [" + t.Role.name + "]";
            }
            catch
            {
                display = "[Record not Found]";
            }

            return display;
        }

        //
        // This sends a list of all accounts in the system for an admin to view accounts in order to 
        // delete or update accounts 

        public List<User> return_List()
        {
            // Loads every user in one query.
            return db.Users.ToList();
         
        }



        //
        // update_Confirm, is the function called before updating takes place, this will confirm what user will be updated


        public User update_Confirm(int id)
        {
            // Null when no user has this id.
            User user = db.Users.SingleOrDefault(x => x.Id == id);
            return user;
        }

        //
        //  this function will update User data, the user is located via id in the datbase
        //  that is how the user and be updated
        //


        public void update_Account(User u)
        {
           
            // First throws InvalidOperationException when no user has this id, and the exception
            // propagates to the controller.
            User user = db.Users.First(x => x.Id == u.Id);
            if (user != null)
            {
                user.username = u.username;
                user.password = u.password;
                // Lowercased the same way as in create_Account, so fname, lname and email must be
                // non-null.
                user.fname = u.fname.ToLower();
                user.lname = u.lname.ToLower();
                user.email = u.email.ToLower();
                user.RID = u.RID;
                db.SaveChanges();
            }
        }
    }
}
