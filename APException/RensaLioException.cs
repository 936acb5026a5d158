/*
 * Holds a user message, a description and a category for an error, and passes them to subscribers
 * through an event or to a text log file. RaiseExceptionEvent copies these values into a
 * RensaLioExceptionEventArgs, turns the category into an int and attaches an icon that
 * GetExceptionIcon loads from the assembly's embedded resources. WriteLog opens or creates the
 * given file and appends the error code, with or without a timestamp, followed by the description.
 * Each public method catches and discards any exception it meets, so callers get no failure
 * signal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace WelteVan.APException
{
	public class RensaLioException : ApplicationException
	{
		#region "Constructor"

		/// <summary>
		/// GetExceptionIcon reads embedded icons from this assembly, so the constructor must set it
		/// before any icon lookup.
		/// </summary>
		public RensaLioException()
		{
			//Get current assembly
			currentAssembly = Assembly.GetExecutingAssembly();		
			
		}
		#endregion

		#region "Event Declaration and Delegates"
		
		public delegate void ExceptionRaised(object sender, RensaLioExceptionEventArgs e);

		public event ExceptionRaised exceptionRaisedObject;
		#endregion

		#region "Properties"
		

		public string CustomisedMessage
		{
			set{customisedMessage=value;}
			get{return customisedMessage;}
		}
		
		public string Description
		{
			set{description=value;}
			get{return description;}
		}
		
		public string SetLogFilePath
		{
			set{logFilePath=value;}
			get{return logFilePath;}
		}
		
		/// <summary>
		/// This property has only a setter; the public field exceptionType can also be read. The
		/// category chooses the icon and the int sent to subscribers.
		/// </summary>
		public ExceptionType SetExceptionType
		{
			set{exceptionType=value;}
		}
		
		public Icon ExceptionIcon
		{
			set{exceptionIcon=value;}
			get{return exceptionIcon;}
		}
		
		#endregion

		#region "Private Members"
		private string customisedMessage="";
		private string description="";
		private string logFilePath;
		private Icon exceptionIcon=null;

		//Maintain a reference to the executing assembly.
		private Assembly currentAssembly=null;

		//Declare ExceptionType enum
		public ExceptionType exceptionType=ExceptionType.MISC;
		#endregion
		
		#region "Exception Types Enum"
		/// <summary>
		/// Enum order sets the integer codes sent in the event args: MISC is 0, CRITICAL is 1 and
		/// GENERAL is 12, so reordering changes the values that subscribers receive.
		/// </summary>
		public enum ExceptionType
		{
			MISC,
			CRITICAL,
			INFORMATION,
			EXCLAIMATION,
			QUESTION,
			ApplicationException,
			TransitionException,
			Internal,
			MIDDLE,
			Warning,
			Function,
			AP_ERROR_WRITING_FILE,
			GENERAL
		}
		#endregion

		#region "Subs and Functions"
        public void RaiseExceptionEvent()
        {
            try
            {
                RensaLioExceptionEventArgs apExeptionEventArgsObj = new RensaLioExceptionEventArgs();
                apExeptionEventArgsObj.UserMessage = customisedMessage;
                apExeptionEventArgsObj.Description = description;
                apExeptionEventArgsObj.ExceptionType = (int)exceptionType;
                apExeptionEventArgsObj.ExceptionIcon = GetExceptionIcon();

                // Any exception from the handlers is caught and dropped, including the one thrown
                // when no handler is attached.
                exceptionRaisedObject(this, apExeptionEventArgsObj);
            }
            catch (Exception ex)
            {
                ex = null;
            }
        }

        /// <summary>
        /// For errorCode "E01", this writes a line with the current local time, "---" and "E01",
        /// and then the description on the next line.
        /// </summary>
        public void WriteLog(string filePath, string errorCode)
        {
            FileStream fs=null;
            StreamWriter w = null;

            try
            {
                // An existing file is opened for append and a missing one is created.
                // FileShare.Read lets other readers open the file while it is written.
                if (File.Exists(filePath))
                    fs=new FileStream(filePath,FileMode.Append,FileAccess.Write,FileShare.Read);
                else
                    fs= new FileStream(filePath,FileMode.Create,FileAccess.Write,FileShare.Read);

                w = new StreamWriter(fs);

                w.WriteLine(DateTime.Now+ "---" +errorCode);
                w.WriteLine(description);
                w.Flush();
            }
            catch (System.Threading.ThreadAbortException e)
            {
                e=null;
            }
            catch (Exception ex)
            {
                ex=null;
            }
            finally
            {
                if(fs!=null)
                {
                    fs.Close();

                    fs=null;

                    if(w!=null)
                        w=null;

                }
            }
        }

        /// <summary>
        /// When addTime is false, the first line holds only errorCode.
        /// </summary>
        public void WriteLog(string filePath, string errorCode, bool addTime)
        {
            FileStream fs=null;
            StreamWriter w = null;

            try
            {
                if (File.Exists(filePath))
                    fs=new FileStream(filePath,FileMode.Append,FileAccess.Write,FileShare.Read);
                else
                    fs= new FileStream(filePath,FileMode.Create,FileAccess.Write,FileShare.Read);

                w = new StreamWriter(fs);

				if(addTime)
					w.WriteLine(DateTime.Now+ "---" +errorCode);
				else
					w.WriteLine(errorCode);

                w.WriteLine(description);
                w.Flush();
            }
            catch (System.Threading.ThreadAbortException e)
            {
                e=null;
            }
            catch (Exception ex)
            {
                ex=null;
            }
            finally
            {
                if(fs!=null)
                {
                    fs.Close();

                    fs=null;

                    if(w!=null)
                        w=null;

                }
            }
        }

		/// <summary>
		/// Only CRITICAL, INFORMATION, EXCLAIMATION and QUESTION map to an icon. All other
		/// categories return null.
		/// </summary>
		private Icon GetExceptionIcon()
		{
			Stream stream=null;
			Icon icon=null;

			try
			{
				switch(exceptionType)
				{
					case ExceptionType.CRITICAL:
						// The resource name gets the namespace of the runtime type as a prefix, so
						// for this class it resolves to WelteVan.APException.Critical.ico.
						stream=currentAssembly.GetManifestResourceStream(this.GetType(),"Critical.ico");
						icon=new Icon(stream);
						break;
					
					case ExceptionType.INFORMATION:
						stream=currentAssembly.GetManifestResourceStream(this.GetType(),"Information.ico");
						icon=new Icon(stream);
						break;
					case ExceptionType.EXCLAIMATION:
						stream=currentAssembly.GetManifestResourceStream(this.GetType(),"Exclaimation.ico");
						icon=new Icon(stream);
						break;
					case ExceptionType.QUESTION:
						stream=currentAssembly.GetManifestResourceStream(this.GetType(),"Question.ico");
						icon=new Icon(stream);
						break;
					
				}

				return icon;
			}
			catch (Exception ex)
			{
				// On failure, the stream and any partly built icon are released, the message goes
				// to the console, and the method returns null.
				if(stream!=null)
				{
					stream.Close();
					stream=null;
                    if (icon != null)
                    {
                        icon.Dispose();
                        icon = null;
                    }
				}
					
				System.Console.WriteLine(ex.Message);

				return null;
			}
		}

		#endregion
	}
}
