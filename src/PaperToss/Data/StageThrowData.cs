namespace PaperToss.Data
{
    /// <summary>
    /// Throw counts of a stage, or of a level when stages are added up: ended counts every finished
    /// throw, so misses are ended minus hits.
    /// </summary>
    public struct StageThrowData
    {
        public int hits;
        public int ended;
        public int rebounds;

        public int Missed => ended - hits;

        public void Reset()
        {
            hits = 0;
            ended = 0;
            rebounds = 0;
        }

        public void Add(StageThrowData other)
        {
            hits += other.hits;
            ended += other.ended;
            rebounds += other.rebounds;
        }
    }
}
