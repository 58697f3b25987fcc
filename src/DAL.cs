/*
 * Wraps one OleDb connection shared by a command for non-query and scalar statements and by a data
 * adapter that fills DataTables. Connect must run first, since every other method runs on that
 * connection. Parameterized overloads clear the earlier parameters before adding new ones, while
 * the plain overloads keep whatever parameters the command already holds. Update writes changed
 * rows back using the adapter's most recent select text.
 */
using System.Collections.Generic; 
using System.Data.OleDb; 
using System.Data; 

namespace OleDbDAL 
{     
	public class DAL 
    { 
        OleDbConnection conn; 
        OleDbCommand comm; 
        OleDbDataAdapter da; 
        DataTable dt; 
        private OleDbCommandBuilder builder; 
        
        /// <summary>
        /// Only stored here; no method in this class fills or reads it.
        /// </summary>
        public DataView dv
        {
            get
            {
                return dataView;
            }
            set
            {
                dataView = value;
            }
        }

        private DataView dataView; 
        public DAL()
        { 
            da = new OleDbDataAdapter(); 
            conn = new OleDbConnection(); 
            comm = new OleDbCommand();
            comm.Connection = conn; 
            // The adapter gets its own command on the same connection, so Select never touches the
            // text or parameters of comm.
            da.SelectCommand = conn.CreateCommand(); 
        }

        public void Connect(string strConnection) 
        { 
            // Setting the string needs the connection closed, so a second Connect must follow
            // DisConnect.
            conn.ConnectionString = strConnection; 
            conn.Open();
        } 
           
        public void DisConnect()
        { 
            conn.Close(); 
        } 

        public void EXE(string OLE) 
        { 
            comm.CommandText = OLE; 
            comm.ExecuteNonQuery();
        }

        public void EXE(string OLE, params object[] OLEParameterList)
        { 
            comm.CommandText = OLE;
            comm.Parameters.Clear();
            // Each item must be an OleDbParameter; OleDb binds them by position to ? placeholders,
            // so array order must match the query.
            comm.Parameters.AddRange(OLEParameterList); 
            comm.ExecuteNonQuery(); 
        }


        public DataTable Select(string OLE)
        { 
            da.SelectCommand.CommandText = OLE;
            // The new table also replaces the one kept in dt by the previous Select.
            dt = new DataTable(); 
            da.Fill(dt);
            return dt;
        }

        public DataTable Select(string OLE, params object[] OLEParameterList) 
        { 
            da.SelectCommand.CommandText = OLE;
            da.SelectCommand.Parameters.Clear();
            da.SelectCommand.Parameters.AddRange(OLEParameterList);
            dt = new DataTable();
            if (builder != null) builder.Dispose();
            // The builder generates insert, update and delete commands from this select, so a
            // later Update targets this query's table.
            builder = new OleDbCommandBuilder(da);
            da.Fill(dt);
            return dt;
        }

        public void Update(DataTable dt)
        {
            if (builder != null) builder.Dispose();
            // Rebuilt from the current select text, so call Update only after a Select of the same
            // table that returns its key.
            builder = new OleDbCommandBuilder(da);
            da.Update(dt);
        }

        public object SculerExec(string OLE_query) 
        { 
            comm.CommandText = OLE_query;
            // Returns the first column of the first row, or null when no row comes back.
            return comm.ExecuteScalar(); 
        } 

        public object SculerExec(string OLE_query, params object[] OLEParameterList)
        {
            comm.CommandText = OLE_query;
            comm.Parameters.Clear();
            comm.Parameters.AddRange(OLEParameterList);
            return comm.ExecuteScalar();
        }

        public void executeInsertQuery(string OLE_query)
        {
            comm.CommandText = OLE_query;
            comm.ExecuteNonQuery();
        }

        public void executeInsertQuery(string OLE_query, params object[] OLEParameterList)
        {
            comm.CommandText = OLE_query;
            comm.Parameters.Clear();
            comm.Parameters.AddRange(OLEParameterList);
            comm.ExecuteNonQuery();
        }

        public void executeUpdateQuery(string OLE_query, params object[] OLEParameterList)
        {
            comm.CommandText = OLE_query;
            comm.Parameters.Clear();
            comm.Parameters.AddRange(OLEParameterList);
            comm.ExecuteNonQuery();
        }

        public void executeUpdateQuery(string OLE_query) 
        { 
            comm.CommandText = OLE_query; 
            comm.ExecuteNonQuery(); 
        } 
    } 

} 
