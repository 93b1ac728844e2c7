/*
 * Defines three exception types that add no state of their own; each only passes an optional
 * message and inner exception to Exception, so callers tell failure kinds apart by the type they
 * catch. None derives from another, so catching CustomException does not catch the other two.
 */
using System;

namespace Common.Exceptions
{
    public class CustomException : Exception
    {
        public CustomException()
        {
        }


        public CustomException(string message)
            : base(message)
        {
        }

        public CustomException(string message, Exception innerException)
           : base(message, innerException)
        {
        }
    }

    public class NoInternetConnectionException : Exception
    {
        public NoInternetConnectionException()
        {
        }

        public NoInternetConnectionException(string message)
            : base(message)
        {
        }

        public NoInternetConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ServiceErrorException : Exception
    {
        public ServiceErrorException()
        {
        }

        public ServiceErrorException(string message)
            : base(message)
        {
        }

        public ServiceErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
