using System;

namespace RalleTia
{
    /// <summary>
    /// Raised by InsertObject when the object can not be put into the slide.
    /// </summary>
    public class InsertObjectException : Exception
    {
        /// <summary>
        /// Full detail, such as inner exception text or missing paths; Message of the base class is
        /// never set.
        /// </summary>
        public string Description;
        /// <summary>
        /// Short text shown to the user.
        /// </summary>
        public string CustomMessage;
    }
}
