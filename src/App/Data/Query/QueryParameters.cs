/*
 * Holds the settings for one query as private fields, each read and written through its own Get
 * and Set pair. Every setter stores its argument as given and every getter returns the stored
 * field, so nothing checks ranges, nulls or links between fields. Until set, number fields read 0,
 * the two flags read false, text and object fields read null, and both order fields hold the zero
 * value of MySqlSugar.OrderByType.
 */
namespace App.Data.Query {
    internal class QueryParameters {
        /// <summary>
        /// The row is held by reference, so GetRow returns the same DataRow object that SetRow
        /// received, and changes made to it on either side are seen by both.
        /// </summary>
        private System.Data.DataRow row;
        /// <summary>
        /// Page index and size are stored apart from offset and limit. Nothing here derives one
        /// pair from the other, so a caller that sets only one pair leaves the other at its last
        /// value or 0.
        /// </summary>
        private int pageIndex;
        private int pageSize;
        private int offset;
        private int limit;
        private int rowCount;
        private string tableName;
        private bool distinct;
        private string selectColumns;
        private string whereClause;
        private int timeout;
        private bool cached;
        private string orderBy;
        private object parameter;
        private object value;
        /// <summary>
        /// Primary and secondary order are separate fields of the same enum type, and setting one
        /// never changes the other.
        /// </summary>
        private MySqlSugar.OrderByType primaryOrder;
        private string alias;
        private string joinClause;
        private object fallbackValue;
        private string hint;
        private int priority;
        private MySqlSugar.OrderByType secondaryOrder;
        public System.Data.DataRow GetRow() {
            return row;
        }
        public void SetRow(System.Data.DataRow value) {
            row = value;
        }
        public int GetPageIndex() {
            return pageIndex;
        }
        public void SetPageIndex(int value) {
            pageIndex = value;
        }
        public int GetPageSize() {
            return pageSize;
        }
        /// <summary>
        /// Zero or negative sizes are accepted and stored unchanged.
        /// </summary>
        public void SetPageSize(int value) {
            pageSize = value;
        }
        public int GetOffset() {
            return offset;
        }
        public void SetOffset(int value) {
            offset = value;
        }
        public int GetLimit() {
            return limit;
        }
        public void SetLimit(int value) {
            limit = value;
        }
        public int GetRowCount() {
            return rowCount;
        }
        public void SetRowCount(int value) {
            rowCount = value;
        }
        public string GetTableName() {
            return tableName;
        }
        public void SetTableName(string value) {
            tableName = value;
        }
        public bool GetDistinct() {
            return distinct;
        }
        public void SetDistinct(bool value) {
            distinct = value;
        }
        public string GetSelectColumns() {
            return selectColumns;
        }
        public void SetSelectColumns(string value) {
            selectColumns = value;
        }
        public string GetWhereClause() {
            return whereClause;
        }
        public void SetWhereClause(string value) {
            whereClause = value;
        }
        public int GetTimeout() {
            return timeout;
        }
        public void SetTimeout(int value) {
            timeout = value;
        }
        public bool GetCached() {
            return cached;
        }
        public void SetCached(bool value) {
            cached = value;
        }
        public string GetOrderBy() {
            return orderBy;
        }
        public void SetOrderBy(string value) {
            orderBy = value;
        }
        public object GetParameter() {
            return parameter;
        }
        public void SetParameter(object value) {
            parameter = value;
        }
        public object GetValue() {
            return value;
        }
        /// <summary>
        /// Value, fallback value and parameter are three independent object slots; this class never
        /// substitutes one for another.
        /// </summary>
        public void SetValue(object value) {
            // The parameter is also named value and hides the field, so the this. prefix is what
            // writes the field. Without it the line would assign the parameter to itself and leave
            // the field unchanged.
            this.value = value;
        }
        public MySqlSugar.OrderByType GetPrimaryOrder() {
            return primaryOrder;
        }
        public void SetPrimaryOrder(MySqlSugar.OrderByType value) {
            primaryOrder = value;
        }
        public string GetAlias() {
            return alias;
        }
        public void SetAlias(string value) {
            alias = value;
        }
        public string GetJoinClause() {
            return joinClause;
        }
        public void SetJoinClause(string value) {
            joinClause = value;
        }
        public object GetFallbackValue() {
            return fallbackValue;
        }
        public void SetFallbackValue(object value) {
            fallbackValue = value;
        }
        public string GetHint() {
            return hint;
        }
        public void SetHint(string value) {
            hint = value;
        }
        public int GetPriority() {
            return priority;
        }
        public void SetPriority(int value) {
            priority = value;
        }
        public MySqlSugar.OrderByType GetSecondaryOrder() {
            return secondaryOrder;
        }
        public void SetSecondaryOrder(MySqlSugar.OrderByType value) {
            secondaryOrder = value;
        }
    }
}
