namespace PaperToss.Consts
{
    /// <summary>
    /// Throw counts of an XFromYAttempts stage: the hits required, the hits and throws so far, and
    /// the throws available.
    /// </summary>
    public struct AttemptStateUpdate
    {
        public int required;
        public int hitted;
        public int throwed;
        public int allThrows;

        /// <summary>
        /// The stage's targets, before any throw.
        /// </summary>
        public AttemptStateUpdate(int required, int allThrows) : this(required, 0, 0, allThrows)
        {
        }

        public AttemptStateUpdate(int required, int hitted, int throwed, int allThrows)
        {
            this.required = required;
            this.hitted = hitted;
            this.throwed = throwed;
            this.allThrows = allThrows;
        }
    }
}
