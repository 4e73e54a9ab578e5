/*
 * Exception type with only a parameterless constructor and no custom message.
 */
using System;

public class MaxLimitReachedException : Exception
{
    public MaxLimitReachedException()
        : base()
    {

    }
}
