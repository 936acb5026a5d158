/*
 * Parses the XML of one table shape into a TableObject: the table image with its rectangle, a
 * jagged array of rows of cells and the animations on the whole table. Each cell holds its
 * rectangle, fill color and lines of text. Lines go through TextBox.parseTextXml and animations
 * through AnimationProperties.parseAnimationXml, each given the table rotation, the screen
 * adjustment and the shared animationTime list. CmExcep must be set before parsing, because it is
 * handed to every nested parser and used to log and rethrow XmlException.
 */
using System;
using System.Collections;
using System.Xml;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for TableObject.
	/// A table: the image of the table, its rows of cells and its animations.
	/// </summary>
    [CLSCompliant(true)]
	internal class TableObject : IDisposable, System.Collections.IEnumerable
	{
		public TableObject()
		{
			// Sets the invariant culture on the current thread. parseTableXML constructs a
			// TableObject before any double.Parse, so rotations are read with '.' as the decimal
			// separator.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]
		internal RensaLioException cmExcep = null;
		internal string tableImage = null;
		internal PositionObjects tablePosition = null;
		internal TableCellInfo[][] rowInformation = null;
		internal AnimationProperties[] animationsOnTable = null;
		#endregion

		#region [Getter Setters]
		internal RensaLioException CmExcep
		{
			set{cmExcep = value;}
		}

		internal string TableImageAsBkg
		{
			get{return tableImage;}
			set{tableImage = value;}
		}

		internal PositionObjects TablePosition
		{
			get{return tablePosition;}
			set{tablePosition = value;}
		}

		internal TableCellInfo[][] RowInformation
		{
			get{return rowInformation;}
			set{rowInformation = value;}
		}

		internal AnimationProperties[] AnimationsOnTable
		{
			get{return animationsOnTable;}
			set{animationsOnTable = value;}
		}
		#endregion

		#region [Parse Table]
		internal TableObject parseTableXML(string tableTagXml, ref SortedList animationTime, bool useRehearseTime, ExtraTags extraTags)
		{
			XmlDocument xmldoc = null;
			TableObject tableObj = new TableObject();
			double adjX = extraTags.ScrAdjX;
			double adjY = extraTags.ScrAdjY;
			try
			{
				xmldoc = new XmlDocument();
				xmldoc.LoadXml(tableTagXml);
				XmlNode node = xmldoc.SelectSingleNode("//type");

				double rotation = 0;
				// Without a rotation attribute, the table and its lines and animations all use 0.
				if(node.Attributes.GetNamedItem("rotation") != null) rotation = double.Parse(node.Attributes.GetNamedItem("rotation").Value);

				PositionObjects posObj = new PositionObjects();
				XmlNode imageNode = node.SelectSingleNode("Tableimage");
				// Without a Tableimage child, the rectangle stays all zeros and TableImageAsBkg
				// stays null.
				if(imageNode != null)
				{
					posObj = PositionObjects.FromAttributes(imageNode, adjX, adjY);
					if(imageNode.Attributes.GetNamedItem("name") != null) tableObj.TableImageAsBkg = imageNode.Attributes.GetNamedItem("name").Value;
				}
				tableObj.TablePosition = posObj;

				// Rows and cells
				XmlNodeList rowNodes = node.SelectNodes("row");
				// Only direct row children of type count. Each row gets an array sized by its own
				// col count, so rows can differ in length, and a table without rows gets an empty
				// outer array.
				tableObj.RowInformation = new TableCellInfo[rowNodes.Count][];
				int r = 0;
				foreach(XmlNode rowNode in rowNodes)
				{
					XmlNodeList colNodes = rowNode.SelectNodes("col");
					tableObj.RowInformation[r] = new TableCellInfo[colNodes.Count];
					int c = 0;
					foreach(XmlNode colNode in colNodes)
					{
						TableCellInfo cell = new TableCellInfo();
						cell.cellPosition = PositionObjects.FromAttributes(colNode, adjX, adjY);

						// fill color is written as transparency + RGB, 3 digits each
						if(colNode.SelectSingleNode("fillcolor") != null)
						{
							string fillColor = colNode.SelectSingleNode("fillcolor").InnerText;
							// Only the last 9 characters are used, as RRRGGGBBB in decimal:
							// "000255128064" gives "255128064" and then "#FF8040". Cells without a
							// fillcolor keep "#FFFFFF".
							cell.fillColorCell = "#" + ExtraFunctions.GetHexaDecimal(fillColor.Substring(fillColor.Length - 9));
						}

						XmlNodeList lineNodes = colNode.SelectNodes("line");
						// A cell with no line children keeps TextInLine null rather than an empty
						// array.
						if(lineNodes.Count > 0)
						{
							cell.TextInLine = new TextBox[lineNodes.Count];
							int l = 0;
							foreach(XmlNode lineNode in lineNodes)
							{
								TextBox textBoxObj = new TextBox();
								textBoxObj.CmExcep = cmExcep;
								// The flag tells parseTextXml whether the line has its own
								// animation child. animationTime is passed by ref, so every line
								// adds to the same list in document order, cell by cell, before
								// the table animations below.
								cell.TextInLine[l] = textBoxObj.parseTextXml(lineNode.OuterXml, rotation, lineNode.SelectSingleNode("animation") != null, ref animationTime, useRehearseTime, extraTags);
								l++;
							}
						}
						tableObj.RowInformation[r][c] = cell;
						c++;
					}
					r++;
				}

				//Animations on the table
				XmlNodeList nodelist = node.SelectNodes("animation");
				if(nodelist.Count > 0)
				{
					tableObj.AnimationsOnTable = new AnimationProperties[nodelist.Count];
					int i = 0;
					foreach(XmlNode animNode in nodelist)
					{
						AnimationProperties animObj = new AnimationProperties();
						animObj.cmExcep = cmExcep;
						// The table rectangle is given for both rectangle arguments, whereas the
						// text shape passes two different ones.
						tableObj.AnimationsOnTable[i] = animObj.parseAnimationXml(animNode.OuterXml, rotation, posObj, posObj, "Table", ref animationTime, useRehearseTime, extraTags);
						i++;
					}
				}
			}
			catch(XmlException xmlexeption)
			{
				cmExcep.CustomisedMessage = xmlexeption.Message;
				cmExcep.Description = xmlexeption.ToString()+"\r\n"+((xmlexeption.InnerException != null)?xmlexeption.InnerException.ToString():"null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"TableObject_160");
				throw cmExcep;
			}
			finally
			{
				xmldoc = null;
			}
			return tableObj;
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return null;
		}

		#endregion
	}
}
