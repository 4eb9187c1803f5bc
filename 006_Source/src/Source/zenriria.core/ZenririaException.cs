/*
 * An exception that carries a ZenririaExceptionCode and the text shown for it.
 */
using System;
using Zenriria.Core.Enumeration;

namespace Zenriria.Core
{
    public class ZenririaException : Exception
    {
        public ZenririaExceptionCode Code { get; set; }

        public string ErrorMessage { get; set; }
    }
}
