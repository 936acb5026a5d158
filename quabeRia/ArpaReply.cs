using System;

namespace IM.quabeRia.Web
{
	/// <summary>
	/// The <see cref="ArpaReply"/> structure is used by the <see cref="ArpaClientStream"/> when performing a read operation.
	/// </summary>
	public struct ArpaReply
	{
		private bool isMultiline;
		private int replycode;
		private string replymessage;

		
		/// <summary>
		/// A new <see cref="ArpaReply"/> structure is created the message specified.
		/// </summary>
		/// <param name="message">The message to create the structure from.</param>
		/// <exception cref="ArgumentException">An exception occurred while building the <see cref="ArpaReply"/> instance.</exception>
		public ArpaReply( string message )
		{
			try
			{
				// The expected form is three digits, a separator, then text. A null input or one
				// shorter than four characters, such as "220", fails and is rethrown as
				// ArgumentException.
				this.replycode = Int32.Parse( message.Substring( 0 , 3 ) );

				// A hyphen after the code marks a line that is followed by more lines of the same
				// reply.
				if( message[ 3 ] == '-' )
					this.isMultiline = true;
				else
					this.isMultiline = false;			

				// For example, "220 Ready" gives code 220 and message "Ready".
				this.replymessage = message.Substring(4);
			}
			catch( Exception ex )
			{
				string exception = "Invalid message received.";
				throw new ArgumentException( exception , "message" , ex );
			}
		}


		/// <summary>
		/// Gets the reply code.
		/// </summary>
		public int ReplyCode
		{
			get{ return this.replycode; }
		}


		/// <summary>
		/// Gets the reply message.
		/// </summary>
		public string ReplyMessage
		{
			get{ return this.replymessage; }
		}


		/// <summary>
		/// Gets a boolean indicating if multiple lines were parsed when reading.
		/// </summary>
		public bool MultipleLines
		{
			get{ return this.isMultiline; }
		}


		/// <summary>
		/// Overridden.  Determines whether the specified obj instance is equal to the current <see cref="ArpaReply"/> instance.
		/// </summary>
		/// <param name="obj">The instance to compare with the current instance.</param>
		/// <returns><c>True</c> if the instances are equal; otherwise, <c>False</c>.</returns>
		public override bool Equals(object obj)
		{
			// This agrees with the == operator, so only the reply code counts.
			return obj is ArpaReply && this == (ArpaReply)obj;
		}
		

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="lhs">The left instance.</param>
		/// <param name="rhs">The right instance.</param>
		/// <returns><c>True</c> if the instances are equal; otherwise, <c>False</c>.</returns>
		public static bool operator == ( ArpaReply lhs , ArpaReply rhs )
		{
			if( (object)lhs == null && (object)rhs == null )
				return true;
			else if( (object)lhs == null || (object)rhs == null )
				return false;

			// Message text and the multi-line flag are ignored. "220 A" equals "220 B".
			return lhs.ReplyCode == rhs.ReplyCode;
		}

		
		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="lhs">The left instance.</param>
		/// <param name="rhs">The right instance.</param>
		/// <returns><c>True</c> if the instances are not equal; otherwise, <c>False</c>.</returns>
		public static bool operator != ( ArpaReply lhs , ArpaReply rhs )
		{
			//methods is being used because strucures cannot be compared to null
			return ! ( lhs.ReplyCode == rhs.ReplyCode );
		}
		

		/// <summary>
		/// Overridden.  Gets      string            literal of the reply code concatenated to field message of the <see cref="ArpaReply"/> instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The separator is always a space, so "220-Hello" prints as "220 Hello".
			return this.ReplyCode + " " + this.ReplyMessage;
		}
	}
}
