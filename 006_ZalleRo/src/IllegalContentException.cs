using System;

namespace ZalleRo
{
    /// <summary>
    /// A field that was read but holds a value that is not allowed, e.g. an amount with two dots.
    /// </summary>
    class IllegalContentException : Exception
    {
        public IllegalContentException(string message) : base(message)
        {
        }
    }
}
