/*
 * Turns a key into an index in a shared ImageList, and downloads images that are missing in the
 * background. GetIconIndex returns the stored index when the key is already present. Otherwise it
 * starts a download and returns 0 at once. The completion handler decodes the bytes as an Icon, or
 * as a Bitmap if that fails. It stores the image under the URL's host and then raises iconLoaded
 * with that host and the new index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DownVideo;

sealed class IconCache
{
    private ImageList images;
    private IconLoadedHandler iconLoaded;

    public IconCache(ImageList value)
    {
        images = value;
    }

    /// <summary>
    /// Synchronized locks on the instance, so adds and removes from different threads cannot lose a
    /// delegate.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddIconLoaded(IconLoadedHandler value)
    {
        iconLoaded += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveIconLoaded(IconLoadedHandler value)
    {
        iconLoaded -= value;
    }

    public int GetIconIndex(string image)
    {
        if (images.Images.ContainsKey(image))
            return images.Images.IndexOfKey(image);

        WebClientEx webClient = new WebClientEx();
        webClient.DownloadDataCompleted += new DownloadDataHandler(OnDownloadDataCompleted);
        Uri url = new Uri(StringLookup.Get(1943599766) + image + StringLookup.Get(1943581505));
        // The client and URL travel as user state so the handler can unsubscribe from the right
        // client and take the host as the image key.
        object[] parameters = new object[] { webClient, url };
        webClient.DownloadDataAsync(url, parameters);

        // Index 0 is returned before the image exists; the real index arrives later through
        // iconLoaded.
        return 0;
    }

    private void OnDownloadDataCompleted(object sender, DownloadDataResult e)
    {
        object[] parameters = (object[])e.UserState;
        WebClientEx webClient = (WebClientEx)parameters[0];
        Uri url = (Uri)parameters[1];
        string siteName = url.Host;
        byte[] resultData;

        // Unsubscribing by a new delegate works because delegate equality compares target and
        // method.
        webClient.DownloadDataCompleted -= new DownloadDataHandler(OnDownloadDataCompleted);

        if (e.Cancelled)
            return;

        if (e.Error != null)
            return;

        resultData = e.GetResult();
        System.IO.MemoryStream ms = new System.IO.MemoryStream(resultData);
        try
        {
            Icon tmpIcon = new Icon(ms);
            images.Images.Add(siteName, tmpIcon);

            int index = images.Images.IndexOfKey(siteName);

            if (iconLoaded != null)
                iconLoaded(siteName, index);
        }
        catch (Exception)
        {
            try
            {
                // The failed Icon attempt may have moved the stream, so it is rewound before the
                // Bitmap attempt; if both fail the image is silently dropped.
                ms.Position = 0;
                Bitmap tmpImg = new Bitmap(ms);
                images.Images.Add(siteName, tmpImg);

                int index = images.Images.IndexOfKey(siteName);

                if (iconLoaded != null)
                    iconLoaded(siteName, index);
            }
            catch (Exception) { }
        }

        ms.Close();
    }
}
