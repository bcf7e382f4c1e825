/*
 * Exception type carrying no message or data of its own.
 */
using System;
namespace MIVIREX.Exceptions
{
    public class SyntaxError : Exception
    {
        public SyntaxError()
        {

        }
    }

}
