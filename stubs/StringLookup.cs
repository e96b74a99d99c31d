// Stand-in for the program's hidden-text table (README, "Stand-ins"): the texts
// are not decoded here. Get answers the id's own digits, as a table answers a missing entry
// with its key.
static class StringLookup
{
    public static string Get(int id)
    {
        return id.ToString();
    }
}
