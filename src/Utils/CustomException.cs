using System;

namespace Utils
{
    /// <summary>
    /// Exception dont le message est destiné à l'utilisateur.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string message)
            : base(message)
        {
        }
    }
}
