using System;
using System.Linq.Expressions;

namespace SqlSugarRepository
{
    /// <summary>
    /// The repository's query over one engine. Builder calls add to the query and return it;
    /// Max and Min run it. After a Select, go on with the query that it returns.
    /// </summary>
    internal interface ISugarQueryable<T>
    {
        ISugarQueryable<T> JoinTable<T2>(Expression<Func<T, T2, object>> expression, JoinType joinType = JoinType.LEFT);

        ISugarQueryable<T> JoinTable<T2, T3>(Expression<Func<T, T2, T3, object>> expression, JoinType joinType = JoinType.LEFT);

        TResult Max<TResult>(string fieldName);

        TResult Min<TResult>(string fieldName);

        ISugarQueryable<T> OrderBy<T2>(Expression<Func<T, T2, object>> expression, OrderByType orderByType = OrderByType.asc);

        ISugarQueryable<TResult> Select<TResult>(string selectValue);

        ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression);

        ISugarQueryable<TResult> Select<T2, TResult>(Expression<Func<T, T2, TResult>> expression);

        ISugarQueryable<TResult> Select<T2, T3, TResult>(Expression<Func<T, T2, T3, TResult>> expression);

        ISugarQueryable<TResult> Select<T2, T3, T4, TResult>(Expression<Func<T, T2, T3, T4, TResult>> expression);

        ISugarQueryable<TResult> Select<T2, T3, T4, T5, TResult>(Expression<Func<T, T2, T3, T4, T5, TResult>> expression);

        ISugarQueryable<T> Where<T2>(Expression<Func<T, T2, bool>> expression);

        ISugarQueryable<T> Where<T2>(string whereString, object whereObj = null);

        ISugarQueryable<T> Where<T2, T3>(Expression<Func<T, T2, T3, bool>> expression);

        ISugarQueryable<T> Where<T2, T3, T4>(Expression<Func<T, T2, T3, T4, bool>> expression);

        ISugarQueryable<T> Where<T2, T3, T4, T5>(Expression<Func<T, T2, T3, T4, T5, bool>> expression);
    }

    /// <summary>
    /// The engines' join and order enums keep these names and values, since the adapters cast by
    /// value.
    /// </summary>
    internal enum JoinType
    {
        INNER,
        LEFT,
        RIGHT
    }

    internal enum OrderByType
    {
        asc,
        desc
    }
}
