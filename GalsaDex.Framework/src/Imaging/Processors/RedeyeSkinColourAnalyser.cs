/*
 * Records pixel colour data from an image into a SQL Server database without writing to any pixel.
 * Apply copies and locks the input bitmap and opens a connection. It inserts one Image row named
 * by the workflow variable [OriginalFileName], then scans the pixels row by row, inserting red,
 * green and blue into RawRGB for each pixel that passes a green-based test. Progress goes out
 * through PercentageChanged and MessageChanged, and the shared _stopping flag ends the scan early.
 * A failure is wrapped in a ProcessingException, and the finally block releases the command, the
 * connection and any outstanding bitmap lock.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Common.Maths;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Test redeye class.
	/// </summary>
    [Serializable]
    class RedeyeSkinColourAnalyser : ImageProcessor
	{
        #region Constructors
		public RedeyeSkinColourAnalyser()
		{
		}
		#endregion

		#region Properties
		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Name", 
				 "The name of this image procesing action.", 
				 "Standard", 
				 null)] 
		public string Name
		{
			get
			{
				return "RedeyeSkinColourAnalyser";
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Description", 
				 "A description of what this image procesing action will do.", 
				 "Standard", 
				 null)] 
		public string Description
		{
			get
			{
				return "Writes a list of all colours to C:\redeye-colours.csv";
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Category Path",
				 "A suggested category of this image processing action.", 
				 "Standard", 
				 null)] 
		public string CategoryPath
		{
			get
			{
				return "Redeye";	
			}		
		}

		#endregion

		#region Methods
		public void PreProcessing()
		{
		}

		/// <summary>
		/// Returns the copied bitmap with the caller's EXIF properties on it, or null if a failure
		/// comes before that point and ThrowException returns. One SqlCommand object serves the
		/// Image insert and every RawRGB insert.
		/// </summary>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			_stopping = false;
			Bitmap returnBitmap = null;
			SqlConnection sqlConn = null;
			SqlCommand sqlComm = null;
			FastBitmap localFastBitmap = null;
			bool bitmapLocked = false;
			try
			{
				PercentageChanged(0);
				MessageChanged("Preparing image...");

				/* Copy and get properties of bitmap to be processed */
				Bitmap localBitmap = CopyAndFormatBitmap(bitmap);
				int localBitmapWidth = localBitmap.Width;
				int localBitmapHeight = localBitmap.Height;
				int localBitmapTotalPixels = localBitmapWidth * localBitmapHeight;

				/* Percentage counter */
				int i = 1;
				int percent = 0;
				int originalPercent = 0;

				/* fast bitmaps */
				localFastBitmap = new FastBitmap(localBitmap);
				localFastBitmap.LockBitmap();
				// Tells the finally block an unlock is still owed; it is cleared after the normal
				// unlock so finally does not repeat it.
				bitmapLocked = true;

				MessageChanged("Processing image...");

                sqlConn = new SqlConnection(@"Data Source=(local);Initial Catalog=IG;Integrated Security=SSPI;");
                
                
                sqlComm = new SqlCommand();

                // The connection stays open across all pixel inserts and is closed after the loop;
                // if an exception skips that close, finally disposes it.
                sqlConn.Open();                
                sqlComm.Connection=sqlConn;
                // One Image row is written per call, before any RawRGB rows for the same name.
                sqlComm.CommandText = @"Insert into [Image] (imageName) Values (@imageName)";
                // Requires the workflow variables to contain [OriginalFileName]. If the lookup
                // fails, the exception is caught below and reported.
                sqlComm.Parameters.AddWithValue("@imageName", Convert.ToString((object)this._variables.FindByName("[OriginalFileName]").Value));
                  
                sqlComm.ExecuteNonQuery();

                /* do actual processing */
				for(int y = 0; y < localBitmapHeight; y++)
				{
					for(int x = 0; x < localBitmapWidth; x++)
					{
						unsafe
						{	
							PixelDataARGB* localPixel = localFastBitmap.ReadPixelAtARGB(x, y);

							int red = (int)localPixel->Red;
							int green = (int)localPixel->Green;
							int blue = (int)localPixel->Blue;
							byte alpha = localPixel->Alpha;

                            // Integer division: with green 200 the threshold is 10, so red 5 with
                            // blue 12 passes on blue. Any pixel with green below 20 has threshold
                            // 0 and always passes.
                            if (red >= green/20 || blue >= green/20)
                            {
                                sqlComm.CommandText =
                                    @"Insert into RawRGB (imageName, red, green, blue) Values (@imageName, @red, @green, @blue)";
                                // Parameters are rebuilt for each insert, so the command carries
                                // just the four RawRGB values.
                                sqlComm.Parameters.Clear();
                                sqlComm.Parameters.AddWithValue("@imageName", Convert.ToString((object)this._variables.FindByName("[OriginalFileName]").Value));
                                sqlComm.Parameters.AddWithValue("@red", red);
                                sqlComm.Parameters.AddWithValue("@green", green);
                                sqlComm.Parameters.AddWithValue("@blue", blue);
                                sqlComm.ExecuteNonQuery();
                            }

						}

						// i starts at 1 and counts visited pixels; for 200 x 100 (20000 pixels),
						// pixel 200 gives 1 percent. An event is raised only when the integer
						// changes.
						percent = (int)((float)i / (float)localBitmapTotalPixels * 100);
						if (!(percent == originalPercent))
						{
							PercentageChanged(percent);
							originalPercent = percent;
						}

						i++;
						// On stop, both loops exit and the code below still closes the connection
						// and returns the partly scanned bitmap.
						if (_stopping)
						{
							break;
						}
					}
					if (_stopping)
					{
						break;
					}
				}
                sqlConn.Close();
				localFastBitmap.UnlockBitmap();
				bitmapLocked = false;

				returnBitmap = localFastBitmap.Bitmap;

				ExifProperties.CopyImageProperties(bitmap, returnBitmap);

				/* don't need this anymore once copied */
				localBitmap.Dispose();

				MessageChanged("Processing complete");
				PercentageChanged(100);
			}
		    catch (Exception ex)
			{
				// The original exception becomes the inner exception, and its message is appended.
				ThrowException(new ProcessingException("Unable to analyse the image because: " + ex.Message, null, ex));
			}
			finally
			{
				if (sqlComm != null) sqlComm.Dispose();
				if (sqlConn != null) sqlConn.Dispose();
				// Covers an exception raised between LockBitmap and the normal unlock.
				if (bitmapLocked) localFastBitmap.UnlockBitmap();
			}
			return returnBitmap;
		}

        public void Dispose()
        {
        }

        public void PostProcessing()
        {
        }

        public bool IsValid()
        {
            return true;
        }

        public void Initialise()
        {
        }

        /// <summary>
        /// Apply reads [OriginalFileName] from the variables; this class does not add it.
        /// </summary>
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
                /* none needed here... */
            }
        }
        #endregion
    }
}
