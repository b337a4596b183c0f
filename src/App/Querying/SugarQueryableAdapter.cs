/*
 * Wraps an OracleSugar query builder behind the SqlSugarRepository.ISugarQueryable<T> interface,
 * so callers can add joins, filters, ordering and projections without using the Oracle-specific
 * type. The builder is held as an untyped object in QueryableCore, and every method casts it back
 * to OracleSugar.Queryable<T>, forwards its arguments, and stores what the builder returns as the
 * new core. JoinTable, OrderBy and Where return this same adapter, so a chain of calls changes one
 * shared object in call order. Each Select returns a new SugarQueryableAdapter<TResult> over the
 * projected core, while Max and Min return a value and leave the core as it is.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using OracleSugar;
using SqlSugarRepository;

namespace App.Querying
{
    /// <summary>
    /// SqlSugar查询对象实现类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class SugarQueryableAdapter<T> : SqlSugarRepository.ISugarQueryable<T>
    {


        /// <summary>
        /// Holds the OracleSugar.Queryable&lt;T&gt; being built, typed as object. It must be set
        /// before any query method runs, because a non-null value of another type makes each cast
        /// throw InvalidCastException.
        /// </summary>
        private object queryableCore;

        /// <summary>
        /// Both accessors are marked NoInlining, so the JIT keeps them as real calls. Select uses
        /// the setter to hand the shared core to the new adapter.
        /// </summary>
        public object QueryableCore
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return queryableCore;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                queryableCore = value;
            }
        }

        #region Join
        /// <summary>
        /// Join
        /// </summary>
        /// <typeparam name="TJoin"></typeparam>
        /// <param name="expression"></param>
        /// <param name="joinType"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> JoinTable<TJoin>(Expression<Func<T, TJoin, object>> expression, SqlSugarRepository.JoinType joinType = SqlSugarRepository.JoinType.LEFT)
        { 
            // The enum cast converts by underlying numeric value, not by name, so
            // SqlSugarRepository.JoinType and OracleSugar.JoinType must keep matching values. For
            // example, the default LEFT becomes whichever OracleSugar member has the same number.
            // The core is replaced before returning this, so the next chained call sees the join.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).JoinTable<TJoin>(expression, (OracleSugar.JoinType)joinType);
            return this;
        }

        /// <summary>
        /// Works like the single-join overload, but one expression covers two extra tables, and the
        /// lambda receives T, TJoin1 and TJoin2 in that order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> JoinTable<TJoin1, TJoin2>(Expression<Func<T, TJoin1, TJoin2, object>> expression, SqlSugarRepository.JoinType joinType = SqlSugarRepository.JoinType.LEFT)
        { 
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).JoinTable<TJoin1, TJoin2>(expression, (OracleSugar.JoinType)joinType);
            return this;
        }
        #endregion

        #region Max
        /// <summary>
        /// Max
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TResult Max<TResult>(string expression) { return ((OracleSugar.Queryable<T>)QueryableCore).Max<TResult>(expression);
        }
        #endregion

        #region Min
        /// <summary>
        /// Min
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TResult Min<TResult>(string expression) { return ((OracleSugar.Queryable<T>)QueryableCore).Min<TResult>(expression);
        }
        #endregion

        #region OrderBy
        /// <summary>
        /// OrderBy
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="orderByType"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> OrderBy<T2>(Expression<Func<T, T2, object>> expression, SqlSugarRepository.OrderByType orderByType = SqlSugarRepository.OrderByType.asc)
        { 
            // OrderByType is converted by numeric value in the same way as JoinType, so the two
            // enums' values must stay aligned for the default asc and any other member.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).OrderBy<T2>(expression, (OracleSugar.OrderByType)orderByType);
            return this;
        }
        #endregion

        #region Select
        /// <summary>
        /// Select
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="select"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<TResult>(string select)
        { 
            // This adapter's own core is overwritten as well as passed on. After this line, this
            // adapter and the returned one share the same projected builder object.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Select<TResult>(select);
            // A new adapter is needed because the element type changes from T to TResult, and the
            // object initializer runs the QueryableCore setter.
            return new SugarQueryableAdapter<TResult>() { QueryableCore = QueryableCore };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression)
        { 
            // The lambda form of the projection forwards the expression tree unchanged to the
            // builder and wraps the result just as the string overload does.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Select<TResult>(expression);
            return new SugarQueryableAdapter<TResult>() { QueryableCore = QueryableCore };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, TResult>(Expression<Func<T, T2, TResult>> expression)
        { 
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Select<T2, TResult>(expression);
            return new SugarQueryableAdapter<TResult>() { QueryableCore = QueryableCore };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, T3, TResult>(Expression<Func<T, T2, T3, TResult>> expression)
        { 
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Select<T2, T3, TResult>(expression);
            return new SugarQueryableAdapter<TResult>() { QueryableCore = QueryableCore };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, T3, T4, TResult>(Expression<Func<T, T2, T3, T4, TResult>> expression)
        { 
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Select<T2, T3, T4, TResult>(expression);
            return new SugarQueryableAdapter<TResult>() { QueryableCore = QueryableCore };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, T3, T4, T5, TResult>(Expression<Func<T, T2, T3, T4, T5, TResult>> expression)
        { 
            // The multi-table Select overloads differ only in how many joined tables the lambda
            // takes, up to five in all, and each follows the same overwrite-and-wrap steps.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Select<T2, T3, T4, T5, TResult>(expression);
            return new SugarQueryableAdapter<TResult>() { QueryableCore = QueryableCore };
        }
        #endregion

        #region Where
        /// <summary>
        /// Where
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2>(Expression<Func<T, T2, bool>> expression)
        { 
            // Filters with a predicate over T and one joined table. Because it returns this, the
            // filter builds up on the shared builder rather than producing a separate query.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Where<T2>(expression);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2>(string whereString, object whereObj = null)
        { 
            // In the string form of the filter, whereString goes to the builder as it is, and
            // whereObj, null by default, is forwarded with it.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Where<T2>(whereString, whereObj);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2, T3>(Expression<Func<T, T2, T3, bool>> expression)
        { 
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Where<T2, T3>(expression);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2, T3, T4>(Expression<Func<T, T2, T3, T4, bool>> expression)
        { 
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Where<T2, T3, T4>(expression);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2, T3, T4, T5>(Expression<Func<T, T2, T3, T4, T5, bool>> expression)
        { 
            // The widest Where overload covers T plus four joined tables. Like the others, it
            // replaces the core and returns this, so two chains started from the same adapter both
            // change one shared builder.
            QueryableCore = ((OracleSugar.Queryable<T>)QueryableCore).Where<T2, T3, T4, T5>(expression);
            return this;
        }
        #endregion
    }
}
