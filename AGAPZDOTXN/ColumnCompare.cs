namespace WelteVan.CM.DC.zip
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Globalization;

	/// <summary>
	/// Context: This class is used for sorting of the Controls. 
	/// </summary>
	public class ColumnCompare : IComparer
    {
		/// <summary>
		/// To set the column with which sorting will be done 
		/// </summary>
        public int currentColumn = 0; // initialize the column index to sort by
		/// <summary>
		/// Sort order of the control data
		/// </summary>
        public System.Windows.Forms.SortOrder sortOrder;
		/// <summary>
		/// Constructor
		/// </summary>
		public ColumnCompare() {}

		/// <summary>
		/// Used to compare the column with which sorting order can be given for ascending or descending order 
		/// </summary>
		/// <param name="x">Listviewitem from which sorting has to be done</param>
		/// <param name="y">Listviewitem from which sorting has to be done</param>
        public int Compare(object x, object y)
        {
			string str1,str2;
            ListViewItem lvItem1 = (ListViewItem)x;
            ListViewItem lvItem2 = (ListViewItem)y;
			int		intReturn = 0;

			str1 = lvItem1.SubItems [currentColumn].Text;
			str2 = lvItem2.SubItems [currentColumn].Text;

			// Columns not listed here leave the result 0 and so sort by column 0 alone.
			switch(currentColumn)
			{
				case 0:
				case 1:
				case 6:	if(this.sortOrder == SortOrder.Ascending)
							intReturn  = String.Compare (str1,str2);
						else
							intReturn  = String.Compare (str2,str1);
						break;
				case 3:
				case 4:
				// Shorter text sorts first, so unpadded digit strings order by value: "9" before
				// "10", where plain text order would put "10" first.
				case 5: if(this.sortOrder == SortOrder.Ascending)
						{
							if(str1.Length < str2.Length)
								intReturn  = -1;
							else if(str1.Length > str2.Length)
								intReturn  = 1;
							else
								intReturn  = String.Compare (str1,str2);
						}
						else
						{
							if(str1.Length < str2.Length)
								intReturn  = 1;
							else if(str1.Length > str2.Length)
								intReturn  = -1;
							else
								intReturn  = String.Compare (str2,str1);
						}
						break;
				// DateTime.Parse throws on text it cannot read, and the exception leaves the sort.
				case 2: DateTimeFormatInfo dFormat =new	DateTimeFormatInfo();
						DateTime fDate = DateTime.Parse(str1); 
						DateTime sDate = DateTime.Parse(str2);
						string FirstDate,SecondDate;
						// The sortable pattern puts the year first with fixed-width fields, so
						// comparing the strings gives chronological order.
						FirstDate = fDate.ToString(dFormat.UniversalSortableDateTimePattern); 
						SecondDate = sDate.ToString(dFormat.UniversalSortableDateTimePattern); 
						if(this.sortOrder == SortOrder.Ascending)
							intReturn  = String.Compare (FirstDate,SecondDate);
						else
							intReturn  = String.Compare (SecondDate,FirstDate);
						break;
			}
			// Ties fall back to column 0 in the same direction, so rows with equal keys still get
			// a fixed order.
			if (intReturn == 0)
			{
				str1 = lvItem1.SubItems [0].Text;
				str2 = lvItem2.SubItems [0].Text;
				if(this.sortOrder == SortOrder.Ascending)
					intReturn  = String.Compare (str1,str2);
				else
					intReturn  = String.Compare (str2,str1);
			}
			return intReturn;
	     }
	}
}
