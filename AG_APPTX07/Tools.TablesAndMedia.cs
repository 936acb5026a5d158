/*
 * Turns PowerPoint table and media shapes into XML elements and adds each one to the output XML
 * file at a given XPath through objDomParser.AddElement. The files those elements point at are
 * written into slidePath. ProcessTable records the table's geometry and each cell's position, size
 * and paragraphs, clears the cell text, and then exports the table shape as a PNG. ProcessMedia
 * writes sound or movie attributes and copies the media file. A linked file is copied from its
 * source path. An embedded file is located by CopyAndSaveMediaFiles, which scans the slide's saved
 * HTML for the shape's markup. GetPathInSlideFolder keeps every copied file's destination inside
 * slidePath. These methods share instance state: xmlForFlash, slidePath, currentShape,
 * currentSlide, sbExceptionText and the narration flags.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Win32;

namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {
        #region "Process Table"
        /// <summary>
        /// Builds one "type" element named "table" for objShapeTable, with a "TableCells" child and
        /// a "tableimage" child, and appends it under sXpath. Most steps sit in their own try
        /// blocks, so a failing property only drops that attribute. An exception outside those
        /// blocks is caught at the end of the method, and then nothing at all is added for the
        /// table.
        /// </summary>
        internal void ProcessTable(Shape objShapeTable, string sXpath)
        {
            XmlNode resultElement = null;
            try
            {
                resultElement = null;
                resultElement = xmlForFlash.CreateElement("type");
                XmlAttribute tblAttribute = xmlForFlash.CreateAttribute("name");
                tblAttribute.Value = "table";
                resultElement.Attributes.Append(tblAttribute);
                tblAttribute = null;

                tblAttribute = xmlForFlash.CreateAttribute("id");
                // The id joins the shape name and its Id with an underscore. For example, "Table
                // 3" with Id 5 gives "Table 3_5".
                tblAttribute.Value = objShapeTable.Name + "_" + objShapeTable.Id.ToString();
                resultElement.Attributes.Append(tblAttribute);
                tblAttribute = null;

                tblAttribute = xmlForFlash.CreateAttribute("zorder");
                tblAttribute.Value = objShapeTable.ZOrderPosition.ToString();
                resultElement.Attributes.Append(tblAttribute);
                tblAttribute = null;

                tblAttribute = xmlForFlash.CreateAttribute("rows");
                tblAttribute.Value = objShapeTable.Table.Rows.Count.ToString();
                resultElement.Attributes.Append(tblAttribute);
                tblAttribute = null;

                tblAttribute = xmlForFlash.CreateAttribute("columns");
                tblAttribute.Value = objShapeTable.Table.Columns.Count.ToString();
                resultElement.Attributes.Append(tblAttribute);
                tblAttribute = null;
                // Transparency defaults to 0 and is read only when the fill is visible. The
                // fraction is scaled to a whole percentage, so 0.5 becomes 50. The cast truncates
                // toward zero.
                int tblTransparency = 0;
                if ((objShapeTable.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue))
                    tblTransparency = (int)(objShapeTable.Fill.Transparency * 100f);

                tblAttribute = xmlForFlash.CreateAttribute("transparency");
                tblAttribute.Value = tblTransparency.ToString();
                resultElement.Attributes.Append(tblAttribute);
                tblAttribute = null;

                // Rotation has its own try block, so a shape that throws here is still written,
                // just without a rotation attribute.
                try
                {
                    tblAttribute = xmlForFlash.CreateAttribute("rotation");
                    tblAttribute.Value = objShapeTable.Rotation.ToString();
                    resultElement.Attributes.Append(tblAttribute);
                    tblAttribute = null;
                }
                catch
                {
                }

                int trows = objShapeTable.Table.Rows.Count;
                int tcolumns = objShapeTable.Table.Columns.Count;

                // TableCells repeats the row and column counts read above. Its children are one
                // "row" per table row, each holding one "cell" per column.
                XmlNode tableCells = xmlForFlash.CreateElement("TableCells");
                XmlAttribute tableCellAttribute = xmlForFlash.CreateAttribute("rows");
                tableCellAttribute.Value = trows.ToString();
                tableCells.Attributes.Append(tableCellAttribute);
                tableCellAttribute = null;

                tableCellAttribute = xmlForFlash.CreateAttribute("columns");
                tableCellAttribute.Value = tcolumns.ToString();
                tableCells.Attributes.Append(tableCellAttribute);
                tableCellAttribute = null;

                // The PowerPoint table collections are 1-based, so both loops run from 1 up to and
                // including the count.
                for (int index_row = 1; index_row <= trows; index_row++)
                {
                    XmlNode tRow = xmlForFlash.CreateElement("row");

                    XmlAttribute tRowAttribute = xmlForFlash.CreateAttribute("id");
                    tRowAttribute.Value = (index_row).ToString();
                    tRow.Attributes.Append(tRowAttribute);
                    tRowAttribute = null;
                    float tC_height = 0;

                    try
                    {
                        // The row height is saved before any cell text is cleared, so it can be
                        // written back after the row is done. If reading it fails, the value stays
                        // 0.
                        tC_height = objShapeTable.Table.Rows[index_row].Height;
                    }
                    catch (Exception e1)
                    {
                        string errMess = e1.ToString();
                    }

                    for (int index_column = 1; index_column <= tcolumns; index_column++)
                    {
                        XmlNode tCell = xmlForFlash.CreateElement("cell");
                        XmlAttribute tCellaTTRIBUTE = xmlForFlash.CreateAttribute("id");
                        tCellaTTRIBUTE.Value = index_column.ToString();
                        tCell.Attributes.Append(tCellaTTRIBUTE);
                        tRowAttribute = null;

                        // The "left" value is resolved by a chain of fallbacks. First comes the
                        // cell's own Left. If that throws, column 1 uses the table's Left. Other
                        // columns use the previous cell's Left plus its Width. If that also
                        // throws, the widths of all earlier cells in the row are summed and added
                        // to the table's Left.
                        try
                        {
                            tCellaTTRIBUTE = xmlForFlash.CreateAttribute("left");
                            try
                            {
                                tCellaTTRIBUTE.Value = objShapeTable.Table.Cell(index_row, index_column).Shape.Left.ToString();
                            }
                            catch
                            {
                                if (index_column == 1)
                                    tCellaTTRIBUTE.Value = objShapeTable.Left.ToString();
                                else
                                {
                                    try
                                    {
                                        tCellaTTRIBUTE.Value = System.Convert.ToString(objShapeTable.Table.Cell(index_row, index_column - 1).Shape.Left + objShapeTable.Table.Cell(index_row, index_column - 1).Shape.Width);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            if (objShapeTable.Table.Cell(index_row, index_column - 1).Shape.Width > 0)
                                            {
                                                // Cells whose Width throws are skipped in the sum.
                                                // For example, with table Left 100 and earlier
                                                // widths 50 and 60, column 3 gets 100 + 110 = 210.
                                                // If the sum is 0, no value is assigned.
                                                double cumulative_left = 0;
                                                double cellWidth = 0;
                                                for (int j = (index_column - 1); j > 0; j--)
                                                {
                                                    try
                                                    {
                                                        cellWidth = objShapeTable.Table.Cell(index_row, j).Shape.Width;
                                                        cumulative_left += cellWidth;
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                                if (cumulative_left > 0) tCellaTTRIBUTE.Value = System.Convert.ToString(cumulative_left + objShapeTable.Left);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }


                                }

                            }
                            tCell.Attributes.Append(tCellaTTRIBUTE);
                            tRowAttribute = null;
                        }
                        catch
                        {

                        }

                        // "top" mirrors "left". Row 1 falls back to the table's Top, and later
                        // rows use the cell above's Top plus its Height. If that fallback fails
                        // too, the attribute keeps no value.
                        try
                        {
                            tCellaTTRIBUTE = xmlForFlash.CreateAttribute("top");
                            try
                            {
                                tCellaTTRIBUTE.Value = objShapeTable.Table.Cell(index_row, index_column).Shape.Top.ToString();
                            }
                            catch
                            {
                                if (index_row == 1)
                                    tCellaTTRIBUTE.Value = objShapeTable.Top.ToString();
                                else
                                {
                                    try
                                    {
                                        tCellaTTRIBUTE.Value = System.Convert.ToString(objShapeTable.Table.Cell(index_row - 1, index_column).Shape.Top + objShapeTable.Table.Cell(index_row - 1, index_column).Shape.Height);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            tCell.Attributes.Append(tCellaTTRIBUTE);
                            tRowAttribute = null;
                        }
                        catch
                        {

                        }
                        // Height and width are read straight from the cell shape. Each has its own
                        // try block, so a failure omits only that attribute.
                        try
                        {
                            tCellaTTRIBUTE = xmlForFlash.CreateAttribute("height");
                            tCellaTTRIBUTE.Value = objShapeTable.Table.Cell(index_row, index_column).Shape.Height.ToString();
                            tCell.Attributes.Append(tCellaTTRIBUTE);
                            tRowAttribute = null;
                        }
                        catch
                        {

                        }
                        try
                        {
                            tCellaTTRIBUTE = xmlForFlash.CreateAttribute("width");
                            tCellaTTRIBUTE.Value = objShapeTable.Table.Cell(index_row, index_column).Shape.Width.ToString();
                            tCell.Attributes.Append(tCellaTTRIBUTE);
                            tRowAttribute = null;
                        }
                        catch
                        {

                        }

                        // Text is taken only when both "left" and "top" parse as non-negative
                        // numbers. If either attribute is missing or empty, the conversion throws.
                        // The catch below then leaves the cell with its geometry but without
                        // paragraphs or adjustments, and its text is not cleared.
                        try
                        {
                            double positionLeft = 0;
                            double positionTop = 0;
                            positionLeft = System.Convert.ToDouble(tCell.Attributes["left"].Value);
                            positionTop = System.Convert.ToDouble(tCell.Attributes["top"].Value);
                            if (positionLeft >= 0 && positionTop >= 0)
                            {
                                Cell currentCell = null;
                                currentCell = objShapeTable.Table.Cell(index_row, index_column);
                                XmlNode cellElementNode = null;
                                // The cell shape goes through ProcessTextFrame with an empty path.
                                // Only the "paragraph" children of the element it returns are
                                // used, further down.
                                cellElementNode = ProcessTextFrame(currentCell.Shape, "");
                                double adL = 0;
                                double adT = 0;
                                // adL and adT are offsets written only when positive. They compare
                                // the text's bound box with the cell position worked out above.
                                if (objShapeTable.Table.Cell(index_row, index_column).Shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    double textLeft = objShapeTable.Table.Cell(index_row, index_column).Shape.TextFrame.TextRange.BoundLeft;
                                    double textTop = objShapeTable.Table.Cell(index_row, index_column).Shape.TextFrame.TextRange.BoundTop;
                                    // Example: with positionLeft 100, textLeft 20 and textTop 10,
                                    // the first test gives adL = 100 - 20 + 7.2 = 87.2. Then 20 +
                                    // 87.2 is not below 100, so adL stays 87.2, and adT = 10 - 3 =
                                    // 7. Another example: if only textTop passes its threshold,
                                    // with textLeft 5, adL is still 0 when the second test runs.
                                    // Since 5 < 100, adL becomes 100.
                                    if (textLeft > 7.19999 || textTop > 3.59999)
                                    {
                                        if (textLeft > 7.2 && textLeft < positionLeft)
                                            adL = positionLeft - textLeft + 7.2;
                                        if (textLeft + adL < positionLeft)
                                            adL = positionLeft;
                                        if (textTop > 3.6)
                                            adT = textTop - 3;
                                        if (textTop < 0)
                                            adT = 0 - textTop + 4;
                                    }
                                    // This repeats the negative-top rule for text whose bounds
                                    // fell below both thresholds. For example, textLeft 5 and
                                    // textTop -2 skip the block above and still get adT = 2 + 4 =
                                    // 6.
                                    if (textTop < 0)
                                        adT = 0 - textTop + 4;
                                }
                                if (adL > 0)
                                {
                                    XmlAttribute tCellAdjLeftPosition = xmlForFlash.CreateAttribute("adjustmentleft");
                                    tCellAdjLeftPosition.Value = adL.ToString();
                                    tCell.Attributes.Append(tCellAdjLeftPosition);
                                    tCellAdjLeftPosition = null;
                                }
                                if (adT > 0)
                                {
                                    XmlAttribute tCellAdjTopPosition = xmlForFlash.CreateAttribute("adjustmenttop");
                                    tCellAdjTopPosition.Value = adT.ToString();
                                    tCell.Attributes.Append(tCellAdjTopPosition);
                                    tCellAdjTopPosition = null;
                                }

                                // Each paragraph node from the text frame result is appended to
                                // the cell element. This gives the cell one child per paragraph.
                                XmlNodeList pNodeList = cellElementNode.SelectNodes("paragraph");
                                foreach (XmlNode paraNode in pNodeList)
                                    tCell.AppendChild(paraNode);

                                // The cell's text is cleared only after its paragraphs have been
                                // captured. As a result, the PNG exported below shows the table
                                // without the cell text.
                                try
                                {
                                    if (objShapeTable.Table.Cell(index_row, index_column).Shape.TextFrame.TextRange.Text.Length > 0)
                                        objShapeTable.Table.Cell(index_row, index_column).Shape.TextFrame.TextRange.Text = "";
                                }
                                catch (Exception e1)
                                {
                                    string errm = e1.ToString();
                                }
                            }


                        }
                        catch (Exception e1)
                        {
                            string errorMsg = e1.ToString();
                        }
                        // The cell is appended even if some of its attributes or text failed, so
                        // every row always holds tcolumns cell elements.
                        tRow.AppendChild(tCell);
                    }
                    try
                    {
                        // This writes back the height saved at the start of the row, in case
                        // clearing the text changed it.
                        objShapeTable.Table.Rows[index_row].Height = tC_height;
                    }
                    catch (Exception e1)
                    {
                        string errorMsg = e1.ToString();
                    }
                    tableCells.AppendChild(tRow);
                }
                resultElement.AppendChild(tableCells);

                // tableimage describes the PNG of the whole table. Its left and top are 13 and 14
                // less than the shape's position, so a table at Left 100 and Top 50 gets 87 and
                // 36. Width and height are not changed.
                XmlNode tableimage = xmlForFlash.CreateElement("tableimage");

                XmlAttribute tb_attribute = xmlForFlash.CreateAttribute("left");
                tb_attribute.Value = System.Convert.ToString(objShapeTable.Left - 13);
                tableimage.Attributes.Append(tb_attribute);
                tblAttribute = null;

                tb_attribute = xmlForFlash.CreateAttribute("top");
                tb_attribute.Value = System.Convert.ToString(objShapeTable.Top - 14);
                tableimage.Attributes.Append(tb_attribute);
                tblAttribute = null;

                tb_attribute = xmlForFlash.CreateAttribute("width");
                tb_attribute.Value = objShapeTable.Width.ToString();
                tableimage.Attributes.Append(tb_attribute);
                tblAttribute = null;

                tb_attribute = xmlForFlash.CreateAttribute("height");
                tb_attribute.Value = objShapeTable.Height.ToString();
                tableimage.Attributes.Append(tb_attribute);
                tblAttribute = null;

                // The PNG name puts the shape name and Id together with no separator. For example,
                // "Table 3" with Id 5 becomes "Table 35.png" inside slidePath.
                string fPath = this.slidePath + "\\" + objShapeTable.Name + objShapeTable.Id.ToString() + ".png";
                tb_attribute = xmlForFlash.CreateAttribute("name");
                tb_attribute.Value = fPath;
                tableimage.Attributes.Append(tb_attribute);
                tblAttribute = null;

                // The export runs after every cell has been processed, so it captures the table
                // with its text removed and its row heights restored. An exception here skips the
                // AddElement call below.
                objShapeTable.Export(fPath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppScaleXY);
                resultElement.AppendChild(tableimage);
                objDomParser.AddElement(ppp2XmlFilePath, sXpath, resultElement);
            }
            catch (Exception e)
            {
                string res = e.ToString();
            }
        }
        #endregion
        #region "Process Media"
        /// <summary>
        /// Builds one "type" element for a sound or movie shape and appends it under strXPath. It
        /// records geometry, the media kind, the media file path, animation settings and a PNG
        /// snapshot. The linked-file keys and the embedded lookup use currentShape and currentSlide
        /// rather than objShapeMedia, so those fields describe the shape being processed.
        /// </summary>
        internal void ProcessMedia(Shape objShapeMedia, string strXPath)
        {
            try
            {
                XmlNode resultElement = xmlForFlash.CreateElement("type");
                XmlAttribute objShapeMediaAttribute = xmlForFlash.CreateAttribute("id");
                // Apostrophes in the shape name become underscores in the id. For example, "Bob's
                // clip" with Id 4 gives "Bob_s clip_4".
                objShapeMediaAttribute.Value = objShapeMedia.Name.Replace("'", "_") + "_" + objShapeMedia.Id.ToString();
                resultElement.Attributes.Append(objShapeMediaAttribute);

                objShapeMediaAttribute = null;
                objShapeMediaAttribute = xmlForFlash.CreateAttribute("zorder");
                objShapeMediaAttribute.Value = objShapeMedia.ZOrderPosition.ToString();
                resultElement.Attributes.Append(objShapeMediaAttribute);

                objShapeMediaAttribute = null;
                objShapeMediaAttribute = xmlForFlash.CreateAttribute("left");
                objShapeMediaAttribute.Value = objShapeMedia.Left.ToString();
                resultElement.Attributes.Append(objShapeMediaAttribute);

                objShapeMediaAttribute = null;
                objShapeMediaAttribute = xmlForFlash.CreateAttribute("top");
                objShapeMediaAttribute.Value = objShapeMedia.Top.ToString();
                resultElement.Attributes.Append(objShapeMediaAttribute);

                objShapeMediaAttribute = null;
                objShapeMediaAttribute = xmlForFlash.CreateAttribute("height");
                objShapeMediaAttribute.Value = objShapeMedia.Height.ToString();
                resultElement.Attributes.Append(objShapeMediaAttribute);

                objShapeMediaAttribute = null;
                objShapeMediaAttribute = xmlForFlash.CreateAttribute("width");
                objShapeMediaAttribute.Value = objShapeMedia.Width.ToString();
                resultElement.Attributes.Append(objShapeMediaAttribute);
                objShapeMediaAttribute = null;

                // Sound shapes are named "audio". Every other media type is named "movie", but
                // only sound and movie types get the format and path children below.
                if (objShapeMedia.MediaType == PpMediaType.ppMediaTypeSound)
                {
                    objShapeMediaAttribute = xmlForFlash.CreateAttribute("name");
                    objShapeMediaAttribute.Value = "audio";
                    resultElement.Attributes.Append(objShapeMediaAttribute);
                    objShapeMediaAttribute = null;
                }
                else
                {
                    objShapeMediaAttribute = xmlForFlash.CreateAttribute("name");
                    objShapeMediaAttribute.Value = "movie";
                    resultElement.Attributes.Append(objShapeMediaAttribute);
                    objShapeMediaAttribute = null;
                }
                // sbExceptionText is used as a running log here, not only for errors.
                sbExceptionText.Append("MEDIA TYPE = " + objShapeMedia.MediaType);


                if (objShapeMedia.MediaType == PpMediaType.ppMediaTypeSound)
                {

                    //Add Format Element
                    XmlNode formatElement = xmlForFlash.CreateElement("format");
                    formatElement.InnerXml = objShapeMedia.SoundFormat.Type.ToString();
                    resultElement.AppendChild(formatElement);


                    sbExceptionText.Append("SOURCE PATH = " + objShapeMedia.SoundFormat.SourceFullName);
                    string sPath = objShapeMedia.SoundFormat.SourceFullName;
                    // An empty SourceFullName is treated as embedded media. The file is then found
                    // through the slide HTML by CopyAndSaveMediaFiles, which returns the copied
                    // path, or an empty string if it finds nothing.
                    if (sPath.Length == 0)//Media file is embedded hence can be not found in path
                    {
                        long AnimNo = 0;
                        long AnimDuration = 0;

                        XmlNode embeddedMediaElement = xmlForFlash.CreateElement("embedded");
                        embeddedMediaElement.InnerXml = "T";
                        resultElement.AppendChild(embeddedMediaElement);

                        // isTypeNaration is reset before the call because CopyAndSaveMediaFiles
                        // sets it when the slide HTML marks this media as narration. After the
                        // attribute is written, it is reset again so the next shape starts clear.
                        isTypeNaration = false;

                        XmlNode audiopath = xmlForFlash.CreateElement("audiopath");
                        string audiopathValue = CopyAndSaveMediaFiles(true, currentShape.Id, out AnimNo, out AnimDuration, "audio", currentShape.Name, currentSlide.SlideIndex, currentSlide.Name);
                        audiopath.InnerText = audiopathValue;
                        resultElement.AppendChild(audiopath);

                        if (isTypeNaration)
                        {
                            objShapeMediaAttribute = xmlForFlash.CreateAttribute("narration");
                            objShapeMediaAttribute.Value = "T";
                            resultElement.Attributes.Append(objShapeMediaAttribute);
                            objShapeMediaAttribute = null;
                            isTypeNaration = false;
                        }
                    }
                    else
                    {
                        // Linked media keeps only its file name and is placed directly in
                        // slidePath.
                        string sDestination = this.slidePath + "\\" + System.IO.Path.GetFileName(sPath);

                        System.Xml.XmlNode objShapelinkMedia = xmlForFlash.CreateElement("audiopath");
                        // InnerXml is tried first. A path that is not valid XML content, such as
                        // one containing "&", makes it throw, and InnerText then stores the path
                        // escaped.
                        try
                        {
                            objShapelinkMedia.InnerXml = sDestination;
                        }
                        catch
                        {
                            objShapelinkMedia.InnerText = sDestination;
                        }

                        resultElement.AppendChild(objShapelinkMedia);

                        try
                        {
                            // The copy runs only when the source exists. It overwrites any earlier
                            // copy, and the copy's attributes are then set to Normal.
                            if (System.IO.File.Exists(sPath))
                            {
                                System.IO.File.Copy(sPath, sDestination, true);
                                try
                                {
                                    System.IO.File.SetAttributes(sDestination, FileAttributes.Normal);
                                }
                                catch
                                {

                                }
                            }
                            // The link key is "Slide" + currentSlideCount + "_" + the shape name
                            // without spaces + the Id. For example, slide 3 with shape "Media 2"
                            // and Id 7 gives "Slide3_Media27". In rebuild mode the key is looked
                            // up in the linked-media file.
                            if (preserveLinkedFiles)
                                if (isRebuildPresentation)
                                {
                                    //only for rebuild works
                                    System.Xml.XmlNode linkedMediaNode = objDomParser.GetSlideElement(this.linkedMediaFilePath, "presentation/LinkedFILES/Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id);
                                    // An existing entry with the same source path, where the
                                    // source file is now missing, is restored from
                                    // MediaFolderPath. The restore file is named after the key
                                    // with the destination's extension. An entry with a different
                                    // path has its text replaced with the current path. A missing
                                    // entry is added.
                                    if (linkedMediaNode != null)
                                        if (linkedMediaNode.InnerText.Length > 0 && linkedMediaNode.InnerText == sPath)
                                        {
                                            if (!System.IO.File.Exists(sPath))
                                            {
                                                System.IO.File.Copy(this.MediaFolderPath + "\\" + linkedMediaNode.Name + System.IO.Path.GetExtension(sDestination), sDestination, true);
                                                try
                                                {
                                                    System.IO.File.SetAttributes(sDestination, FileAttributes.Normal);
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                        else
                                            linkedMediaNode.InnerText = sPath;
                                    else
                                    {
                                        objDomParser.AddElement(this.linkedMediaFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, sPath));
                                    }

                                }
                                else
                                {

                                    // Outside rebuild mode, both files get an entry under the same
                                    // key. The output XML stores the copied destination, and the
                                    // linked-media file stores the original source path.
                                    objDomParser.AddElement(this.ppp2XmlFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, sDestination));
                                    objDomParser.AddElement(this.linkedMediaFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, sPath));

                                }


                        }
                        catch (Exception e)
                        {
                            // A failed copy or link update is logged with both paths. The
                            // audiopath element has already been added, so the output still names
                            // the destination.
                            sbExceptionText.Append("Error Copying Media file : " + Environment.NewLine + "from source : " + sPath + " to destination : " + sDestination + " due to " + Environment.NewLine + e.ToString());
                            Console.WriteLine(e.ToString());
                        }
                    }

                }
                else if (objShapeMedia.MediaType == PpMediaType.ppMediaTypeMovie)
                {

                    // Movies use LinkFormat for their source path and a fixed format text instead
                    // of a sound format type.
                    XmlNode formatElement = xmlForFlash.CreateElement("format");
                    formatElement.InnerXml = "MOVIE FILE";
                    resultElement.AppendChild(formatElement);

                    sbExceptionText.Append("SOURCE PATH = " + objShapeMedia.LinkFormat.SourceFullName);
                    string sPath = objShapeMedia.LinkFormat.SourceFullName;
                    if (sPath.Length == 0)
                    {
                        long AnimNo = 0;
                        long AnimDuration = 0;

                        XmlNode embeddedMediaElement = xmlForFlash.CreateElement("embedded");
                        embeddedMediaElement.InnerXml = "T";
                        resultElement.AppendChild(embeddedMediaElement);

                        XmlNode audiopath = xmlForFlash.CreateElement("moviepath");
                        // The "audio" argument does not matter here, because CopyAndSaveMediaFiles
                        // reads the media type only when embedded is false. Unlike the sound
                        // branch, this branch writes no narration attribute.
                        string audiopathValue = CopyAndSaveMediaFiles(true, currentShape.Id, out AnimNo, out AnimDuration, "audio", currentShape.Name, currentSlide.SlideIndex, currentSlide.Name);
                        audiopath.InnerText = audiopathValue;
                        resultElement.AppendChild(audiopath);

                    }
                    else
                    {
                        string sDestination = this.slidePath + "\\" + System.IO.Path.GetFileName(sPath);

                        XmlNode objShapelinkMedia = xmlForFlash.CreateElement("moviepath");
                        try
                        {
                            objShapelinkMedia.InnerXml = sDestination;
                        }
                        catch (Exception)
                        {
                            objShapelinkMedia.InnerText = sDestination;
                        }

                        resultElement.AppendChild(objShapelinkMedia);
                        try
                        {

                            if (System.IO.File.Exists(sPath))
                            {
                                System.IO.File.Copy(sPath, sDestination, true);
                                try { System.IO.File.SetAttributes(sDestination, FileAttributes.Normal); } catch { }
                            }
                            if (preserveLinkedFiles)
                                if (isRebuildPresentation)
                                {
                                    System.Xml.XmlNode linkedMediaNode = objDomParser.GetSlideElement(this.linkedMediaFilePath, "presentation/LinkedFILES/Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id);
                                    if (linkedMediaNode != null)
                                        if (linkedMediaNode.InnerText.Length > 0 && linkedMediaNode.InnerText == sPath)
                                        {
                                            if (!System.IO.File.Exists(sPath))
                                            {
                                                System.IO.File.Copy(this.MediaFolderPath + "\\" + linkedMediaNode.Name + System.IO.Path.GetExtension(sDestination), sDestination, true);
                                                try { System.IO.File.SetAttributes(sDestination, FileAttributes.Normal); } catch { }
                                            }
                                        }
                                        else
                                            linkedMediaNode.InnerText = sPath;
                                    else
                                    {
                                        objDomParser.AddElement(this.linkedMediaFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, sPath));
                                    }
                                }
                                else
                                {
                                    objDomParser.AddElement(this.ppp2XmlFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, sDestination));
                                    objDomParser.AddElement(this.linkedMediaFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + this.currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, sPath));
                                }
                        }
                        catch (Exception e)
                        {
                            sbExceptionText.Append("Error Copying Media file : " + Environment.NewLine + "from source : " + sPath + " to destination : " + sDestination + " due to " + Environment.NewLine + e.ToString());
                            Console.WriteLine(e.ToString());
                        }
                    }

                }

                //check if multimedia is audio or movie
                if (objShapeMedia.MediaType == PpMediaType.ppMediaTypeSound || objShapeMedia.MediaType == PpMediaType.ppMediaTypeMovie)
                {
                    try
                    {
                        sbExceptionText.Append("MEdia Animation");
                        objShapeMediaAttribute = xmlForFlash.CreateAttribute("animationadvancemode");
                        // Any advance mode other than on-click is written as "OnTime".
                        if (objShapeMedia.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnClick)
                            objShapeMediaAttribute.Value = "OnClick";
                        else
                            objShapeMediaAttribute.Value = "OnTime";
                        resultElement.Attributes.Append(objShapeMediaAttribute);
                        objShapeMediaAttribute = null;

                        objShapeMediaAttribute = xmlForFlash.CreateAttribute("animationloopuntilstopped");
                        if (objShapeMedia.AnimationSettings.PlaySettings.LoopUntilStopped == MsoTriState.msoTrue)
                            objShapeMediaAttribute.Value = "T";
                        else
                            objShapeMediaAttribute.Value = "F";
                        resultElement.Attributes.Append(objShapeMediaAttribute);
                        objShapeMediaAttribute = null;

                        objShapeMediaAttribute = xmlForFlash.CreateAttribute("animationpauseanimation");
                        if (objShapeMedia.AnimationSettings.PlaySettings.PauseAnimation == MsoTriState.msoTrue)
                            objShapeMediaAttribute.Value = "T";
                        else
                            objShapeMediaAttribute.Value = "F";
                        resultElement.Attributes.Append(objShapeMediaAttribute);
                        objShapeMediaAttribute = null;

                        objShapeMediaAttribute = xmlForFlash.CreateAttribute("animationplayonentry");
                        if (objShapeMedia.AnimationSettings.PlaySettings.PlayOnEntry == MsoTriState.msoTrue)
                            objShapeMediaAttribute.Value = "T";
                        else
                            objShapeMediaAttribute.Value = "F";
                        resultElement.Attributes.Append(objShapeMediaAttribute);
                        objShapeMediaAttribute = null;

                        objShapeMediaAttribute = xmlForFlash.CreateAttribute("animationstopafterslides");
                        // StopAfterSlides is written as its number, not as T/F.
                        objShapeMediaAttribute.Value = objShapeMedia.AnimationSettings.PlaySettings.StopAfterSlides.ToString();
                        resultElement.Attributes.Append(objShapeMediaAttribute);
                        objShapeMediaAttribute = null;

                    }
                    catch (Exception e)
                    {
                        sbExceptionText.Append(e.ToString());
                    }
                }

                XmlNode impathElement = xmlForFlash.CreateElement("imgpath");
                // The snapshot name comes from currentShape, with dots removed from the name and
                // an underscore before the Id. For example, "Clip.1" with Id 4 gives
                // "Clip1_4.png".
                string _path = this.slidePath + "\\" + this.currentShape.Name.Replace(".", "") + "_" + this.currentShape.Id.ToString() + ".png";
                try
                {
                    impathElement.InnerXml = _path;
                }
                catch
                {
                    impathElement.InnerText = _path;
                }

                try
                {
                    // A failed export is ignored. The imgpath element is still added, naming a
                    // file that may not have been written.
                    objShapeMedia.Export(_path, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppScaleXY);
                }
                catch
                {

                }
                resultElement.AppendChild(impathElement);

                // The finished element is added only if nothing threw outside the inner try
                // blocks. Otherwise the outer catch drops it.
                objDomParser.AddElement(ppp2XmlFilePath, strXPath, resultElement);
            }
            catch (Exception e)
            {
                String k = e.ToString();
            }

        }

        #endregion

        #region "Copy Media File and get HTML Info"

        /// <summary>
        /// Finds the embedded or linked media file for shapeId and copies it into the slide folder.
        /// It returns the destination path, or an empty string when nothing is found. It reads the
        /// current slide's saved HTML, opened from slideHtmlFolderPath under currentSlide.Name.
        /// From that text it takes the animation number, the length and the narration flag that
        /// precede the shape's markup. Exceptions from number parsing and from the copies in the
        /// main path are not caught here.
        /// </summary>
        private string CopyAndSaveMediaFiles(bool embedded, int shapeId, out long AnimNo, out long AnimDuration, string mediatype, string sSourceFileName, int slideIndex, string slideName)
        {

            // anim_NO starts at -1, so callers can tell that no animation number was found. The
            // duration starts at 0.
            long anim_NO = -1;
            long anim_Duration = 0;
            string orgString;
            string final;
            string sourceFileName = "";
            string destFileName = "";
            int j;
            string tempString = "";
            bool isNarration = false;

            // For shapeId 1025 the search text is <v:shape id="_x0000_s1025" including the closing
            // quote. This keeps 1025 from matching a longer id such as 10250.
            orgString = "<v:shape id=\"_x0000_s" + System.Convert.ToString(shapeId) + "\"";

            string hmtlContent = this.objSlideHtmlParser.OpenHTMLSlide(slideHtmlFolderPath, currentSlide.Name).ToString();
            j = hmtlContent.IndexOf(orgString);

            if (j != -1)
            {
                // Only the text before the shape's markup is searched, and IndexOf takes the first
                // match anywhere in it. The lowercase copy makes the narration test ignore case.
                final = hmtlContent.Substring(0, j);

                tempString = final.ToLower();
                j = tempString.IndexOf("isnarration=\"t\"");
                if (j != -1) isNarration = true; else isNarration = false;


                // 21 is the length of <p:animation number=" and the number runs up to the next
                // quote. For example, <p:animation number="4" yields 4. Text that is not numeric
                // makes Convert.ToInt64 throw out of this method.
                j = final.IndexOf("<p:animation number=\"");
                if (j != -1)
                    anim_NO = System.Convert.ToInt64(final.Substring(j + 21, final.IndexOf("\"", j + 21) - j - 21));

                // 8 is the length of length=" so length="3000" yields 3000.
                j = final.IndexOf("length=\"");
                if (j != -1)
                    anim_Duration = System.Convert.ToInt64(final.Substring(j + 8, final.IndexOf("\"", j + 8) - j - 8));

                if (embedded)
                {
                    // For embedded media the href value (6 characters for href=" are skipped) is a
                    // file name relative to slideHtmlFolderPath. Linked media takes the full path
                    // from currentShape instead.
                    j = final.IndexOf("href=\"");
                    if (j != -1) sourceFileName = final.Substring(j + 6, final.IndexOf("\"", j + 6) - j - 6);
                }
                else// If certainly it is link file
                {
                    if (mediatype.Equals("audio"))
                        sourceFileName = currentShape.SoundFormat.SourceFullName;
                    else
                        sourceFileName = currentShape.LinkFormat.SourceFullName;
                }

                // The destination is checked against slidePath before either copy below. Both
                // copies overwrite and then set Normal attributes.
                destFileName = GetPathInSlideFolder(sourceFileName);

                if (embedded)
                {
                    System.IO.File.Copy(slideHtmlFolderPath + "\\" + sourceFileName, destFileName, true);
                    try
                    {
                        System.IO.File.SetAttributes(destFileName, FileAttributes.Normal);
                    }
                    catch
                    {

                    }
                }
                else
                {
                    System.IO.File.Copy(sourceFileName, destFileName, true);
                    try
                    {
                        System.IO.File.SetAttributes(destFileName, FileAttributes.Normal);
                    }
                    catch
                    {

                    }
                }



                AnimNo = anim_NO;
                AnimDuration = anim_Duration;
                sSourceFileName = "";
                // A narration flag sets both hasNarration and isTypeNaration. This method never
                // clears them. ProcessMedia resets isTypeNaration itself.
                if (isNarration)
                {
                    hasNarration = true;
                    isTypeNaration = true;
                }
            }
            else
            {

                // When the shape's markup is missing, three searches are tried in order for
                // embedded media with a name: name=" followed by the name, then v:shapes=" with
                // Picture_x0020_ and the name's last word, then the shape's o:spid. For example,
                // "Media 2" is searched as v:shapes="Picture_x0020_2.
                if (sSourceFileName.Length > 0 && embedded != false)
                {
                    orgString = "name=\"" + sSourceFileName;
                    j = hmtlContent.IndexOf(orgString);
                    if (j == -1)
                    {
                        orgString = "Picture_x0020_" + sSourceFileName.Substring(sSourceFileName.LastIndexOf(" ") + 1);
                        orgString = "v:shapes=\"" + orgString;
                        j = hmtlContent.IndexOf(orgString);
                    }
                    if (j == -1)
                        j = hmtlContent.IndexOf("o:spid=\"_x0000_s" + System.Convert.ToString(shapeId));

                    if (j >= 0)
                    {
                        sourceFileName = String.Empty;

                        string tempFinal = "";

                        try
                        {
                            // The media block starts at the last <p:media before the match. If
                            // there is none, LastIndexOf gives -1 and Substring throws. The catch
                            // then uses the last <p:media in the whole HTML, and throws out of the
                            // method if there is none there either.
                            tempFinal = hmtlContent.Substring(hmtlContent.Substring(0, j).LastIndexOf("<p:media"));
                        }
                        catch
                        {
                            tempFinal = hmtlContent.Substring(j);
                            tempFinal = hmtlContent.Substring(hmtlContent.LastIndexOf("<p:media"));
                        }



                        // The block is cut at its first </p:media> and lowercased. Without a
                        // closing tag it becomes empty, so no href is found and the method returns
                        // an empty string.
                        if (tempFinal.IndexOf("</p:media>") != -1)
                        {
                            tempFinal = tempFinal.Substring(0, tempFinal.IndexOf("</p:media>"));
                            tempFinal = tempFinal.ToLower();
                        }
                        else
                            tempFinal = "";

                        j = tempFinal.IndexOf("isnarration=\"t\"");
                        if (j != -1) isNarration = true; else isNarration = false;

                        orgString = "href=";
                        j = tempFinal.IndexOf(orgString);
                        if (j != -1)
                        {
                            // Adding 6 skips href=" including its quote. The value is cut at the
                            // next quote, trailing backslashes are removed, and only the part
                            // after the last backslash is kept. For example,
                            // href="clip_files\sound1.wav" becomes sound1.wav.
                            sourceFileName = tempFinal.Substring(j + 6);
                            sourceFileName = sourceFileName.Substring(0, sourceFileName.IndexOf("\""));
                            sourceFileName = sourceFileName.TrimEnd('\\');
                            if (sourceFileName.IndexOf("\\") > 0)
                                sourceFileName = sourceFileName.Substring(sourceFileName.LastIndexOf("\\") + 1);
                        };
                        // In this path a failed copy is logged instead of thrown, and the
                        // destination path is returned anyway.
                        if (sourceFileName.Trim().Length > 0)
                        {
                            destFileName = GetPathInSlideFolder(sourceFileName);
                            try
                            {
                                System.IO.File.Copy(slideHtmlFolderPath + "\\" + sourceFileName, destFileName, true);
                            }
                            catch (Exception e)
                            {
                                this.sbExceptionText.Append("Error reading file at " + slideHtmlFolderPath + "\\" + sourceFileName);
                                String ee = e.ToString();
                            }
                            try
                            {
                                System.IO.File.SetAttributes(destFileName, FileAttributes.Normal);
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            destFileName = "";
                        }
                        // These values are replaced at the end of the method by anim_NO, which is
                        // still -1 here, and anim_Duration, which is 0.
                        AnimNo = 0;
                        AnimDuration = 0;
                        sSourceFileName = "";
                        if (isNarration)
                        {
                            hasNarration = true;
                            isTypeNaration = true;
                        }
                    }
                }
                else
                {
                    // Here sSourceFileName is treated as a full path, and only its part after the
                    // last backslash names the destination. For example, C:\media\a.wav is copied
                    // to slidePath\a.wav.
                    destFileName = GetPathInSlideFolder(sSourceFileName.Substring(sSourceFileName.LastIndexOf("\\") + 1));

                    System.IO.File.Copy(sSourceFileName, destFileName, true);
                    try
                    {
                        System.IO.File.SetAttributes(destFileName, FileAttributes.Normal);
                    }
                    catch
                    {

                    }
                }


            }
            // Both out values are assigned on every path that returns. Their final values always
            // come from the parsed locals.
            AnimNo = anim_NO;
            AnimDuration = anim_Duration;
            sSourceFileName = "";
            return destFileName;
        }

        /// <summary>
        /// Returns slidePath + "\" + fileName when its resolved full path starts with slidePath's
        /// full path, compared case-insensitively. Otherwise it retries with only the last path
        /// component of fileName and throws IOException if that also resolves outside. For example,
        /// ..\x.wav resolves outside, so slidePath\x.wav is returned. The unresolved candidate
        /// string is what gets returned.
        /// </summary>
        private string GetPathInSlideFolder(string fileName)
        {
            // The trailing separator makes the prefix test match whole folder names, so a sibling
            // folder whose name merely starts with the slide folder's name does not pass.
            string basePath = Path.GetFullPath(slidePath + "\\");
            string candidate = slidePath + "\\" + fileName;
            if (Path.GetFullPath(candidate).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                return candidate;
            candidate = slidePath + "\\" + Path.GetFileName(fileName);
            if (!Path.GetFullPath(candidate).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Media file name is outside the slide folder: " + fileName);
            return candidate;
        }

        #endregion
    }
}
