/*
 * Serves the category list over GET api/catagory by reading every row that saathidata returns from
 * the categories table and mapping each row to a Catagory model.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Data.SqlClient;
using utils;
using e_saathi.Models;
using utils.entity;

namespace e_saathi.Controllers
{
    public class CatagoryController : ApiController
    {

        public List<Catagory> Get()
        {
            saathidata data = new saathidata();
            List<Catagory> result = new List<Catagory>();
            utils.entities ent = new utils.entities();
            SqlConnection sqlCon = data.connectDb();
            SqlDataReader rdr = data.selectData(sqlCon,ent.userCatagories,false,null);
            if (rdr.HasRows)
            {
                while (rdr.Read())
                {
                    Catagory retCatagory = new Catagory();
                    // Hard casts require ID and CATAGORY_NAME to be non-NULL, because a database
                    // NULL would throw InvalidCastException partway through the loop.
                    retCatagory.Id = (int)rdr["ID"];
                    retCatagory.catagory = (string)rdr["CATAGORY_NAME"];
                    result.Add(retCatagory);
                }
            }
            else
            {
                Console.WriteLine("No rows found.");
            }
            // The reader is closed before its connection, and an empty table still reaches this
            // point and returns an empty list.
            rdr.Close();
            sqlCon.Close();
            return result;
        }
    }
}
