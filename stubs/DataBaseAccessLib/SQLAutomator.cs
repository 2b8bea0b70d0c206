// Stand-in for the in-house DataBaseAccessLib's SQLAutomator, which can't be had here: only the members
// that IntegracaoSolviVel calls.
using System;
using System.Linq;

namespace DataBaseAccessLib
{
    /// <summary>
    /// Writes parameterised SQL for one table from an object's public properties, less the read-only
    /// ones. Each column's value is the @parameter of its name, which DataBaseAccess fills from the object.
    /// </summary>
    public class SQLAutomator
    {
        private readonly string table, keyField, identityField;
        private readonly string[] columns;

        /// <param name="identityField">the identity column, never written; null when the table has none</param>
        /// <param name="readOnlyFields">comma-separated properties that are no columns</param>
        public SQLAutomator(object obj, string table, string keyField, string identityField, string readOnlyFields)
        {
            this.table = table;
            this.keyField = keyField;
            this.identityField = identityField;
            string[] readOnly = (readOnlyFields ?? "").Split(',').Select(f => f.Trim()).ToArray();
            columns = obj.GetType().GetProperties().Select(p => p.Name)
                .Where(n => !readOnly.Contains(n, StringComparer.OrdinalIgnoreCase)).ToArray();
        }

        private string[] Written()
        {
            return columns.Where(c => !string.Equals(c, identityField, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        public string getSelectAllSQL(string orderBy)
        {
            return "SELECT " + string.Join(", ", columns) + " FROM " + table + (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY " + orderBy);
        }

        public string getInsertSQL()
        {
            string[] cols = Written();
            return "INSERT INTO " + table + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", cols.Select(c => "@" + c)) + ")";
        }

        public string getUpdateSQL()
        {
            string[] cols = Written().Where(c => !string.Equals(c, keyField, StringComparison.OrdinalIgnoreCase)).ToArray();
            return "UPDATE " + table + " SET " + string.Join(", ", cols.Select(c => c + " = @" + c)) + " WHERE " + keyField + " = @" + keyField;
        }

        public string getDeleteSQL()
        {
            return "DELETE FROM " + table + " WHERE " + keyField + " = @" + keyField;
        }
    }
}
