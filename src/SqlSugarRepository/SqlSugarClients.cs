using SqlSugar;

namespace SqlSugarRepository
{
    /// <summary>
    /// A database client, known by the engine it talks to.
    /// </summary>
    public interface ISqlSugarClient
    {
        DbType DbType { get; }
    }

    /// <summary>
    /// Repository over one client.
    /// </summary>
    public class DbRepository
    {
        internal ISqlSugarClient _Db;

        public DbRepository(ISqlSugarClient db)
        {
            _Db = db;
        }
    }

    internal class SqlServerClient : ISqlSugarClient
    {
        public DbType DbType => DbType.SqlServer;
    }

    internal class SqlSugarClientAdapter : ISqlSugarClient
    {
        public DbType DbType => DbType.MySql;
    }

    /// <summary>
    /// SQLite client; its queries go through SugarQueryableWrapper.
    /// </summary>
    internal class SqliteClient : ISqlSugarClient
    {
        private readonly string connectionString;

        public SqliteClient(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DbType DbType => DbType.Sqlite;

        public ISugarQueryable<T> Queryable<T>()
        {
            return new QueryWrappers.SugarQueryableWrapper<T>() { QueryableCore = new SQLiteSugar.Queryable<T>(connectionString) };
        }
    }

    /// <summary>
    /// Oracle client; its queries go through SugarQueryableAdapter.
    /// </summary>
    internal class OracleClient : ISqlSugarClient
    {
        private readonly string connectionString;

        public OracleClient(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DbType DbType => DbType.Oracle;

        public ISugarQueryable<T> Queryable<T>()
        {
            return new App.Querying.SugarQueryableAdapter<T>() { QueryableCore = new OracleSugar.Queryable<T>(connectionString) };
        }
    }
}
