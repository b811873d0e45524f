/*
 * Reads a saved file into memory and writes its bytes to SQL Server through a parameterised
 * command, either as raw binary or as Base64 text bound to @Image. PreProcessing, Apply and
 * PostProcessing each run the same InternalApply, gated by the matching inherited flag, so one
 * instance can act before, during or after the workflow. InternalApply replaces variable tags in
 * the settings, checks the results, reads the file, then opens the connection and executes the
 * command. It reports progress at 0, 25 and 100 percent with a status message at each stage.
 * IsValid checks the raw settings, before any tag replacement.
 */
using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;

namespace GalsaDex.Framework.IO.Processors
{
	[Serializable]
	public class SqlServerInsertImage : ProcessorWithPrePostSupport,IWorkFlowProcessor
	{
		/// <summary>
		/// Settings start empty rather than null; IsValid and InternalApply treat a zero Length as
		/// a missing setting.
		/// </summary>
		private string _connectionString="";
		private string _query="";
		/// <summary>
		/// Binary is the default, so a newly built instance binds a byte array unless Type is
		/// changed.
		/// </summary>
		private SqlServerInsertImageType _type=SqlServerInsertImageType.Binary;
		private string _filePath="";

		public SqlServerInsertImage()
		{ 
		}

		/// <summary>
		/// Assigns through the public properties, so these values land in the same fields the
		/// designer edits.
		/// </summary>
		public SqlServerInsertImage(string connectionString,string query,SqlServerInsertImageType type,string filePath)
		{ 
			this.ConnectionString=connectionString;
			this.Query=query;
			this.Type=type;
			this.FilePath=filePath;
		}

		#region IProcessor Members

		[PropertyInfo("Name","The name of this image procesing action.","Standard",null)]
		public string Name
		{get{ return "SQL Server Insert Image";} }

		[PropertyInfo("Description","A description of what this image procesing action will do.","Standard",null)]
		public string Description
		{get{ return "Opens a saved image file and inserts it's content into a field in a SQL Server database.";} }
		
		[PropertyInfo("Category Path","A suggested category of this image processing action.","Standard",null)]
		public string CategoryPath
		{get{ return "Database";} }
		#endregion

		#region Basic Settings
		[PropertyInfo("Connection String","The connection string to use to connect to the database.","Basic Settings",null,0)]
		public string ConnectionString
		{get{ return _connectionString;} set{ _connectionString=value;} }

		[PropertyInfo("Query","The query to execute to insert/update the image in the database. Use @Image as the Sql variable for the image.","Basic Settings",null,1)]
		public string Query
		{get{ return _query;} set{ _query=value;} }

		[PropertyInfo("File Path","The full file path of the saved image file to insert/update.","Basic Settings",null,2,typeof(GalsaDex.Framework.Common.UserInterfaceHints.ImageFilePathForOpeningHint))]
		public string FilePath
		{get{ return _filePath;} set{ _filePath=value;} }

		[PropertyInfo("Insert Type","You can insert the image as binary or base64 text. Select binary if the database field is 'Image' or 'Binary'. Select base64 if the database field is any text base field. Ensure that the field is large enough to hold the data.","Basic Settings",null,3)]
		public SqlServerInsertImageType Type
		{get{ return _type;} set{ _type=value;} }
		#endregion

		#region IWorkFlowProcessor Members

		/// <summary>
		/// Performs the pre-processing.
		/// </summary>
		public void PreProcessing()
		{
			// _applyBeforeProcessing, like the two flags below, is inherited and decides which
			// workflow phases actually run the insert.
			if(this._applyBeforeProcessing==true){ InternalApply();}
		}

		/// <summary>
		/// Performs the processing.
		/// </summary>
		public override void Apply()
		{
			if(this._applyEveryTime==true){ InternalApply();}
		}

		/// <summary>
		/// Performs the post-processing.
		/// </summary>
		public void PostProcessing()
		{
			if(this._applyAfterProcessing==true){ InternalApply();}
		}
		#endregion
		private void InternalApply()
		{
			// Clears the inherited stop flag at the start of each run.
			_stopping=false;

			PercentageChanged(0);

			// Variable tags are replaced with values from _variables before the empty check, so a
			// setting holding only a tag that resolves to nothing is reported here.
			string ConnectionString=GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(this._connectionString,this._variables);
			if(ConnectionString.Length==0)
			{ 
				this.ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException("Unable to execute database query because the connection string is empty.",(GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation)this));
			}

