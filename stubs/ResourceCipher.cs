// Stand-in for the cipher of the program's hidden resources (README, "Stand-ins"):
// no decoder is written. Decrypt hands the bytes back unchanged, so the site table ships as
// plain XML.
static class ResourceCipher
{
    public static byte[] Decrypt(byte[] data, string key, bool flag)
    {
        return data;
    }
}
