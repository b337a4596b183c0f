/*
 * Adapts a SQLiteSugar query builder to the repository's ISugarQueryable<T> interface by holding
 * the builder as an untyped object and passing each call on to it. Join, where and order-by calls
 * cast the held object to SQLiteSugar.Queryable<T>, store the builder the call returns in its
 * place, and return this same wrapper so calls can chain. Select calls also store the returned
 * builder, then put it in a new wrapper typed by the result, whose later calls cast it as
 * Queryable<TResult>. Max and Min end a chain by returning a value from the builder without
 * storing anything. Enum arguments are cast between the two libraries' enum types, so each member
 * maps by its numeric value, not by its name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SQLiteSugar;
using System.Data;
using SqlSugarRepository;
using System.Data.SQLite;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;

namespace QueryWrappers
{
    internal class SugarQueryableWrapper<T> : SqlSugarRepository.ISugarQueryable<T>
    {
        /// <summary>
        /// Must hold a SQLiteSugar.Queryable&lt;T&gt; for this wrapper's T before any query method
        /// runs: any other type makes the cast throw InvalidCastException, and null makes the call
        /// on it throw NullReferenceException.
        /// </summary>
        private object queryableCore;

        /// <summary>
        /// The public setter is how a new wrapper gets its builder, as the Select methods do right
        /// after construction.
        /// </summary>
        public object QueryableCore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return queryableCore;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                queryableCore = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> JoinTable<T2>(System.Linq.Expressions.Expression<System.Func<T, T2, object>> expression, SqlSugarRepository.JoinType joinType = SqlSugarRepository.JoinType.LEFT)
        {
            // The repository JoinType is converted by numeric value, so the default LEFT reaches
            // SQLiteSugar as whichever of its members has the same number.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).JoinTable<T2>(expression, (SQLiteSugar.JoinType)joinType);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> JoinTable<T2, T3>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, object>> expression, SqlSugarRepository.JoinType joinType = SqlSugarRepository.JoinType.LEFT)
        {
            // Same as the two-table join, with the expression taking the main type and two joined
            // types.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).JoinTable<T2, T3>(expression, (SQLiteSugar.JoinType)joinType);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TResult Max<TResult>(string fieldName)
        {
            // Unlike the builder methods, this returns the builder's result directly and leaves
            // QueryableCore as it was.
            return ((SQLiteSugar.Queryable<T>)this.QueryableCore).Max<TResult>(fieldName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TResult Min<TResult>(string fieldName)
        {
            return ((SQLiteSugar.Queryable<T>)this.QueryableCore).Min<TResult>(fieldName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> OrderBy<T2>(System.Linq.Expressions.Expression<System.Func<T, T2, object>> expression, SqlSugarRepository.OrderByType orderByType = SqlSugarRepository.OrderByType.asc)
        {
            // The orderByType default asc is cast by numeric value into SQLiteSugar.OrderByType.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).OrderBy<T2>(expression, (SQLiteSugar.OrderByType)orderByType);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<TResult>(string selectValue)
        {
            // This wrapper's own builder is overwritten too, so after a Select the caller should
            // continue only with the returned wrapper, which casts the same object as
            // Queryable<TResult>.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Select<TResult>(selectValue);
            // The new wrapper shares the builder object with this one rather than starting a
            // separate query.
            return new SugarQueryableWrapper<TResult>() { QueryableCore = this.QueryableCore };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<TResult>(System.Linq.Expressions.Expression<System.Func<T, TResult>> expression)
        {
            // Same hand-off as the string form, with the projection given as an expression over T.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Select<TResult>(expression);
            return new SugarQueryableWrapper<TResult>() { QueryableCore = this.QueryableCore };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, TResult>(System.Linq.Expressions.Expression<System.Func<T, T2, TResult>> expression)
        {
            // The expression's second parameter stands for the joined type T2, so a matching join
            // is expected earlier in the chain.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Select<T2, TResult>(expression);
            return new SugarQueryableWrapper<TResult>() { QueryableCore = this.QueryableCore };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, T3, TResult>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, TResult>> expression)
        {
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Select<T2, T3, TResult>(expression);
            return new SugarQueryableWrapper<TResult>() { QueryableCore = this.QueryableCore };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, T3, T4, TResult>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, T4, TResult>> expression)
        {
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Select<T2, T3, T4, TResult>(expression);
            return new SugarQueryableWrapper<TResult>() { QueryableCore = this.QueryableCore };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<TResult> Select<T2, T3, T4, T5, TResult>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, T4, T5, TResult>> expression)
        {
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Select<T2, T3, T4, T5, TResult>(expression);
            return new SugarQueryableWrapper<TResult>() { QueryableCore = this.QueryableCore };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2>(System.Linq.Expressions.Expression<System.Func<T, T2, bool>> expression)
        {
            // The second lambda parameter refers to the joined type T2, so this filter can compare
            // columns across the join.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Where<T2>(expression);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2>(string whereString, object whereObj = null)
        {
            // whereObj defaults to null and is passed through unchanged alongside the raw where
            // string.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Where<T2>(whereString, whereObj);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2, T3>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, bool>> expression)
        {
            // Each wider overload differs only in how many joined types the lambda receives; all
            // of them store the new builder and return this wrapper.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Where<T2, T3>(expression);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2, T3, T4>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, T4, bool>> expression)
        {
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Where<T2, T3, T4>(expression);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlSugarRepository.ISugarQueryable<T> Where<T2, T3, T4, T5>(System.Linq.Expressions.Expression<System.Func<T, T2, T3, T4, T5, bool>> expression)
        {
            // The widest filter here takes T and four joined types, matching the five-type Select
            // above.
            this.QueryableCore = ((SQLiteSugar.Queryable<T>)this.QueryableCore).Where<T2, T3, T4, T5>(expression);
            return this;
        }
    }
}
