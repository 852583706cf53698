/*
 * Carries one category, serialized as Id and catagory, which CatagoryController fills from the ID
 * and CATAGORY_NAME columns.
 */
using System.Web;

namespace e_saathi.Models
{
    public class Catagory
    {
        private int ID;
        public int Id
        {
            get { return ID; }
            set { ID = value; }
        }
        private string Catagory_name;
        public string catagory
        {
            get { return Catagory_name; }
            set { Catagory_name = value; }
        }
    }
}
