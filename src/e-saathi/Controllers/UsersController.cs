/*
 * Returns all users over GET api/users by reading the user table through saathidata and copying
 * each row's ID, username and email into a user model.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Data.SqlClient;
using utils;
using e_saathi.Models;

namespace e_saathi.Controllers
{
    public class UsersController : ApiController
    {

        public List<user> Get()
        {
            saathidata data = new saathidata();
            List<user> result = new List<user>();
            utils.entities ent = new utils.entities();
            SqlConnection sqlCon = data.connectDb();
            // Each request opens a fresh connection, which is closed after the reader at the end
            // of the method.
            SqlDataReader rdr = data.selectData(sqlCon,ent.userTable,false,null);
            if (rdr.HasRows)
            {
                while (rdr.Read())
                {
                    user retUser = new user();
                    retUser.Id = (int)rdr["ID"];
                    // The columns are read by the names username and email, and the hard casts
                    // need both to be non-NULL.
                    retUser.name = (string)rdr["username"];
                    retUser.emailid = (string)rdr["email"];
                    result.Add(retUser);
                }
            }
            else
            {
                Console.WriteLine("No rows found.");
            }
            rdr.Close();
            sqlCon.Close();
            return result;
        }

        // POST api/users
        public void Post([FromBody]string value)
        {
        }

        // PUT api/users/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/users/5
        public void Delete(int id)
        {
        }
    }
}
