using System;

namespace solvaRia
{
    /// <summary>
    /// A read that is waiting for its reply: the type asked for, its time and how often it was sent.
    /// </summary>
    public class ReadCommand
    {
        public cmDataType type;
        public DateTime time;
        public int tries;
    }
}
