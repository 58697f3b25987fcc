// Stand-in for System.Data.OleDb (Windows only) that hands the work on to SQLite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : SqliteConnection
    {
        public override string ConnectionString
        {
            set
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                // The Provider keyword is removed before the string reaches SQLite, whereas
                // System.Data.OleDb needs it to choose its OLE DB provider.
                builder.Remove("Provider");
                base.ConnectionString = builder.ConnectionString;
            }
        }
    }

    public class OleDbCommand : SqliteCommand
    {
    }

    public class OleDbParameter : SqliteParameter
    {
        public OleDbParameter(string name, object value) : base(name, value)
        {
        }
    }

    public class OleDbDataAdapter : DbDataAdapter
    {
        public event Action<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            if (RowUpdating != null)
                RowUpdating(value);
        }
    }

    public class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            DataAdapter = adapter;
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            parameter.Size = -1;
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            // Placeholders here are named @p markers, where System.Data.OleDb uses positional
            // question marks.
            return GetParameterName(parameterOrdinal);
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter)
                ((OleDbDataAdapter)adapter).RowUpdating -= RowUpdatingHandler;
            else
                ((OleDbDataAdapter)adapter).RowUpdating += RowUpdatingHandler;
        }
    }
}
