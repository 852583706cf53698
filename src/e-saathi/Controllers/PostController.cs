/*
 * Stores and lists posts. Post copies the JSON body into a UtilPost and hands it to
 * saathidata.insertPostData, while Get reads the post table through saathidata.selectData and maps
 * each row back to a Post model. Each call opens its own connection and closes it before
 * returning.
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
    public class PostController : ApiController
    {
        [HttpPost]
        public int Post(Post model)
        {
            saathidata data = new saathidata();
            
            SqlConnection sqlCon = data.connectDb();
            int status;
            utils.entity.UtilPost post = new UtilPost();

            post.catagory = model.catagory;
            post.postDate = model.postDate;
            post.postedBy = model.postedBy;
            post.postUrl = model.postUrl;
            post.group = model.group;
            // Id and createdDate are not copied, so any values the client sends for them are
            // dropped; the integer that insertPostData returns is passed straight back to the
            // client.
            status = data.insertPostData(sqlCon ,post);

            sqlCon.Close();

            return status;
            

        }
        public List<Post> Get()
        {
            saathidata data = new saathidata();
            List<Post> result = new List<Post>();
            utils.entities ent = new utils.entities();
            SqlConnection sqlCon = data.connectDb();

            SqlDataReader rdr = data.selectData(sqlCon, ent.postTable, true, "CREATED_DATE");

            if (rdr.HasRows)
            {
                while (rdr.Read())
                {
                    Post retPost = new Post();
                    retPost.Id = (int)rdr["ID"];
                    // Using as string turns a database NULL into null, while the hard casts on ID
                    // and POST_DATE need those columns to be non-NULL.
                    retPost.catagory = rdr["CATAGORY"] as string;
                    retPost.group = rdr["GROUP_NAME"] as string;
                    retPost.postDate = (DateTime)rdr["POST_DATE"];
                    retPost.postedBy = rdr["POSTED_BY"] as string;
                    retPost.postUrl = rdr["POST_URL"] as string;
                    // createdDate is sent as text through ToString, so its format follows the
                    // server culture, and a NULL column becomes an empty string.
                    retPost.createdDate = rdr["CREATED_DATE"].ToString();
                    result.Add(retPost);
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
    }
}
