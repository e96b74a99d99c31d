// Stand-in for the cipher of the program's hidden resources (shared/DESIGN.md, "Hidden texts"):
// no decoder is written. Decrypt hands the bytes back unchanged, so the site table ships as
// plain XML.
static class ResourceCipher
{
    public static byte[] Decrypt(byte[] data, string key, bool flag)
    {
        return data;
    }
}
