namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// Enumerates all of the FTP commands that this library supports.
	/// </summary>
	public enum FtpCommand
	{		
		/// <summary>
		/// Changes the current directory to an absolute or relative path.
		/// </summary>
		Cwd,
		/// <summary>
		/// Deletes a file.
		/// </summary>
		Dele,
		/// <summary>
		/// Tranmits a password for validation.
		/// </summary>
		Pass,
		/// <summary>
		/// Sets an address and port number for a future data connection.
		/// </summary>
		Port,
		/// <summary>
		/// Downloads a file from the server.
		/// </summary>
		Retr,
		/// <summary>
		/// Uploads a file to the server.
		/// </summary>
		Stor,
		/// <summary>
		/// Sets the transfer type of the data stream.
		/// </summary>
		Type,
		/// <summary>
		/// Transmits a username for validation.
		/// </summary>
		User,
		/// <summary>
		/// Aborts any outstanding commands.
		/// </summary>
		Abor,
		/// <summary>
		/// Retrieves a list of files in the current directory or path.
		/// </summary>
		List,
		/// <summary>
		/// Prints the current directory.
		/// </summary>
		Pwd,
		/// <summary>
		/// Disconnects from the server.
		/// </summary>
		Quit,		
		/// <summary>
		/// Renames a file.
		/// </summary>
		Rnto,
		/// <summary>
		/// Appends to a file on the server.
		/// </summary>
		Appe,
		/// <summary>
		/// Specifies old path name of file to rename.
		/// </summary>
		Rnfr,
		/// <summary>
		/// Removes a directory.
		/// </summary>
		Rmd,
		/// <summary>
		/// Creates a directory.
		/// </summary>
		Mkd,
		/// <summary>
		/// Sets the restart marker for future RETR or STOR commands.
		/// </summary>
		Rest,
		/// <summary>
		/// Enables passive data transfer.  Server opens a new port for data transfer.
		/// </summary>
		Pasv,
		/// <summary>
		/// Retrieves the operating system type of the server.
		/// </summary>
		Syst,
		/// <summary>
		/// No operation.
		/// </summary>
		Noop,
		/// <summary>
		/// Same as CWD command except directory is always the parent directory.
		/// </summary>
		Cdup,
		/// <summary>
		/// Retrieves the size of a file on the server.
		/// </summary>
		Size
	}
}