			string Query=GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(this._query,this._variables);
			if(Query.Length==0)
			{ 
				this.ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException("Unable to execute database query because the query is empty.",(GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation)this));
			}
			// IndexOf is case-sensitive, so a query using "@image" fails this check.
			if(Query.IndexOf("@Image")==-1)
			{ 
				this.ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException("Unable to insert the image because there is no @Image Sql variable in the query.",(GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation)this));
			}

			string FilePath=GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(this._filePath,this._variables);
			if(FilePath.Length==0)
			{ 
				this.ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException("Unable to insert the image because the file path is empty.",(GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation)this));
			}

			MessageChanged(string.Format("Reading file '{0}'...",FilePath));
			// The whole file is read into one array sized from the stream length. The reader and
			// stream are closed before the connection opens, so the file is not held during the
			// query.
			FileStream fileStream=new FileStream(FilePath,FileMode.Open,FileAccess.Read);
			BinaryReader reader=new BinaryReader(fileStream);
			byte[] binaryImage=reader.ReadBytes((int)fileStream.Length);
			reader.Close(); 
			fileStream.Close(); 

			SqlConnection conn=null;
			SqlCommand cmd=null;
			try
			{ 
				conn=new SqlConnection(ConnectionString);
				MessageChanged("Opening Connection...");
				conn.Open();
				PercentageChanged(25);

				cmd=new SqlCommand(); 
				cmd.Connection=conn;
				// SetCommandText receives the unresolved _query and the pattern "@Variable{0}", so
				// the command text comes from that helper, not from the Query string checked
				// above.
				GalsaDex.Framework.WorkFlowManagement.VariableUtils.SetCommandText(cmd,this._query,this._variables,"@Variable{0}");
				cmd.CommandType=System.Data.CommandType.Text;

				// Base64 grows the data by four characters per three bytes. For example, a
				// 300,000-byte file becomes 400,000 characters, so the text field must be sized
				// for that. A Type other than these two values adds no @Image parameter.
				if(this._type==SqlServerInsertImageType.Binary)
				{ 
					cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Image",binaryImage));
				}
				else if(this._type==SqlServerInsertImageType.Base64)
				{ 
					string base64Image=Convert.ToBase64String(binaryImage);
					cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Image",base64Image));
				}

				// The message shows the tag-resolved query.
				MessageChanged("Executing Query ("+Query+")...");
				cmd.ExecuteNonQuery( );
			}
			catch(System.Exception err)
			{ 
				// Any failure while opening, building or executing is wrapped in a
				// ProcessingException that keeps the original message.
				this.ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException("Unable to execute database query because: "+err.Message,(GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation)this));
			}
			finally
			{ 
				// The connection is closed and disposed before the command is disposed.
				if(conn!=null)
				{ 
					conn.Close();
					conn.Dispose();
				}

				if(cmd!=null)
				{ 
					cmd.Dispose();
				}
			}

			// These run after the finally block, once the command has completed or its failure has
			// been reported.
			MessageChanged("Query Completed");
			PercentageChanged(100);
		}

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
		#region IOperation Members

		#region IOperation Members

		public bool IsValid()
		{
			if(this._connectionString.Length==0)
			{ 
				this.ThrowException(new InvalidOperationSettingsException("The connection string cannot be left blank.",this));
			}
			if(this._query.Length==0)
			{ 
				this.ThrowException(new InvalidOperationSettingsException("The query cannot be left blank.",this));
			}
			if(this._filePath.Length==0)
			{ 
				this.ThrowException(new InvalidOperationSettingsException("The file path cannot be left blank.",this));
			}
			return true;
		}

		#endregion

		public void Initialise()
		{ 
		}

		/// <summary>
		/// No custom variables are added; the null check guards an empty block.
		/// </summary>
		public void AddCustomVariables()
		{ 
			if(this._variables!=null)
			{ 
			}
		}

		#endregion			
	}
}
