using System;
using System.Configuration;
using System.Data.SqlClient;
using utils.entity;

namespace utils
{
    public class saathidata
    {
        public SqlConnection connectDb()
        {
            SqlConnection sqlCon = new SqlConnection(ConfigurationManager.ConnectionStrings["saathi"].ConnectionString);
            sqlCon.Open();
            return sqlCon;
        }

        public SqlDataReader selectData(SqlConnection sqlCon, string table, bool ordered, string column)
        {
            string sql = "SELECT * FROM " + table;
            if (ordered)
            {
                sql += " ORDER BY " + column + " DESC";
            }
            return new SqlCommand(sql, sqlCon).ExecuteReader();
        }

        public int insertPostData(SqlConnection sqlCon, UtilPost post)
        {
            SqlCommand cmd = new SqlCommand("INSERT INTO " + new entities().postTable + " (CATAGORY, GROUP_NAME, POST_DATE, POSTED_BY, POST_URL) VALUES (@catagory, @group, @postDate, @postedBy, @postUrl)", sqlCon);
            cmd.Parameters.AddWithValue("@catagory", (object)post.catagory ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@group", (object)post.group ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@postDate", post.postDate);
            cmd.Parameters.AddWithValue("@postedBy", (object)post.postedBy ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@postUrl", (object)post.postUrl ?? DBNull.Value);
            return cmd.ExecuteNonQuery();
        }
    }
}
