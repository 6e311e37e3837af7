using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Base of the exceptions whose message is meant for the user.
    /// </summary>
    public class UserException : Exception
    {
        public UserException(String inMessage)
            : base(inMessage)
        { }
    }
}
