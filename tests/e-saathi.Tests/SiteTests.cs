using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace e_saathi.Tests
{
    public class SiteTests
    {
        static readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        static void Sql(string sql)
        {
            using (SqlConnection con = new SqlConnection("Server=127.0.0.1;Database=saathi;User ID=saathi;Password=saathi"))
            {
                con.Open();
                new SqlCommand(sql, con).ExecuteNonQuery();
            }
        }

        [Fact]
        public async Task HomePageShowsHeading()
        {
            HttpResponseMessage response = await client.GetAsync("");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("<h1>e-saathi</h1>", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task UsersListsTheirRows()
        {
            Sql("INSERT INTO users (username, email) VALUES ('ravi', 'ravi@example.org')");
            Assert.Contains("\"name\":\"ravi\",\"emailid\":\"ravi@example.org\"", await client.GetStringAsync("api/users"));
        }

        [Fact]
        public async Task CatagoryListsItsRowsOrNone()
        {
            Sql("DELETE FROM categories");
            Assert.Equal("[]", await client.GetStringAsync("api/catagory"));
            Sql("INSERT INTO categories (CATAGORY_NAME) VALUES ('news')");
            Assert.Matches("^\\[{\"Id\":\\d+,\"catagory\":\"news\"}]$", await client.GetStringAsync("api/catagory"));
        }

        [Fact]
        public async Task PostIsCreatedAndListedNewestFirst()
        {
            Sql("INSERT INTO posts (CATAGORY, GROUP_NAME, POST_DATE, POSTED_BY, POST_URL, CREATED_DATE) VALUES ('old', 'g0', '2026-01-01', 'ravi', 'http://example.org/0', '2026-01-01')");
            string body = "{\"catagory\":\"news\",\"group\":\"g1\",\"postDate\":\"2026-12-01T10:00:00\",\"postedBy\":\"asha\",\"postUrl\":\"http://example.org/1\"}";
            HttpResponseMessage response = await client.PostAsync("api/post", new StringContent(body, Encoding.UTF8, "application/json"));
            Assert.Equal("1", await response.Content.ReadAsStringAsync());
            string list = await client.GetStringAsync("api/post");
            int created = list.IndexOf("{\"postDate\":\"2026-12-01T10:00:00\",\"postedBy\":\"asha\",\"postUrl\":\"http://example.org/1\",\"catagory\":\"news\",\"group\":\"g1\"");
            Assert.InRange(created, 0, list.IndexOf("\"catagory\":\"old\""));
            await client.PostAsync("api/post", new StringContent(body.Replace("\"catagory\":\"news\",", ""), Encoding.UTF8, "application/json"));
            Assert.Contains("\"postUrl\":\"http://example.org/1\",\"group\":\"g1\"", await client.GetStringAsync("api/post"));
        }
    }
}
