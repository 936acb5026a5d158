using System;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// Describes the status of an asynchronous data transfer.  This interface is built on top of the .NET IAsyncResult interface.
	/// </summary>
	public interface IDataTransferAsyncResult : IAsyncResult 	{		
		/// <summary>
		/// Aborts the current data transfer.
		/// </summary>
		void Abort();
		/// <summary>
		/// Gets the total bytes that have been transferred up to this point.
		/// </summary>
		long BytesTransferred{get;}
	}
}
