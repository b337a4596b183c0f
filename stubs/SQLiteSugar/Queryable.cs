// Stand-in for the query object and enums of the SQLiteSugar package. Its parameters take the
// '@' prefix.
// The enums keep the names and values of SqlSugarRepository's, since the adapters cast by value.
using SugarEngine;

namespace SQLiteSugar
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
            : base(new QueryBuilder(connectionString, '@', typeof(T).Name))
        {
        }

        internal Queryable(QueryBuilder builder)
            : base(builder)
        {
        }
    }
}
