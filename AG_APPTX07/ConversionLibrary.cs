/*
 * Turns PowerPoint bullet numbers into the text shown on a slide, and writes a plain-text report
 * about a presentation. ConvertBulletTextforDisplay picks a format from the bullet type name and
 * calls getAlphabet for letter bullets or CalculateRoman for Roman ones. CalculateRoman in turn
 * calls GenerateNumber once per Roman letter. writeFontsFile builds a report with the presentation
 * details and the font list, then hands it to writeTextFile, which replaces any file already at
 * the path. Most failures are caught inside each method, which then returns an empty string or
 * writes nothing.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.PowerPoint;
using ppt = Microsoft.Office.Interop.PowerPoint;

namespace PRIRIRIO.PPT2XML
{
	internal class ConversionLibrary
	{
		
		#region Constructor
		internal ConversionLibrary()
		{
		
		}
		#endregion	
		#region Public Methods

		/// <summary>
		/// Method to change the bullet number Text according to the bullet Type
		/// </summary>
		/// <param name="PPtBulletType">This parameter contains the bullet type</param>
		/// <param name="pptBulletNumber">This parameter contains the bullet number</param>
		/// <returns>Returns the converted text which will be displayed in the Bullet on the slide. If there are 
		/// any exceptions the actual bullet number itself will be returned</returns>
		public string ConvertBulletTextforDisplay(string PPtBulletType,string pptBulletNumber)
		{
			// Returned unchanged when parsing fails, so a bullet number that is not an integer
			// gives "" for every bullet type, the Arabic ones too.
			string strBulletNumberText="";

			try
			{
				// Position is the 1-based letter index and Repeatcnt is how many full 26-letter
				// cycles came before. Both are worked out here for every type, so a bad number
				// throws before any type is checked.
				int Position	= Convert.ToInt32(pptBulletNumber) % 26;
				// A multiple of 26 maps to the last letter rather than index 0: 26 gives Position
				// 26 and Repeatcnt 0, which is "Z".
				if(Position == 0) Position=26;
				// Works together with Position so that 27 gives Position 1 and Repeatcnt 1, and 52
				// gives Position 26 and Repeatcnt 1.
				int Repeatcnt    = (Convert.ToInt32(pptBulletNumber) - 1) / 26;

				//ppBulletArabicPeriod
				if(PPtBulletType == "ppBulletArabicPeriod")
				{
					strBulletNumberText=pptBulletNumber + ".";
				}

				//ppBulletArabicPlain
				else if(PPtBulletType == "ppBulletArabicPlain")
				{
					strBulletNumberText=pptBulletNumber;
				}

				//ppBulletArabicParenBoth
				else if(PPtBulletType == "ppBulletArabicParenBoth")
				{
					strBulletNumberText = "(" + pptBulletNumber + ")";
				}

				//ppBulletArabicParenRight
				else if(PPtBulletType == "ppBulletArabicParenRight")
				{
					strBulletNumberText = pptBulletNumber + ")";
				}

				//ppBulletAlphaUCPeriod
				else if(PPtBulletType == "ppBulletAlphaUCPeriod")
				{
					strBulletNumberText = getAlphabet("UC",Position,Repeatcnt) + ".";
				}

				//ppBulletAlphaUCParenRight
				else if(PPtBulletType == "ppBulletAlphaUCParenRight")
				{
					strBulletNumberText = getAlphabet("UC",Position,Repeatcnt) + ")";
				}

				//ppBulletAlphaUCParenBoth
				else if(PPtBulletType == "ppBulletAlphaUCParenBoth")
				{
					strBulletNumberText = "(" + getAlphabet("UC",Position,Repeatcnt) + ")";
				}

				//ppBulletAlphaLCPeriod
				else if(PPtBulletType == "ppBulletAlphaLCPeriod")
				{
					strBulletNumberText = getAlphabet("LC",Position,Repeatcnt) + ".";
				}

				//ppBulletAlphaLCParenRight
				else if(PPtBulletType == "ppBulletAlphaLCParenRight")
				{
					strBulletNumberText = getAlphabet("LC",Position,Repeatcnt) + ")";
				}

				//ppBulletAlphaLCParenBoth
				else if(PPtBulletType == "ppBulletAlphaLCParenBoth")
				{
					strBulletNumberText = "(" + getAlphabet("LC",Position,Repeatcnt) + ")";
				}

				//ppBulletRomanUCPeriod
				else if(PPtBulletType == "ppBulletRomanUCPeriod")
				{
					strBulletNumberText = CalculateRoman(pptBulletNumber) + ".";
				}

				//ppBulletRomanUCParenRight
				else if(PPtBulletType == "ppBulletRomanUCParenRight")
				{
					strBulletNumberText = CalculateRoman(pptBulletNumber) + ")";
				}

				//ppBulletRomanUCParenBoth
				else if(PPtBulletType == "ppBulletRomanUCParenBoth")
				{
					strBulletNumberText = "(" + CalculateRoman(pptBulletNumber) + ")";
				}

				//ppBulletRomanLCPeriod
				else if(PPtBulletType == "ppBulletRomanLCPeriod")
				{
					strBulletNumberText = CalculateRoman(pptBulletNumber).ToLower() + ".";
				}

				//ppBulletRomanLCParenRight
				else if(PPtBulletType == "ppBulletRomanLCParenRight")
				{
					strBulletNumberText = CalculateRoman(pptBulletNumber).ToLower() + ")";
				}

				//ppBulletRomanLCParenBoth
				else if(PPtBulletType == "ppBulletRomanLCParenBoth")
				{
					strBulletNumberText = "(" + CalculateRoman(pptBulletNumber).ToLower() + ")";
				}

				else
					strBulletNumberText = pptBulletNumber;
			}
			catch(Exception ex)
			{
				// The exception is swallowed, so the caller gets whatever strBulletNumberText held
				// when the failure happened.
				try{
				}catch{}
			}
			return strBulletNumberText;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Builds a letter bullet from a 1-based position (1 to 26) and a repeat count. Any other
		/// case string than "UC" after trimming and upper-casing chooses lower case. A position
		/// outside 1 to 26 makes Substring throw, and the method then returns "".
		/// </summary>
		private string getAlphabet(string strTextCase, int intTextPosition, int intRepeatCount)
		{
			string strRetVal="";

			try
			{
				string strUpperCase = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				string strLowerCase = "abcdefghijklmnopqrstuvwxyz";
				string strSelectedCase="";

				if(strTextCase.ToUpper().Trim() == "UC")
					strSelectedCase = strUpperCase.Substring(intTextPosition-1,1);
				else
					strSelectedCase = strLowerCase.Substring(intTextPosition-1,1);

				// A repeat count of 0 gives a single letter.
				if(intRepeatCount == 0)
				{
					strRetVal = strSelectedCase;
				}
				else
				{
					// The loop runs intRepeatCount + 1 times, so the letter appears once more than
					// the number of completed cycles. Position 1 with count 1 gives "AA", and with
					// count 2 gives "AAA".
					for(int i = 0; i <= intRepeatCount;i++)
					{
						strRetVal +=  strSelectedCase;
					}
				}
			}
			catch(Exception ex)
			{
				try{
				}catch{}
			}
			return strRetVal;
		}
		
		/// <summary>
		/// An empty input returns the literal "Nothing". Text that is not numeric is caught and
		/// returns "".
		/// </summary>
		private string CalculateRoman(string strArabic)
		{	
			if(strArabic=="")
				return "Nothing";

			try
			{
				int arabic;
				arabic=Convert.ToInt32(strArabic);

				StringBuilder roman;
				roman=new StringBuilder();

				// Values outside 1 to 5000 return this message text instead of a numeral, and the
				// caller appends punctuation to it just the same.
				if(arabic < 1 || arabic > 5000)
					return "Arabic out of range!";

				// The calls must run from the largest value to the smallest, because each one
				// takes its share from arabic by reference and leaves the remainder for the next
				// call. For 1994 this gives M, D, CCCC, L, XXXX, and IIII.
				roman.Append(GenerateNumber(ref arabic, 1000, 'M'));
				roman.Append(GenerateNumber(ref arabic, 500, 'D'));
				roman.Append(GenerateNumber(ref arabic, 100, 'C'));
				roman.Append(GenerateNumber(ref arabic, 50, 'L'));
				roman.Append(GenerateNumber(ref arabic, 10, 'X'));
				roman.Append(GenerateNumber(ref arabic, 5, 'V'));				
				roman.Append(GenerateNumber(ref arabic, 1, 'I'));

				// Additive runs are turned into subtractive forms afterwards. 4 goes from IIII to
				// IV.
				roman.Replace("IIII", "IV");
				// This must run after the IIII replacement. 9 is first built as VIIII, becomes
				// VIV, and then becomes IX. The tens and hundreds pairs below follow the same
				// order, so 1994 ends as MCMXCIV.
				roman.Replace("VIV", "IX");

				roman.Replace("XXXX", "XL");
				roman.Replace("LXL", "XC");

				roman.Replace("CCCC", "CD");
				roman.Replace("DCD", "CM");

				return roman.ToString();
			}
			catch(Exception ex)
			{
				try
				{
				}
				catch
				{}
				return "";
			}
		}

		/// <summary>
		/// Used in conversion of arabic numbers to Roman
		/// </summary>
		private string GenerateNumber(ref int value, int magnitude, char letter)
		{
			// Appends the letter once for each whole multiple of magnitude in value and subtracts
			// it each time. For value 37 and magnitude 10 this returns "XXX" and leaves value at
			// 7.
			StringBuilder builder = new StringBuilder();
			
			while(value >= magnitude)
			{
				builder.Append(letter);
				value -= magnitude;
			}

			return builder.ToString();
		}
		#endregion
		
		#region Log Fonts Info
		/// <summary>
		/// Description: This method is used to write Fonts File. This prints the Fonts that are being used by the PPT and gives other information.
		/// </summary>
		/// <param name="objPresentation">Presentation object</param>
		/// <param name="strPath4FontsFile">fonts File path</param>
		/// <param name="strPPTFilePath">Represents the input ppt path</param>
		/// <param name="boolBuildSuccess">Represents the boolean value if the build is successfully converted</param>
		public void writeFontsFile(Presentation objPresentation,string strPath4FontsFile, string strPPTFilePath, bool boolBuildSuccess)
		{
			// Each group of report lines has its own try block. A failure reading presentation
			// properties or the file size only leaves that group out, and the font list is still
			// written.
			try
			{
				StringBuilder sbFontsList = new StringBuilder();
				StringBuilder sbFontsFile = new StringBuilder();
				StringBuilder sbDCFontsList = new StringBuilder();

				sbFontsFile.Append("Presentation Info: " + Environment.NewLine);
				
				try
				{
					sbFontsFile.Append("Name : "+objPresentation.Name.ToString()+Environment.NewLine);
					sbFontsFile.Append("Full Name : "+objPresentation.FullName.ToString()+Environment.NewLine);
					sbFontsFile.Append("Total Slides in Preasentation : "+objPresentation.Slides.Count.ToString()+Environment.NewLine);
					sbFontsFile.Append("Default Language : "+objPresentation.DefaultLanguageID+Environment.NewLine);
				}
				catch(Exception ex)
				{
					
				}

				try
				{
					// Takes the text after the last backslash as the file name. FileInfo.Length
					// then reads the size of the input file on disk.
					sbFontsFile.Append("PPT file Name : "+strPPTFilePath.Substring(strPPTFilePath.LastIndexOf("\\")+1)+Environment.NewLine);
					FileInfo fi = new FileInfo(strPPTFilePath);
					sbFontsFile.Append("PPT file Size : "+fi.Length.ToString()+Environment.NewLine);
				}
				catch(Exception ex)
				{
					
				}

				sbFontsFile.Append(Environment.NewLine+"Fonts Used : "+Environment.NewLine);

				// PowerPoint collections are 1-based, so loop index i reads Fonts[i + 1] and is
				// also printed as the 1-based list number.
				for(int i=0; i < objPresentation.Fonts.Count; i++)
				{
					sbFontsFile.Append(Convert.ToString(i+1)+". ");
					sbFontsFile.Append(objPresentation.Fonts[i+1].Name.ToString());
					sbFontsList.Append(objPresentation.Fonts[i+1].Name.ToString());
					sbDCFontsList.Append(objPresentation.Fonts[i+1].Name.ToString());
					

					sbFontsFile.Append(" ");
					sbFontsFile.Append(Environment.NewLine);
				}

				// The conversion status section is added only when the caller reports success.
				// Otherwise the report ends after the font list.
				if(boolBuildSuccess)
				{
					try
					{
						sbFontsFile.Append(Environment.NewLine+"Conversion Info : "+Environment.NewLine);
						sbFontsFile.Append("Conversion status : Completed Successfully." + Environment.NewLine);
					}
					catch(Exception ex)
					{
					}
				}

				string styleTxt = sbFontsFile.ToString();
				writeTextFile(strPath4FontsFile,sbFontsFile.ToString());
			}
			catch(System.Threading.ThreadAbortException tax)
			{
				throw tax;
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Description: This method writes the text file to the specified path
		/// </summary>
		/// <param name="strFilePath">Represents the input file paths</param>
		/// <param name="strFileText">Represents the input file text</param>
		public void writeTextFile(string strFilePath, string strFileText)
		{
			// Any existing file is deleted first, so the report always replaces earlier contents
			// rather than being appended to them.
			if(File.Exists(strFilePath))
				File.Delete(strFilePath);

			// WriteLine adds a line break after the text. A failure here is not caught in this
			// method and reaches the caller, which in writeFontsFile is swallowed.
			TextWriter tw = new StreamWriter(strFilePath);
			tw.WriteLine(strFileText);
			tw.Flush();
			tw.Close();
			tw = null;
		}


		#endregion
	}
}
