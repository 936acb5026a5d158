using System;
using System.Collections;
using System.Text;
using System.Diagnostics;

namespace IM.quabeRia.Web.Mail
{
	///<summary>Represents a collection of IMailAddress objects stored 
	///in a hashtable.</summary>
	public class MailAddressCollection : System.ICloneable
	{		
		///<summary>Initializes a new instance of the MailAddressCollection class.</summary>
		public MailAddressCollection()
		{
			// Keys are lower-cased addresses, so two entries that differ only in letter case count
			// as one address. Display names play no part in the key.
			addresses = new Hashtable();
		}

		/// <summary>Adds an IMailAddress to the collection.</summary>
		/// <param name="mailAddress">The mail address to add to the collection.</param>
		///	<exception cref="ArgumentNullException">The mailAddress is null.</exception>
		///	<exception cref="ArgumentException">The argument must be unique.</exception>
		public void Add(IMailAddress mailAddress)
		{
			if(mailAddress == null) throw new ArgumentNullException("mailAddress");
			Debug.Assert(mailAddress.Name != null);
			Debug.Assert(mailAddress.Address != null);

			// The collection keeps its own clone, so later changes to the caller's object never
			// reach it. An argument that does not implement ICloneable fails this cast with
			// InvalidCastException.
			IMailAddress msgAdd = (IMailAddress) ((System.ICloneable) mailAddress).Clone();
			// Hashtable.Add throws ArgumentException when the lower-cased address is already
			// stored. This is how duplicates are rejected.
			addresses.Add(msgAdd.Address.ToLower(), msgAdd);
		}

		///<summary>Clones the MailAddressCollection instance.</summary>
		/// <seealso cref="MailAddressCollection(MailAddressCollection)"/>
		public virtual object Clone()
		{
			return new MailAddressCollection(this);
		}

		///<summary>Copy constructor for the MailAddressCollection class.</summary>
		///<param name="mailAddressCollection">A MailAddressCollection instance.</param>
		public MailAddressCollection(MailAddressCollection mailAddressCollection)
		{
			addresses = new Hashtable();
			// This goes through Add, so each entry is cloned again and the copy shares no address
			// objects with the source.
			foreach(IMailAddress mailAddress in mailAddressCollection.addresses.Values) this.Add(mailAddress);
		}

		///<summary>Removes the mailAddress if it exists; otherwise, nothing happens.</summary>
		///<param name="mailAddress">The mail address to remove from the MailAddressCollection.</param>
		///<exception cref="ArgumentNullException">The mailAddress is null.</exception>
		public void Remove(IMailAddress mailAddress)
		{
			if(mailAddress == null) throw new ArgumentNullException("mailAddress");
			// Matches on the lower-cased address only. The name is ignored, and a missing key
			// leaves the table unchanged.
			this.addresses.Remove(mailAddress.Address.ToLower());
		}

		/// <summary>Gets the mailAddress stored in the MailAddressCollection.</summary>
		/// <param name="mailAddress">The mail address to get.</param>
		///	<returns>The mailAddress if it exists in the MailAddressCollection.</returns>
		///	<exception cref="ApplicationException">The mailAddress could not be found in 
		/// the MailAddressCollection.</exception>
		public IMailAddress Get(IMailAddress mailAddress)
		{
			// The indexer yields null for an unknown key, and that null is turned into the
			// exception below.
			IMailAddress rv = (IMailAddress) addresses[mailAddress.Address.ToLower()];
			if(rv == null) throw new ApplicationException("mailAddress does not exist in the collection.");
			return rv;
		}

		///<summary>Clears the MailAddressCollection.</summary>
		public void Clear()
		{
			addresses.Clear();
		}

		///<summary>Copies the entries of the collection to an array.</summary>
		///<param name="array">A one dimensional array that receives the entries.</param>
		///<param name="index">The zero based index in the array at which to start.</param>
		public void CopyTo(System.Array array, int index)
		{
			// Values come out in hashtable order, not in the order they were added.
			this.addresses.Values.CopyTo(array, index);
		}

		/// <summary>Returns an enumerator that can iterate through the collection.</summary>
		public IEnumerator GetEnumerator()
		{
			// Enumerates a snapshot, so the collection can change while a caller iterates without
			// breaking the enumerator.
			ArrayList mailAddresses = new ArrayList();
			foreach(DictionaryEntry de in this.addresses) mailAddresses.Add(de.Value);
			return mailAddresses.GetEnumerator();
		}

		/// <summary>Determines if the mailAddress exists in the MailAddressCollection.</summary>
		/// <param name="mailAddress">The mail address to get.</param>
		///	<returns>True if the mailAddress exists; otherwise, false.</returns>
		///	<exception cref="ArgumentNullException">The mailAddress is null.</exception>
		public bool Contains(IMailAddress mailAddress)
		{
			if(mailAddress == null) throw new ArgumentNullException("mailAddress");
			return this.addresses.ContainsKey(mailAddress.Address.ToLower());
		}

		///<summary>The count of MailAddresses in the collection.</summary>
		public int Count
		{
			get { return this.addresses.Count; }
		}

		///<summary>Returns all mail addresses in the MailAddressCollection.</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach(IMailAddress mailAddress in this)
			{
				sb = sb.Append("\"" + mailAddress.Name + "\"");
				sb = sb.Append(" ");
				sb = sb.Append("<" + mailAddress.Address + ">;");
			}
			// Drops the last ';' so that it separates entries rather than ending them. An empty
			// collection gives "", and two entries give "a" <x>;"b" <y>.
			if(sb.Length > 0) sb = sb.Remove(sb.Length - 1, 1);
			return sb.ToString();
		}
		
		#region Fields

		///<summary>A hashtable that contains all the mail addresses in the MailAddressCollection.</summary>
		private Hashtable addresses;
		#endregion
	}
}
