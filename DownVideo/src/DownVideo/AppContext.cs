namespace DownVideo
{
    /// <summary>
    /// The program's single context: it holds the settings that the other classes read.
    /// </summary>
    internal class AppContext
    {
        private static AppContext m_Instance = new AppContext();

        private Config m_Config = new Config();

        public static AppContext GetInstance()
        {
            return m_Instance;
        }

        public Config Config
        {
            get { return m_Config; }
        }
    }
}
