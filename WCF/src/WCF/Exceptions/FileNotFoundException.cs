/*
 * Defines a fault exception for a missing file, with the usual three constructors, including the
 * protected one used during deserialization.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace WCF.Exceptions
{
    [Serializable]
    public class FileNotFoundException : FaultException
    {
        public FileNotFoundException()
        {
        }

        public FileNotFoundException(string message) : base(message)
        {
        }

        protected FileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
