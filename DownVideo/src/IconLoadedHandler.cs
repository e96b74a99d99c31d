/// <summary>
/// Raised by IconCache when the icon of a site has been added to its ImageList at that index.
/// </summary>
delegate void IconLoadedHandler(string siteName, int index);
