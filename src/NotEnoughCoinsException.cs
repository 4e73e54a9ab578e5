using System;

/// <summary>
/// Thrown when a stake is larger than the balance.
/// </summary>
public class NotEnoughCoinsException : Exception
{
    public NotEnoughCoinsException()
        : base()
    {

    }
}
