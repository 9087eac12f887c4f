/*
 * Holds one shared settings object: the first call to GetInstatnce fills it from the application
 * settings, and every later call returns that same object without reading the file again.
 */
using System.Configuration;

namespace LorleVex
{
    /// <summary>
    /// Connection settings of the base database, read once from the program's settings file.
    /// </summary>
    public class ConfigInfo
    {
        private static ConfigInfo _instance;

        public string Server;
        public string Database;
        public string User;
        public string Password;

        public static ConfigInfo GetInstatnce()
        {
            if (_instance == null)
            {
                _instance = new ConfigInfo();
                // A key that is missing from appSettings leaves its field null.
                _instance.Server = ConfigurationManager.AppSettings["Server"];
                _instance.Database = ConfigurationManager.AppSettings["Database"];
                _instance.User = ConfigurationManager.AppSettings["User"];
                _instance.Password = ConfigurationManager.AppSettings["Password"];
            }
            return _instance;
        }
    }
}
