/*
 * Runs one SQL statement against a database reached through an ODBC data source name, as a
 * workflow step that takes no data in and passes none on. The DSN, user name, password and query
 * are settings whose variable tags are resolved only when the step runs. PreProcessing, Apply and
 * PostProcessing each call the same InternalApply, and each does so only when its matching
 * inherited flag is set. InternalApply builds a connection string, opens an OdbcConnection, runs
 * the statement with ExecuteNonQuery and reports progress and messages, and it turns any failure
 * into a ProcessingException.
 */
using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data.Odbc;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common;

namespace GalsaDex.Framework.IO.Processors
{
	[Serializable]
	public class DsnExecuteQuery : ProcessorWithPrePostSupport, IWorkFlowProcessor
	{
		private string _dsn = "";
		private string _query = "";
		private string _userName = "";
		private string _password = "";

		public DsnExecuteQuery()
		{
		}

		public DsnExecuteQuery(string dsn, string query, string userName, string password)
		{
			Dsn = dsn;
			Query = query;
			UserName = userName;
			Password = password;
		}

		#region Properties

		/// <summary>
		/// Gets the name for this image process (task).
		/// </summary>
		/// <returns>The name of this image process.</returns>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get
			{
				return "DSN Execute Query";
			}
		}

		/// <summary>
		/// Gets the description for this image process (task).
		/// </summary>
		/// <returns>The description of this image process.</returns>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get
			{
				return "This executes a given query against a DSN connection to a database.";
			}
		}

		/// <summary>
		/// Gets a suggested category path for providing a category tree menu system
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return "Database"; }
		}

		[PropertyInfo("DSN", "The DSN to use when connecting to the database.", "Basic Settings", null, 0)]
		public string Dsn
		{
			get { return _dsn; }
			set { _dsn = value; }
		}

		[PropertyInfo("Query", "The query to execute.", "Basic Settings", null, 1)]
		public string Query
		{
			get { return _query; }
			set { _query = value; }
		}

		[PropertyInfo("User Name", "The database User Name.", "Basic Settings", null, 2)]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		[PropertyInfo("Password", "The database Password.", "Basic Settings", null, 3, true, false)]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		#endregion

		#region IWorkFlowProcessor Members

		public void Initialise()
		{
		}

		/// <summary>
		/// Checks to see that the current settings defined in this image process (task) are valid, returning true if so, false otherwise.
		/// </summary>
		/// <returns>True if all settings are valid, false otherwise.</returns>
		public bool IsValid()
		{
			// These checks look at the stored settings before variable substitution, so a DSN that
			// is only a variable tag passes here even if it later resolves to empty; InternalApply
			// checks the resolved values again.
			if (_dsn.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The Dsn cannot be left blank.", this));
			}

			if (_query.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The query cannot be left blank.", this));
			}

			return true;
		}

		public void PreProcessing()
		{
			// Flags inherited from ProcessorWithPrePostSupport decide which phases run the
			// statement; with all three set, it runs once before, once on each Apply and once
			// after.
			if (_applyBeforeProcessing)
			{
				InternalApply();
			}
		}

		public override void Apply()
		{
			if (_applyEveryTime)
			{
				InternalApply();
			}
		}

		public void PostProcessing()
		{
			if (_applyAfterProcessing)
			{
				InternalApply();
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		private void InternalApply()
		{
			_stopping = false;
			// Each setting is resolved against _variables on every run, so the same step can reach
			// a different source or account each time.
			string tmpDsn = VariableUtils.ReplaceVariableTags(_dsn, _variables);
			string tmpUserName = VariableUtils.ReplaceVariableTags(_userName, _variables);
			string tmpPassword = VariableUtils.ReplaceVariableTags(_password, _variables);

			if (tmpDsn.Length == 0)
			{
				ThrowException(new ProcessingException("Unable to execute database query because the dsn is empty.", this));
			}

			// For example, DSN "Orders", user "admin" and password "pw" give
			// "DSN=Orders;Uid=admin;Pwd=pw;"; values are inserted as they are, so an empty user
			// name yields "Uid=;".
			string connectionString = String.Format("DSN={0};Uid={1};Pwd={2};", tmpDsn, tmpUserName, tmpPassword);

			PercentageChanged ( 0 );

			string query = VariableUtils.ReplaceVariableTags(_query, _variables);

			if (query.Length == 0)
			{
				ThrowException(new ProcessingException("Unable to execute database query because the query is empty.", this));
			}

			// Declared outside the try so that the finally block can close whatever was opened,
			// even when Open or the query fails.
			OdbcConnection odbcConnection = null;

			try
			{
				MessageChanged("Opening Connection (DSN=" + tmpDsn + ")...");

				odbcConnection = new OdbcConnection(connectionString);
				odbcConnection.Open();

				MessageChanged("Executing Query (" + query + ")...");
				
				OdbcCommand odbcCommand = new OdbcCommand(null, odbcConnection);
				// The command text comes from VariableUtils.SetCommandText, which is given the
				// unresolved query template, the variables and "?", the ODBC positional parameter
				// marker.
				VariableUtils.SetCommandText(odbcCommand, _query, _variables, "?");
				// ExecuteNonQuery discards any rows, because the step only needs the statement's
				// side effects.
				odbcCommand.ExecuteNonQuery();
				odbcCommand.Dispose();
			}
			catch (Exception e)
			{
				// An error from opening the connection, building the command or running it is
				// reported through ThrowException as a ProcessingException that carries only the
				// underlying message.
				ThrowException(new ProcessingException("Unable to execute database query because: " + e.Message, this));
			}
			finally
			{
				if (odbcConnection != null)
				{
					odbcConnection.Close();
					odbcConnection.Dispose();
				}
			}

			MessageChanged("Query Completed");


			PercentageChanged ( 100 );
		}

		/// <summary>
		/// Adds no variables for later steps to use.
		/// </summary>
		public void AddCustomVariables()
		{
			if (_variables != null)
			{
			}
		}
	}
}
