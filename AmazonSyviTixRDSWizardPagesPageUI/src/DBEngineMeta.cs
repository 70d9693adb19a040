namespace Amazon.SyviTix.RDS
{
    /// <summary>
    /// What the launch wizard needs to know of one RDS database engine.
    /// </summary>
    public class DBEngineMeta
    {
        /// <summary>
        /// True for a MySQL engine.
        /// </summary>
        public bool IsMySql { get; set; }

        /// <summary>
        /// True for an Oracle engine.
        /// </summary>
        public bool IsOracle { get; set; }

        /// <summary>
        /// The port that the engine listens on by default.
        /// </summary>
        public int DefaultPort { get; set; }

        /// <summary>
        /// The lowest port that the engine accepts.
        /// </summary>
        public int MinPort { get; set; }

        /// <summary>
        /// The highest port that the engine accepts.
        /// </summary>
        public int MaxPort { get; set; }
    }
}
