/*
 * An exception whose Message is always a fixed text from StringLookup.
 */
using System;

sealed class SiteLookupException : Exception
{
    public override string Message
    {
        get { return StringLookup.Get(1943584424); }
    }
}
