/*
 * Defines a fault, with optional message, that service code can raise for login failures.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace WCF.Exceptions
{
    [Serializable()]
    public class LoginException : FaultException
    {
        public LoginException() { }

        public LoginException(string message) : base(message) { }

        /// <summary>
        /// Lets serialization rebuild the fault from its stored data.
        /// </summary>
        protected LoginException(SerializationInfo info,
                    StreamingContext context) : base(info, context) { }
    }

}
