// Stand-in for the vendor web application's settings (FendaVan.WebPluginFramework.Wpf.Settings).
namespace FendaVan.WebPluginFramework.Wpf
{
    /// <summary>Settings of the web application, set by the host.</summary>
    public static class Settings
    {
        private static string queryDB = "mongodb://127.0.0.1/Sale";

        /// <summary>Connection string of the query (MongoDB) database; by default database Sale on this machine.</summary>
        public static string QueryDBConnectionString
        {
            get { return queryDB; }
            set { queryDB = value; }
        }
    }
}
