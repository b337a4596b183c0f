// Stand-in for the query object of the OracleSugar and SQLiteSugar packages, which no registry
// serves: the members that the library's adapters call, shared by both engines' Queryable<T>.
// Every call adds to one QueryBuilder; Max and Min run the query.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace SugarEngine
{
    /// <summary>
    /// Every builder call changes the one QueryBuilder in Builder and returns the same object.
    /// Select hands that builder to a new Queryable over TResult, so the object that Select was
    /// called on still sees later calls. For both engines, Max and Min run the SQL on SQLite
    /// through that builder, where the Oracle package runs it on an Oracle server.
    /// </summary>
    public abstract class SugarQueryable<T, TJoin, TOrder>
        where TJoin : struct
        where TOrder : struct
    {
        internal readonly QueryBuilder Builder;

        protected SugarQueryable(QueryBuilder builder)
        {
            Builder = builder;
        }

        /// <summary>
        /// The join type's name is its SQL keyword: INNER, LEFT or RIGHT.
        /// </summary>
        public SugarQueryable<T, TJoin, TOrder> JoinTable<T2>(Expression<Func<T, T2, object>> expression, TJoin joinType)
        {
            Builder.Join(expression, joinType.ToString());
            return this;
        }

        public SugarQueryable<T, TJoin, TOrder> JoinTable<T2, T3>(Expression<Func<T, T2, T3, object>> expression, TJoin joinType)
        {
            Builder.Join(expression, joinType.ToString());
            return this;
        }

        public TResult Max<TResult>(string fieldName)
        {
            return Builder.Aggregate<TResult>("MAX", fieldName);
        }

        public TResult Min<TResult>(string fieldName)
        {
            return Builder.Aggregate<TResult>("MIN", fieldName);
        }

        public SugarQueryable<T, TJoin, TOrder> OrderBy<T2>(Expression<Func<T, T2, object>> expression, TOrder orderByType)
        {
            Builder.OrderBy(expression, orderByType.ToString().ToUpperInvariant());
            return this;
        }

        public SugarQueryable<TResult, TJoin, TOrder> Select<TResult>(string selectValue)
        {
            Builder.Select(selectValue);
            return Projection<TResult>();
        }

        public SugarQueryable<TResult, TJoin, TOrder> Select<TResult>(Expression<Func<T, TResult>> expression)
        {
            Builder.Select(expression);
            return Projection<TResult>();
        }

        public SugarQueryable<TResult, TJoin, TOrder> Select<T2, TResult>(Expression<Func<T, T2, TResult>> expression)
        {
            Builder.Select(expression);
            return Projection<TResult>();
        }

        public SugarQueryable<TResult, TJoin, TOrder> Select<T2, T3, TResult>(Expression<Func<T, T2, T3, TResult>> expression)
        {
            Builder.Select(expression);
            return Projection<TResult>();
        }

        public SugarQueryable<TResult, TJoin, TOrder> Select<T2, T3, T4, TResult>(Expression<Func<T, T2, T3, T4, TResult>> expression)
        {
            Builder.Select(expression);
            return Projection<TResult>();
        }

        public SugarQueryable<TResult, TJoin, TOrder> Select<T2, T3, T4, T5, TResult>(Expression<Func<T, T2, T3, T4, T5, TResult>> expression)
        {
            Builder.Select(expression);
            return Projection<TResult>();
        }

        public SugarQueryable<T, TJoin, TOrder> Where<T2>(Expression<Func<T, T2, bool>> expression)
        {
            Builder.Where(expression);
            return this;
        }

        public SugarQueryable<T, TJoin, TOrder> Where<T2>(string whereString, object whereObj)
        {
            Builder.Where(whereString, whereObj);
            return this;
        }

        public SugarQueryable<T, TJoin, TOrder> Where<T2, T3>(Expression<Func<T, T2, T3, bool>> expression)
        {
            Builder.Where(expression);
            return this;
        }

        public SugarQueryable<T, TJoin, TOrder> Where<T2, T3, T4>(Expression<Func<T, T2, T3, T4, bool>> expression)
        {
            Builder.Where(expression);
            return this;
        }

        public SugarQueryable<T, TJoin, TOrder> Where<T2, T3, T4, T5>(Expression<Func<T, T2, T3, T4, T5, bool>> expression)
        {
            Builder.Where(expression);
            return this;
        }

        /// <summary>
        /// The same engine's Queryable over TResult, carrying this query.
        /// </summary>
        private SugarQueryable<TResult, TJoin, TOrder> Projection<TResult>()
        {
            Type type = GetType().GetGenericTypeDefinition().MakeGenericType(typeof(TResult));
            return (SugarQueryable<TResult, TJoin, TOrder>)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { Builder }, null);
        }
    }
}
