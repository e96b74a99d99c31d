using System;
using DownVideo.Properties;

namespace DownVideo
{
    /// <summary>
    /// Reads the program's settings by name from Settings.Default.
    /// </summary>
    internal class Config
    {
        /// <summary>
        /// An empty WorkingDirectory setting stands for the user's videos folder.
        /// </summary>
        public string GetWorkingDirectory()
        {
            string dir = Settings.Default.WorkingDirectory;
            if (dir.Length == 0)
                dir = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            return dir;
        }

        public string GetString(string name)
        {
            return (string)Settings.Default[name];
        }

        public bool GetBool(string name)
        {
            return (bool)Settings.Default[name];
        }
    }
}
