namespace utils
{
    public class entities
    {
        public string userTable = "users";
        public string userCatagories = "categories";
        public string postTable = "posts";
    }
}
