using System;

namespace ZalleRo
{
    /// <summary>
    /// An input line or a format setting that cannot be read; the message tells the field.
    /// </summary>
    class InputMalformattedException : Exception
    {
        public InputMalformattedException(string message) : base(message)
        {
        }
    }
}
