/*
 * Helper routines that turn PowerPoint content into text: bullet labels in arabic, letter and
 * roman styles, a plain-text report of presentation details and fonts, picture-bullet image
 * sources taken from slide HTML, and an appending log writer. ConvertBulletTextforDisplay picks
 * the format from the PowerPoint bullet-type name and calls getAlphabet or CalculateRoman;
 * CalculateRoman builds its numerals through GenerateNumber. writeFontsFile gathers its report and
 * hands it to writeTextFile. Most methods swallow their own exceptions and return an empty or
 * partial result instead of throwing.
 */
using System;
using System.IO;
using System.Collections;

using System.Text;


using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;


namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
	/// <summary>
	/// This class has all sub functions required to convert Powerpoint presentation to XML.
	/// </summary>
	public class PPT2XMLconvertionLibrary
	{

		#region Constructor


		/// <summary>
		/// Default Constructor, Initializes an instance of conversionlibrary.
		/// </summary>
        public PPT2XMLconvertionLibrary()
		{
		}

		#endregion


		#region Properties 
		
		/// <summary>
		/// Function to Convert Bullets Into Display Text Depending Upon Type And Number Of Bullets. 
		/// </summary>
		/// <param name="PPtBulletType">Bullet Type</param>
		/// <param name="pptBulletNumber">Bullet Number</param>
		/// <returns>Converted Text String</returns>
		public string ConvertBulletTextforDisplay(string PPtBulletType, string pptBulletNumber)
		{
			// The result is "" when pptBulletNumber is not an integer. The conversion just below
			// throws before any branch is chosen, and the catch leaves this initial value, even
			// for the arabic styles that only echo the text.
			string strConvertedText = "";

			try
			{

				// rempp is the letter position from 1 to 26, and division is the number of full
				// passes through the alphabet before this number. So 26 gives "Z", 27 gives rempp
				// 1 and division 1 ("AA"), and 53 gives rempp 1 and division 2 ("AAA"). 0 also
				// maps to "Z", because -1 / 26 truncates to 0.
				int rempp = System.Convert.ToInt32(pptBulletNumber) % 26;
				if(rempp==0)
					rempp = 26;
				int division = (System.Convert.ToInt32(pptBulletNumber) - 1) / 26;

				if (PPtBulletType == "ppBulletArabicPeriod")
				{
					strConvertedText = pptBulletNumber + ".";
				}
				else if (PPtBulletType == "ppBulletArabicPlain")
				{
					strConvertedText = pptBulletNumber;
				}
				else if (PPtBulletType == "ppBulletArabicParenBoth")
				{
					strConvertedText = "(" + pptBulletNumber + ")";
				}
				else if (PPtBulletType == "ppBulletArabicParenRight")
				{
					strConvertedText = pptBulletNumber + ")";
				}

				else if (PPtBulletType == "ppBulletAlphaUCPeriod")
				{
					
					strConvertedText = getAlphabet("UC",rempp,division) + ".";
				}
				else if (PPtBulletType == "ppBulletAlphaUCParenRight")
				{
					strConvertedText = getAlphabet("UC",rempp,division) + ")";
				}
				else if (PPtBulletType == "ppBulletAlphaUCParenBoth")
				{
					strConvertedText = "(" + getAlphabet("UC",rempp,division) + ")";
				}

				else if (PPtBulletType == "ppBulletAlphaLCPeriod")
				{
					strConvertedText = getAlphabet("LC",rempp,division) + ".";
				}
				else if (PPtBulletType == "ppBulletAlphaLCParenRight")
				{
					strConvertedText = getAlphabet("LC",rempp,division) + ")";
				}
				else if (PPtBulletType == "ppBulletAlphaLCParenBoth")
				{
					strConvertedText = "(" + getAlphabet("LC",rempp,division) + ")";
				}


				else if (PPtBulletType == "ppBulletRomanUCPeriod")
				{
					
					strConvertedText = CalculateRoman(pptBulletNumber) + ".";
				}
				else if (PPtBulletType == "ppBulletRomanUCParenRight")
				{
					strConvertedText = CalculateRoman(pptBulletNumber) + ")";
				}
				else if (PPtBulletType == "ppBulletRomanUCParenBoth")
				{
					strConvertedText = "(" + CalculateRoman(pptBulletNumber) + ")";
				}

				else if (PPtBulletType == "ppBulletRomanLCPeriod")
				{
					strConvertedText = CalculateRoman(pptBulletNumber).ToLower() + ".";
				}
				else if (PPtBulletType == "ppBulletRomanLCParenRight")
				{
					strConvertedText = CalculateRoman(pptBulletNumber).ToLower() + ")";
				}
				else if (PPtBulletType == "ppBulletRomanLCParenBoth")
				{
					strConvertedText = "(" + CalculateRoman(pptBulletNumber).ToLower() + ")";
				}
					
					// Default case added for Else.
				else
				{
					// Unknown bullet types fall back to the number text as given.
					strConvertedText = pptBulletNumber;
				}
			}
			catch(System.Exception e)
			{
				
				try
				{
				}
				catch
				{
				}
  
			}
			return strConvertedText;
		}


		/// <summary>
		/// Function To Get Letter From ALphabet String
		/// </summary>
		/// <param name="strTextCase">Text Case ("UC" or "LC")</param>
		/// <param name="intTextPosition">Position</param>
		/// <param name="intRepeatCount">Number of Times To Be Repeated</param>
		/// <returns>String</returns>
		private string getAlphabet(string strTextCase, int intTextPosition, int intRepeatCount)
		{
			string strReturnString = "";
			try
			{
				string strlCase = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				string strLCase = "abcdefghijklmnopqrstuvwxyz";
				string strSingleCharacter = "";

				// Any case text other than "UC", after trimming and uppercasing, selects lower
				// case.
				if(strTextCase.ToUpper().Trim() == "UC")
					strSingleCharacter = strlCase.Substring(intTextPosition - 1, 1);
				else
					strSingleCharacter = strLCase.Substring(intTextPosition - 1, 1);


				// A repeat count of n writes the letter n + 1 times, so count 1 gives "AA". A
				// position outside 1 to 26 makes Substring throw, and the catch returns "".
				if (intRepeatCount == 0)
					strReturnString = strSingleCharacter;
				else
				{
					for(int i=0;i<= intRepeatCount;i++)
						strReturnString += strSingleCharacter;
				}
			}
				
			catch(System.Exception e)
			{
				try
				{
				}
				catch
				{
				}
			} 
			return strReturnString;
		}

		/// <summary>
		/// Function To Convert Arabic Numbers Into Roman Numerals.
		/// </summary>
		/// <param name="strArabic">Arabic Numerals</param>
		/// <returns>Roman Numerals</returns>
		private string CalculateRoman(string strArabic )
		{
			//if Arabic number is empty or nothing then display appropriate message.
			if (strArabic == "")
				return "Nothing";
			else
			{
				// Callers get these strings as the label itself: "Nothing" for empty text, "Arabic
				// out of range!" outside 1 to 5000, and "" for text that does not parse.
				try
				{
					int arabic  = System.Convert.ToInt32(strArabic);
					System.Text.StringBuilder romanNumeral = new System.Text.StringBuilder();

					if (arabic < 1 || arabic > 5000)
						return "Arabic out of range!";
					// The digits are first written additively, largest value first, and the
					// replacements then turn runs of four into subtractive pairs. For 9, "VIIII"
					// becomes "VIV" and then "IX"; for 90, "LXXXX" becomes "LXL" and then "XC".
					// The order of the Replace calls matters, because the second pattern of each
					// pair only appears after the first has run. Thousands are not contracted, so
					// 4000 stays "MMMM".
					romanNumeral.Append(this.GenerateNumber(ref arabic, 1000, 'M'));
					romanNumeral.Append(this.GenerateNumber(ref arabic, 500, 'D'));
					romanNumeral.Append(this.GenerateNumber(ref arabic, 100, 'C'));
					romanNumeral.Append(this.GenerateNumber(ref arabic, 50, 'L'));
					romanNumeral.Append(this.GenerateNumber(ref arabic, 10, 'X'));
					romanNumeral.Append(this.GenerateNumber(ref arabic, 5, 'V'));
					romanNumeral.Append(this.GenerateNumber(ref arabic, 1, 'I'));
					romanNumeral.Replace("IIII", "IV");
					romanNumeral.Replace("VIV", "IX");
					romanNumeral.Replace("XXXX", "XL");
					romanNumeral.Replace("LXL", "XC");
					romanNumeral.Replace("CCCC", "CD");
					romanNumeral.Replace("DCD", "CM");
					return romanNumeral.ToString();
				}
				catch(System.Exception e)
				{
					try
					{
					}
					catch
					{
					}
					return "";
				} 
				
			}
		}

		/// <summary>
		/// Private function to a Append to a string.
		/// </summary>
		private string GenerateNumber(ref int value, int magnitude, char letter)
		{
			// The letter is appended once per whole magnitude and subtracted from value through
			// the ref parameter, so the next call sees only the remainder: value 2600 with
			// magnitude 1000 returns "MM" and leaves 600.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			while (value >= magnitude)
			{
				sb.Append(letter);
				value -= magnitude;
			}
			return sb.ToString();
		}

		#endregion



		#region Update Fonts File object
		/// <summary>
		/// Function To Write Font File.
		/// </summary>
		/// <param name="objPresentation">PowerPoint Presentation Object</param>
		/// <param name="strPath4FontsFile">Font File's Path</param>
		/// <param name="strPPTFilePath">Original PowerPoint File's Path</param>
		/// <param name="boolBuildSuccess">Build Status</param>
		public void writeFontsFile(PowerPoint.Presentation objPresentation, string strPath4FontsFile, string strPPTFilePath, bool boolBuildSuccess)
		{
			// The report is built in a fixed order: presentation properties, source file name and
			// size, a numbered font list, and a success section only when boolBuildSuccess is
			// true. The first two sections have their own catch, so a failing property just leaves
			// that part out. A failure while listing fonts or writing the file is swallowed by the
			// outer catch, and no file is written.
			try
			{

				StringBuilder sbFontNames = new StringBuilder();
				StringBuilder sbText4File = new StringBuilder();
				StringBuilder sbFontNames1 = new StringBuilder();

				sbText4File.Append("Presentation Info: " + System.Environment.NewLine);

				// Write Presentation Information To The File

				try
				{
					sbText4File.Append("Name : " + objPresentation.Name.ToString() + System.Environment.NewLine);
					sbText4File.Append("Full Name : " + objPresentation.FullName.ToString() + System.Environment.NewLine);
					sbText4File.Append("Total Slides in Preasentation : " + objPresentation.Slides.Count.ToString() + System.Environment.NewLine);
					sbText4File.Append("Default Language : " + objPresentation.DefaultLanguageID.ToString() + System.Environment.NewLine);
				}
				catch{}

				// Write Original File Information

				System.IO.FileInfo objfile;
				
				
				try
				{
					// The file name is the text after the last backslash.
					sbText4File.Append("PPT file Name : " + strPPTFilePath.Substring(strPPTFilePath.LastIndexOf("\\") + 1) + System.Environment.NewLine);
				
					objfile = new System.IO.FileInfo(strPPTFilePath);
				
				
					sbText4File.Append("PPT file Size : " + objfile.Length.ToString() + System.Environment.NewLine);
			
				}
				catch
				{

				}				

				//  Write fonts to the file

				int iii;
				sbText4File.Append(System.Environment.NewLine + "Fonts Used : " + System.Environment.NewLine);
				// Fonts.Item is 1-based, hence iii + 1; the same number labels each line, as in
				// "1. " followed by the font name.
				for(iii=0;iii<objPresentation.Fonts.Count;iii++)
				{
					sbText4File.Append(System.Convert.ToString(iii+1) + ". ");
					sbText4File.Append(objPresentation.Fonts.Item((iii+1)).Name.ToString());

					sbFontNames.Append(objPresentation.Fonts.Item((iii+1)).Name.ToString());

					sbFontNames1.Append(objPresentation.Fonts.Item((iii+1)).Name.ToString());
					
					sbText4File.Append(" ");
					sbText4File.Append(System.Environment.NewLine);
				}

				if (boolBuildSuccess==true)
				{
					try
					{

						// Update build status to log
						sbText4File.Append(System.Environment.NewLine + "Conversion Info : " + System.Environment.NewLine);
						sbText4File.Append("Conversion status : Completed Successfully." + System.Environment.NewLine);
                    

					}
					catch { }
				}



				string strPresentationInfo = sbText4File.ToString();

				writeTextFile(strPath4FontsFile, sbText4File.ToString());
			}
			catch (System.Threading.ThreadAbortException threadAbortException)
			{
				throw threadAbortException;
			}
			catch
			{

			}
		}

		/// <summary>
		/// Function for writting Text File.
		/// </summary>
		/// <param name="strFilePath">File Path</param>
		/// <param name="strFileText">Text To Be Written To The File</param>
		private void writeTextFile(string strFilePath, string strFileText)
		{
			// Any existing file is deleted first, so each call replaces the report, and WriteLine
			// adds one line break after the text. Exceptions here are not caught and reach the
			// catch in writeFontsFile.
			if(System.IO.File.Exists(strFilePath))
				System.IO.File.Delete(strFilePath);
			
			System.IO.TextWriter objSW = new System.IO.StreamWriter(strFilePath);
			objSW.WriteLine(strFileText);
			objSW.Flush();
			objSW.Close();
			objSW = null;



		}
		
		
		/// <summary>
		/// Function to Retrieve Picture Bullets From HTML tags
		/// </summary>
	    internal Hashtable FindPictureBullets(string slideHTML)

        {

            // Keys are ints starting at 1, one per occurrence of the mso-special-format style. The
            // first pass stores, for each occurrence, the rest of the HTML from one character into
            // the tag. The second pass replaces that with the picture bullet's src text, or with
            // "" when the format is not a bullet image.
            Hashtable _picbullets = new Hashtable();

            try
            {

			    string _tag = "";
			
			    _tag = "style='mso-special-format:";
			
			    string _slideHTML = slideHTML;
			
			    int _count = 0;
			
			    // Cutting at i + 1 drops the tag's first character, so the next IndexOf finds the
			    // following occurrence instead of the same one; each stored string therefore
			    // starts with the 25 remaining tag characters.
			    while(_slideHTML.IndexOf(_tag)>-1)
			    {
				
				    _count++;
				
				    int i = _slideHTML.IndexOf(_tag);
				
				    _slideHTML = _slideHTML.Substring(i+1);
				
				    _picbullets.Add(_count,_slideHTML);
				
			    }
			
			    for(int i=1;i<=_count;i++)
			    {
				
				    _tag = "mso-bullet-image:";
				
				    // Position 25 is just after the tag, and the 40-character window looks for
				    // mso-bullet-image: inside the format value. A stored string shorter than 65
				    // characters makes this IndexOf throw; the catch then returns the table with
				    // that entry and the later ones still holding raw HTML.
				    if(_picbullets[i].ToString().IndexOf(_tag,25,40)>-1)
				    {
					
					    string _temp = _picbullets[i].ToString();
					
					    _tag = "<![if !ppt]>";
					
					    int _j = _temp.IndexOf(_tag);
					
					    _tag = "<![endif]>";
					
					    int _k = _temp.IndexOf(_tag);
					
					    // The image markup runs from the first "<![if !ppt]>" to the first
					    // "<![endif]>" in the remaining HTML. From it the text after "src=" up to
					    // "alt=" is kept, with CRLF pairs removed and any quotes or spaces left as
					    // they appear.
					    string _tt = _temp.Substring(_j,(_k-_j));
					
					    _tag = "src=";
					
					    string __temp = _tt.Substring(_tt.IndexOf(_tag)+4);
					
					    _tag = "alt=";
					
					    string ___temp = __temp.Substring(0,__temp.IndexOf(_tag));
					
					
					
					    _picbullets[i] = ___temp.Replace("\r\n","");

				    }else{
					
					    _picbullets[i] = "";
					
				    }
				
			    }
            }
            catch(Exception ex)
            {
                string ss; ss = ex.ToString();
            }
            
			
			return _picbullets;
		}

		#endregion

	}

    /// <summary>
    /// Class To Write Log File.
    /// </summary>
    public class writeLogFile
    {
        /// <summary>
        /// Function To Write Log File
        /// </summary>
        /// <param name="filePath">Log File Path</param>
        /// <param name="errorMessage">Error Message</param>
        /// <param name="errorCode">Error Code</param>
        public void WriteLog(string filePath, string errorMessage, string errorCode)
        {
            FileStream fStream = null;
            StreamWriter log = null;

            try
            {
                // An existing log is appended to and a missing one is created; FileShare.Read lets
                // readers open the log while it is being written. Each call adds two lines: the
                // current time with "---" and the code, then the message.
                if (File.Exists(filePath))
                {
                    fStream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
                else
                {
                    fStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);
                }

                log = new StreamWriter(fStream);

                //  Write to the stream
                log.WriteLine(DateTime.Now + "---" + errorCode);
                log.WriteLine(errorMessage);

                log.Flush();

            }
            catch (System.Threading.ThreadAbortException TE)
            {

                // Errors are discarded so logging does not fail the caller, although a thread
                // abort is still re-raised by the runtime at the end of its catch block.
                TE = null;

            }
            catch (System.Exception e)
            {
                e = null;
            }

            finally
            {
                //  Close(Release) the stream
                if (fStream != null)
                {
                    // The writer's text was flushed into the stream above, and closing the
                    // FileStream writes it out and releases the file.
                    fStream.Close();
                    fStream = null;

                    if (log != null)
                        log = null;
                }

            }


        }

    }
}
