/*
 * Loads a gzip-compressed assembly from disk, then decrypts an XML settings document from that
 * assembly's embedded resources and answers per-site lookups from it. Each site is a child element
 * of the root Sites element, and the element's name is the site id that every getter takes.
 * GetSite maps a host name to that id. GetHandler picks the static GetFlv_ method that
 * DownloadVideo calls by reflection on the loaded assembly's SitesLib.Webs type. The assembly must
 * load before the resource can be read. If loading fails, the document stays empty, so lookups
 * return empty strings, null lists or empty lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;

namespace DownVideo
{
    public class Sites
    {
        public enum SiteKind
        {
            Video
        }

        /// <summary>
        /// Settings document. It stays an empty XmlDocument when the assembly cannot be loaded, so
        /// every SelectSingleNode in this class then returns null.
        /// </summary>
        private XmlDocument m_SitesDoc;

        /// <summary>
        /// Assembly built from the decompressed file bytes. It supplies both the sitesl.dat
        /// resource and the Webs type.
        /// </summary>
        private Assembly m_SitesLib;
        /// <summary>
        /// Null if the loaded assembly has no SitesLib.Webs type. It also stays null when every
        /// load attempt fails, so DownloadVideo then throws inside its try and returns an empty
        /// string.
        /// </summary>
        private Type m_Webs;

        /// <summary>
        /// Makes three load attempts: the working-directory file, the same path again after a
        /// pause, and then the copy in the application's startup folder.
        /// </summary>
        internal Sites()
        {
            try
            {
                LoadWebs(false);
            }
            catch
            {
                // Waits 1.5 seconds before retrying the same path choice.
                System.Threading.Thread.Sleep(1500);
                try
                {
                    LoadWebs(false);
                }
                catch
                {
                    try
                    {
                        // The last attempt ignores any copy in the working directory.
                        LoadWebs(true);
                    }
                    catch 
                    {
                        // From here m_SitesLib is null and the resource step below is skipped. The
                        // instance still exists and answers every lookup as "not found".
                        MessageBox.Show("Error interno, no se puede obtener la información de los sitios", "Error interno", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_SitesDoc = new XmlDocument();
                        return;
                    }
                }
            }
            Console.WriteLine("Sites library loaded");
            m_SitesDoc = new XmlDocument();
            // load info file (sitesl.dat)
            System.IO.Stream s = m_SitesLib.GetManifestResourceStream("DownVideo.Resources.sitesl.dat");
            // Reads the whole resource into memory, because the cipher works on a byte array.
            byte[] im = new byte[s.Length];
            s.Read(im, 0, (int)s.Length);
            s.Close();
            byte[] dm = ResourceCipher.Decrypt(im, "RESOURCE_KEY_PLACEHOLDER", false);
            System.IO.MemoryStream ms = new System.IO.MemoryStream(dm);
            // The decrypted bytes must be well-formed XML with a Sites root, or the XPath lookups
            // below find nothing.
            m_SitesDoc.Load(ms);
            ms.Close();
        }

        /// <summary>
        /// Created by the static initializer, so the load sequence above runs once, when Sites is
        /// first used.
        /// </summary>
        private static Sites m_Instance = new Sites();


        public static Sites Instance
        {
            get { return Sites.m_Instance; }
        }
        

        /// <summary>
        /// Reads the file, skips an 8-byte header, gunzips the rest into an oversized buffer, trims
        /// it to the bytes actually produced and loads that as an assembly. With forcelocal false,
        /// the working-directory copy wins when it exists.
        /// </summary>
        internal void LoadWebs(bool forcelocal)
        {
            byte[] library;
            string root = AppContext.GetInstance().Config.GetWorkingDirectory();
            string filename = Path.Combine(root, "accesoweb.npm");
            string localendpath = Path.Combine(Application.StartupPath, "accesoweb.npm");
            if (forcelocal || !System.IO.File.Exists(filename))
            {
                filename = localendpath;
            }
            System.IO.FileStream fs = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            // The gzip stream begins after these 8 bytes, so the decompressor has to start at
            // offset 8.
            fs.Seek(8, System.IO.SeekOrigin.Begin);

            // Room is 20 times the file size, header included. For example, a 50,000-byte file
            // gives a 1,000,000-byte buffer.
            byte[] decompressed = new byte[fs.Length * 20];
            int decompressedWritePos = 0;

            using (GZipStream gstream = new GZipStream(fs, CompressionMode.Decompress, false))
            {
                while (true)
                {
                    // Appends up to 1000 bytes at the current write offset. A read of 0 marks the
                    // end of the compressed data.
                    int r = gstream.Read(decompressed, decompressedWritePos, 1000);
                    if (r == 0)
                    {
                        break;
                    }
                    decompressedWritePos += r;
                }
            }

            // Copies exactly decompressedWritePos bytes, so the unused tail of the buffer is not
            // passed to Assembly.Load.
            library = new byte[decompressedWritePos];
            Buffer.BlockCopy(decompressed, 0, library, 0, decompressedWritePos);

            fs.Close();
            m_SitesLib = System.Reflection.Assembly.Load(library);
            m_Webs = m_SitesLib.GetType("SitesLib.Webs");
        }

        /// <summary>
        /// For a site whose Handler text is "Abc", this calls Webs.GetFlv_Abc(wc, pageUrl,
        /// fileName). The handler can replace fileName through its ref parameter. Any failure gives
        /// an empty string, for example a missing handler or an empty Handler that yields
        /// "GetFlv_".
        /// </summary>
        internal string DownloadVideo(WebClientEx wc, string siteId, string pageUrl, ref string fileName)
        {
            string methodName = "GetFlv_" + GetHandler(siteId);
            object[] parameters = new object[] { wc, pageUrl, fileName };
            try
            {
                object oRet = m_Webs.InvokeMember(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, parameters);
                // InvokeMember copies by-ref arguments back into the parameters array, so the
                // handler's new file name is read from slot 2.
                fileName = (string)parameters[2];
                return (string)oRet;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Every single-value getter follows this pattern: the XPath /Sites/{id}/{Element} takes
        /// the first match and returns its text, or an empty string when the site or element is
        /// absent. The id goes into the XPath verbatim, so it must be a valid element name.
        /// </summary>
        public string GetHandler(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/Handler");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetPageRegEx1(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/PageRegEx1");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetPageRegEx2(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/PageRegEx2");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetPageSubstitution(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/PageSubstitution");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        /// <summary>
        /// Collects the text of each child with non-empty text. An element holding only text has
        /// one text child node, so the first branch returns that text. Returns null, not an empty
        /// list, when nothing is found, so callers must check for null.
        /// </summary>
        public List<string> GetEmbedRegEx(string strSiteId)
        {
            List<string> sList = new List<string>();
            XmlNode oEmbedNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/EmbedRegEx");
            if (oEmbedNode != null)
            {
                if (oEmbedNode.ChildNodes.Count > 0 )
                {
                    foreach (XmlNode o in oEmbedNode.ChildNodes)
                    {
                        if (o.InnerText.Length > 0)
                            sList.Add(o.InnerText);
                    }
                }
                else if (oEmbedNode.InnerText.Length > 0)
                {
                    sList.Add(oEmbedNode.InnerText);
                }
            }
            if (sList.Count > 0)
                return sList;
            else
                return null;
        }

        public string GetEmbedSubstitution(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/EmbedSubstitution");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetEmbedSubstDirectDl(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/EmbedSubstDirectDl");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetGetURLRegEx(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/GetURLRegEx");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetGetURL(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/GetURL");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetTitleRegEx(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/TitleRegEx");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetPostUrl(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/PostUrl");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetPostData(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/PostData");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads the AuthD element.
        /// </summary>
        public string GetAuth(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/AuthD");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetAuthData(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/AuthData");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        internal string GetSite(string hostname)
        {
            hostname = hostname.ToLower();
            string origname = hostname;
            if (hostname.Split('.').Length > 2)
                hostname = hostname.Substring(hostname.IndexOf('.') + 1);
            string exp1 = "/Sites/*[@name";
            string exp2 = "/Sites/*[@name";
            exp1 = exp1 + "=\"" + hostname + "\" or contains(\"" + hostname + "\", @name)]";
            exp2 = exp2 + "=\"" + origname + "\" or contains(\"" + origname + "\", @name)]";
            XmlNode o = m_SitesDoc.SelectSingleNode(exp1);
            if (o == null)
            {
                o = m_SitesDoc.SelectSingleNode(exp2);
            }
            if (o == null)
            {
                // Only reached when neither XPath matched. It returns on the first element whose
                // name appears in the host, e.g. a site element named "example" matches
                // "video.example.com".
                XmlNodeList oList = m_SitesDoc.SelectNodes("/Sites/*[host]");
                foreach (XmlNode n in oList)
                {
                    if (hostname.Contains(n.Name))
                        return n.Name;
                }
            }
            if (o == null)
            {
                XmlNodeList oList = m_SitesDoc.SelectNodes("/Sites/*[@hostre]");
                foreach (XmlNode n in oList)
                {
                    // A new Regex is compiled for each candidate element on every call.
                    System.Text.RegularExpressions.Regex oRegEx = new System.Text.RegularExpressions.Regex(n.Attributes["hostre"].Value);
                    if (oRegEx.Match(hostname).Success)
                        return n.Name;
                }
            }
            if (o != null)
                return o.Name;
            else
                return string.Empty;
        }

        /// <summary>
        /// Lists, in document order, the sites that have a searcher child carrying a type
        /// attribute. The list is empty when none do.
        /// </summary>
        internal List<string> GetSitesList()
        {
            List<string> lista = new List<string>();
            XmlNodeList o1 = m_SitesDoc.SelectNodes("/Sites/*[searcher/@type]");
            foreach (XmlNode n in o1)
            {
                lista.Add(n.Name);
            }
            return lista;
        }

        public string GetSearcherUrl(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/searcher/urlsearch");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetSearcherItemRegEx(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/searcher/itemre");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }

        public string GetSearcherDetailRegEx(string strSiteId)
        {
            XmlNode oNode = m_SitesDoc.SelectSingleNode("/Sites/" + strSiteId + "/searcher/detailre");
            if (oNode != null)
                return oNode.InnerText;
            else
                return string.Empty;
        }
    }
}
