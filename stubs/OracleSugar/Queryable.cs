// Stand-in for the query object and enums of the OracleSugar package. There is no Oracle server
// here, so it runs its SQL on the SQLite database that its connection string names. Its
// parameters take the ':' prefix.
// The enums keep the names and values of SqlSugarRepository's, since the adapters cast by value.
using SugarEngine;

namespace OracleSugar
{
    public enum JoinType
    {
        INNER,
        LEFT,
        RIGHT
    }

    public enum OrderByType
    {
        asc,
        desc
    }

    public class Queryable<T> : SugarQueryable<T, JoinType, OrderByType>
    {
        public Queryable(string connectionString)
            : base(new QueryBuilder(connectionString, ':', typeof(T).Name))
        {
        }

        internal Queryable(QueryBuilder builder)
            : base(builder)
        {
        }
    }
}
