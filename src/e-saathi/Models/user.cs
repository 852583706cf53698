/*
 * Carries one user for UsersController.Get, where Id comes from the ID column and name and emailid
 * come from the username and email columns.
 */
using System.Web;

namespace e_saathi.Models
{
    public class user
    {
        private int ID;
        public int Id
        {
            get { return ID; }
            set { ID = value; }
        }
        private string username;
        public string name
        {
            get { return username; }
            set { username = value; }
        }
        private string email;
        public string emailid
        {
            get { return email; }
            set { email = value; }
        }
    }
}
