using System.Collections.Generic;

namespace Amazon.SyviTix.RDS
{
    /// <summary>
    /// What the launch wizard needs to know of the RDS database engines.
    /// </summary>
    public class RDSServiceMeta
    {
        const int MIN_PORT = 1150;
        const int MAX_PORT = 65535;

        static readonly RDSServiceMeta _instance = new RDSServiceMeta();

        readonly Dictionary<string, DBEngineMeta> _engines = new Dictionary<string, DBEngineMeta>();

        RDSServiceMeta()
        {
            this.AddEngines(new DBEngineMeta { IsMySql = true, DefaultPort = 3306 }, "mysql");
            this.AddEngines(new DBEngineMeta { IsOracle = true, DefaultPort = 1521 }, "oracle-se1", "oracle-se", "oracle-ee");
            this.AddEngines(new DBEngineMeta { DefaultPort = 1433 }, "sqlserver-ee", "sqlserver-se", "sqlserver-ex", "sqlserver-web");
        }

        /// <summary>
        /// The one shared instance.
        /// </summary>
        public static RDSServiceMeta Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns the meta of an engine by its RDS name, such as "mysql" or "oracle-se1".
        /// </summary>
        public DBEngineMeta MetaForEngine(string engine)
        {
            return this._engines[engine];
        }

        void AddEngines(DBEngineMeta meta, params string[] engines)
        {
            meta.MinPort = MIN_PORT;
            meta.MaxPort = MAX_PORT;
            foreach (string engine in engines)
            {
                this._engines.Add(engine, meta);
            }
        }
    }
}
