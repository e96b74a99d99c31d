using System.Resources;

namespace DownVideo
{
    /// <summary>
    /// The program's texts, from its string resource (Localizer.resx).
    /// </summary>
    internal class Localizer
    {
        private static Localizer m_Instance = new Localizer();

        private ResourceManager m_Texts = new ResourceManager(typeof(Localizer));

        public static Localizer GetInstance()
        {
            return m_Instance;
        }

        public string GetText(string key)
        {
            return m_Texts.GetString(key);
        }

        /// <summary>
        /// A text the resource has no entry for is answered unchanged.
        /// </summary>
        public string Translate(string text)
        {
            string translated = m_Texts.GetString(text);
            if (translated != null)
                return translated;
            else
                return text;
        }
    }
}
