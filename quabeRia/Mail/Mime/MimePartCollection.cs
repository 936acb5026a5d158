namespace IM.quabeRia.Web.Mail.Mime;

using System;
using System.Collections;

/// <summary>Secure MIME part collection.</summary>
public class MimePartCollection : ICloneable
{
	/// <summary>
	/// Holds clones of the parts that were passed in. Contains, IndexOf and Remove on an ArrayList
	/// use Equals, so duplicate checks, Get and Remove all depend on how MimePart defines equality.
	/// The indexer and Get return clones, but GetEnumerator yields the stored parts themselves.
	/// </summary>
	private ArrayList mimeParts;

	/// <summary>Creates a new mime part collection.</summary>
	public MimePartCollection() => mimeParts = new ArrayList();

	/// <summary>Creates a new mime part collection that is a copy of the given collection.</summary>
	public MimePartCollection(MimePartCollection mimePartCollection) {
		if (mimePartCollection == null) {
			throw new ArgumentNullException("mimePartCollection");
		}
		mimeParts = new ArrayList();
		// Each part is cloned, so the new collection shares no part objects with the source.
		foreach (MimePart mimePart2 in mimePartCollection) mimeParts.Add(mimePart2.Clone());
	}

	/// <summary>Adds a mime part to the collection.</summary>
	/// <remarks>The mime part is cloned when placed in the collection.</remarks>
	public void Add(MimePart mimePart) {
		MimePart arpaAddress;
		if (mimePart == null) {
			throw new ArgumentNullException("mimePart");
		}
		// The part is cloned before storing, so later changes by the caller do not reach the
		// stored copy.
		arpaAddress = (MimePart)mimePart.Clone();
		if (!mimeParts.Contains(arpaAddress)) {
			mimeParts.Add(arpaAddress);
		} else {
			// A duplicate, as judged by Equals, throws instead of being ignored.
			throw new ApplicationException("The mimePart was not added because it already exists in the collection.");
		}
	}

	/// <summary>Removes a mime part from the collection.</summary>
	public void Remove(MimePart mimePart) {
		if (mimePart == null) {
			throw new ArgumentNullException("mimePart");
		}
		// Removing a part that is not present does nothing, because ArrayList.Remove ignores
		// missing items.
		mimeParts.Remove(mimePart);
	}

	/// <summary>Gets a mime part from the collection.</summary>
	/// <remarks>The value returned is a clone of the value stored in the collection.</remarks>
	public MimePart Get(MimePart mimePart) {
		int index;
		// Any part that compares equal can be used as the key, so a probe object with only the
		// identifying fields set is enough.
		index = mimeParts.IndexOf(mimePart);
		if (index >= 0) {
			return (MimePart)((MimePart)mimeParts[index]).Clone();
		} else {
			throw new ApplicationException("The requested mimePart does not exist in the collection.");
		}
	}

	/// <summary>Inserts a mime part as the first part in the collection.</summary>
	/// <remarks>The mime part is cloned when placed in the collection.</remarks>
	public void Insert(MimePart mimePart) {
		MimePart arpaAddress;
		if (mimePart == null) {
			throw new ArgumentNullException("mimePart");
		}
		arpaAddress = (MimePart)mimePart.Clone();
		if (!mimeParts.Contains(arpaAddress)) {
			// Index 0 makes this part the first one enumerated, and therefore the first one
			// written.
			mimeParts.Insert(0, arpaAddress);
		} else {
			// A duplicate throws here just as it does in Add.
			throw new ApplicationException("The requested mimePart already exists in the collection.");
		}
	}

	/// <summary>Clears all mime parts from the collection.</summary>
	public void Clear() => mimeParts.Clear();

	/// <summary>Gets whether this collection contains a particular mime part.</summary>
	public bool Contains(MimePart mimePart) {
		if (mimePart == null) {
			throw new ArgumentNullException("mimePart");
		}
		return mimeParts.Contains(mimePart);
	}

	/// <summary>Gets the number of mime parts in the collection.</summary>
	public int Count => mimeParts.Count;

	/// <summary>Gets a mime part from the collection.</summary>
	/// <remarks>This property cannot be used to set a value. The value returned is
	/// a clone of the value stored in the collection.</remarks>
	public MimePart this[int index] => (MimePart)((MimePart)mimeParts[index]).Clone();

	/// <summary>Enumerates through the mime parts in the collection.</summary>
	public IEnumerator GetEnumerator() => mimeParts.GetEnumerator();

	/// <summary>Copies the mime parts in the collection to an array.</summary>
	public void CopyTo(Array array, int index) => mimeParts.CopyTo(array, index);

	/// <summary>Converts the mime parts in the collection to an array.</summary>
	public MimePart[] ToArray() => (MimePart[])mimeParts.ToArray(typeof(MimePart));

	/// <summary>Returns a new mime part collection that is a copy of the instance.</summary>
	public object Clone() => new MimePartCollection(this);
}
