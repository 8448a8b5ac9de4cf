/*
 * Exception the parser throws when a token arrives in an invalid order; it carries only a message.
 */
using System;

namespace com.callevio.joy.eip.LibScripter
{
    public class InvalidScriptFormatException : System.Exception
    {
        public InvalidScriptFormatException ( String message ) : base( message )
        {
        }
    }
}
