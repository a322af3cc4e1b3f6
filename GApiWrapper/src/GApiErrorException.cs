/*
 * Exception type whose message is the given error description.
 */
using System;
using GApiWrapper;



namespace GApiWrapper
{
    public class GApiErrorException : Exception
    {
        public GApiErrorException(string errorDescription) : base(errorDescription)
        {
        }
    }
}
