namespace GarvaVia
{
    /// <summary>
    /// Values the pages share: the API's address, the signed-in user and the ids chosen last.
    /// </summary>
    public static class publicValues
    {
        /// <summary>
        /// Base address of the tracking API; every page builds its URLs from it, over HTTPS.
        /// </summary>
        public static string ApiUrl = "https://tracking-api.example/api/";

        public static int myCategID;
        public static int CenterID;

        /// <summary>
        /// The signed-in user's email, set by the master pages when they open.
        /// </summary>
        public static string Current_user_Name { get; set; }

        public static string getmyCurrent_user_Name()
        {
            return Current_user_Name;
        }

        public static void setmyCurrent_user_Name(string userName)
        {
            Current_user_Name = userName;
        }
    }
}
