/*
 * Raised by CLCommand when a required flag or its value is missing.
 */
using System;

namespace MasterPackager.CLBase
{
    public class UnsupportedCLArgException : Exception
    {
        public UnsupportedCLArgException(string message) : base(message)
        {
        }
    }
}
