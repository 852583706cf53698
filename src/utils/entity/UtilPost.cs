using System;

namespace utils.entity
{
    public class UtilPost
    {
        private string CATAGORY;
        public string catagory
        {
            get { return CATAGORY; }
            set { CATAGORY = value; }
        }
        private string GROUP_NAME;
        public string group
        {
            get { return GROUP_NAME; }
            set { GROUP_NAME = value; }
        }
        private DateTime POST_DATE;
        public DateTime postDate
        {
            get { return POST_DATE; }
            set { POST_DATE = value; }
        }
        private string POSTED_BY;
        public string postedBy
        {
            get { return POSTED_BY; }
            set { POSTED_BY = value; }
        }
        private string POST_URL;
        public string postUrl
        {
            get { return POST_URL; }
            set { POST_URL = value; }
        }
    }
}
