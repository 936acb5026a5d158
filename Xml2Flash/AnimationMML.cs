using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

namespace PRIRIRIO.Xml2Flash
{
	/// <summary>
	/// Summary description for AnimationMML.
	/// </summary> 
	internal partial class AnimationMML
	{
		#region Global Declarations
		internal double slideWidth;
		internal double slideHeight;
		private ArrayList posXSub = new ArrayList();
		private ArrayList posYSub = new ArrayList();
		private ArrayList scaleSub = new ArrayList();
		private ArrayList alphaSub = new ArrayList();
		private ArrayList sizeSub = new ArrayList();
		private ArrayList angleSub = new ArrayList();
		private bool loopSub = false;
		/// <summary>
		/// Static, so one counter is shared by every instance of the class and starts at 0.
		/// </summary>
		internal static int MaskId=0;
		private int exitFrameSub = 0;
		private bool isExitSub = false;
		private string placepointSub = "";
		private string matrixTag = "";
		
		private double adjWidth = 7.8;
		private double adjHeight = 7.5;
		internal string audioQuality="";

		//Exception Object
		private WelteVan.APException.RensaLioException exceptionObj;

		/// <summary>
		/// Write-only: other code reads the private field, so it stays null until a caller sets it.
		/// </summary>
		public WelteVan.APException.RensaLioException ExceptionObj
		{
			set
			{
				exceptionObj = value;
			}
		}
		#endregion Global Declarations

		/// <summary>
		/// Default Constructor
		/// </summary> 
		public AnimationMML()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region Degrees to Radians
		/// <summary>
		/// Multiplies by pi/180, so 90 gives about 1.5708 and 180 gives pi.
		/// </summary>
		internal static double convertDegree2Radian(double degree)
		{
			return (degree*Math.PI/180);
		}
		#endregion

		#region Regex Methods
		
		/// <summary>
		/// Method for Regex change
		/// </summary>
		/// <param name="originalString">Original String</param>
		/// <param name="changeText">Changed text in the string</param>
		/// <param name="type">Type of regEx change</param>
		/// <returns></returns>
		internal static string regexForEmphasis(string originalString, string changeText, string type)
		{
			Regex regText=null;
			// The type is lower-cased and trimmed, so " Font" selects the "font" case. A null type
			// throws, and a type that no case lists falls through to return null. Each case
			// replaces every match in originalString, and "$1"-style group references in
			// changeText are expanded by Regex.Replace.
			switch(type.ToLower().Trim())
			{
				case "font":
					// Matches a single-quoted face attribute whose value is made only of letters
					// and spaces, such as face='Times New Roman'.
					regText = new Regex("(face=')(([A-Z]||[a-z]||[ ])*)(')");
					return regText.Replace(originalString,changeText);
				case "size":
					// Example: "<font size='12'>" with changeText "size='14'" gives "<font
					// size='14'>"; a value with no digits, such as size='', also matches.
					regText = new Regex("(size=')(([0-9])*)(')");
					return regText.Replace(originalString,changeText);
				case "color":
					// Matches a single-quoted color value that starts with '#' and holds only
					// letters and digits, such as color='#FF00aa'.
					regText = new Regex("(color='#)(([0-9]||[a-z]||[A-Z])*)(')");
					return regText.Replace(originalString,changeText);
				case "fonttag":
					// The "fonttag" and "fontbold" cases use the same pattern, so both rewrite
					// every "<font" opening in the same way.
					regText = new Regex("<font");
					return regText.Replace(originalString,changeText);
				case "fontbold":
					regText = new Regex("<font");
					return regText.Replace(originalString,changeText);
				case "alpha":
					// Unlike the font attributes above, alpha and the clip id are matched with
					// double quotes, as in alpha="50".
					regText = new Regex("(alpha=\")(([0-9])*)(\")");
					return regText.Replace(originalString,changeText);
				case "mc":
					regText = new Regex("</MovieClip>");
					return regText.Replace(originalString,changeText);
				case "mcid":
					// Matches id="Clip_" followed by any digits, including none, so every clip id
					// in the string is replaced by the same changeText.
					regText = new Regex("(id=\"Clip_)([0-9]*)(\")");
					return regText.Replace(originalString,changeText);
				case "text":
					regText = new Regex("<Text");
					return regText.Replace(originalString,changeText);
				case "image":
					regText = new Regex("<Image");
					return regText.Replace(originalString,changeText);
			}
			return null;
		}

		/// <summary>
		/// Method for Regex value get
		/// </summary>
		/// <param name="originalString">Original String</param>
		/// <param name="type">Type of regEx change</param>
		/// <returns></returns>
		internal static ArrayList regexForValue(string originalString, string type)
		{
			Regex regPattern=null;
			ArrayList objArray=new ArrayList();

			// Only "size", "sizevalue" and "color" set a pattern. Any other type leaves regPattern
			// null, and the Matches call below then throws.
			switch(type.ToLower().Trim())
			{				
				case "size":
					regPattern=new Regex("(size=')(([0-9])*)(')");
					break;
				case "sizevalue":
					// The digit run may be empty, so empty matches occur wherever there is no
					// digit. For "size='12'" the result is an empty string first and then "12".
					regPattern=new Regex("(([0-9])*)");
					break;
				case "color":
					regPattern = new Regex("(color='#)(([0-9]||[a-z]||[A-Z])*)(')");
					break;
			}
			// Keeps only the first copy of each matched text, in the order found. Two "size='12'"
			// attributes give one entry.
			foreach (Match nextMatch in regPattern.Matches(originalString))
				if(!objArray.Contains(nextMatch.Value.ToString())) objArray.Add(nextMatch.Value.ToString());
			return objArray; 
			
		}

		/// <summary>
		/// Method for Regex set value
		/// </summary>
		/// <param name="originalString">Original String</param>
		/// <param name="changeText">Changed text in the string</param>
		/// <param name="matchText">Type of text to match</param>
		/// <returns></returns>
		private static string regexForSetValue(string originalString, string changeText,string matchText)
		{
			Regex regText=null;
			// matchText is compiled as a pattern, not a literal, so characters such as '.' or '('
			// need escaping to be matched as text.
			regText = new Regex(matchText);
			return regText.Replace(originalString, changeText);
		}

		
		/// <summary>
		/// Method for Removing Exponent form the string
		/// </summary>
		/// <param name="origString">Original String</param>		
		/// <returns></returns>
		private static string RemoveExponent(string origString)
		{
			try
			{
				// Only an upper-case "E" triggers conversion. Example: "1.5E-05" becomes
				// "0.000015". Up to 15 decimals are kept, so values below about 1E-15 become "0".
				if (origString.IndexOf("E")>= 0)
					return Convert.ToDouble(origString).ToString("0.###############");
				else
					return origString;
			}
			catch
			{
				// A string that cannot be parsed, or a null one (IndexOf throws), is handed back
				// unchanged.
				return origString;
			}
		}

		/// <summary>
		/// Method for getting the exponent value
		/// </summary>
		/// <param name="origString">Original String</param>		
		/// <returns></returns>
		private static string ExponentialValue(string origString)
		{
			try
			{
				// Skips the "E" and the sign after it. "2.5E-07" gives "07", and a string without
				// "E" comes back whole.
				if (origString.IndexOf("E") >= 0)
					return origString.Substring(origString.IndexOf("E")+2);
				else
					return origString;
			}
			catch
			{
				// If "E" is the last character, Substring throws and the original string is
				// returned.
				return origString;
			}
		}

		/// <summary>
		/// Method for Getting the motion path values
		/// </summary>
		/// <param name="motionPathPoints">Motion Path Point</param>
		/// <param name="totalFrames">Total frames for the motionpath</param>
		/// <param name="orignalPointX">OrignalPointX</param>
		/// <param name="orignalPointY">OrignalPointY</param>
		/// <param name="AnimationType">Type of animation msoAnimEffectPathTurnUp|msoAnimEffectPathTurnDown|msoAnimEffectPathUp|msoAnimEffectPathDown|msoAnimEffectPathDiagonalDownRight|msoAnimEffectPathRight|msoAnimEffectPathLeft|msoAnimEffectPathDiagonalUpRight|msoAnimEffectPathHeartbeat|msoAnimEffectPathCurvedSquare</param>
		/// <returns></returns>
		private static string[] GetMotionPathPoints(string motionPathPoints, double totalFrames, double orignalPointX, double orignalPointY,string AnimationType)
		{		
			char[] sep = {':'};
			string[] strOriginal = null;
			string[] strSplit = null;
			double[,] arrLenght;
			double Mx=0,My=0, MoveX=0,LY=0,CX=0, CY=0, CX1=0, CY1=0,LdX=0, LdY=0; 
			double CX2=0,CY2=0,CIY=0,ry=0,ix=0,iy=0,pointY=0;
			double origX=0,origY=0;
			double ChangeTotX=0 , ChangeTotY=0 ;
			bool firstPoint = false,movingStarted=false, CStart=false, firstC=true,changeFrames=false , zeroBypass=false, zeroOrigin=false;
			int j=0, d=0, CFSIndex=0, CIndex=0,i=0 ;
			string strTempC1="",strTempZ="",strCY="",strCY1="",strCY2="";

			bool nativePowerPoint=false;
			try 
			{
			
				// The path is split on ':' into segments, and each segment is split on ';' and '='
				// into tokens. This first pass only sizes the result array: each token longer than
				// two characters (a coordinate pair) counts 1, and each "c" token counts 2. A
				// curve segment with three pairs therefore reserves 3+2 = 5 slots, matching the
				// five curve samples written later.
				strOriginal = motionPathPoints.Split(sep);
				for (j=0; j < strOriginal.Length;j++)
				{
					char [] sep2 = {';','='};
					strSplit = strOriginal[j].Split(sep2);
					for (int k=0;k<strSplit.Length;k++)
						if (strSplit[k].Trim().Length > 2)
							d=d+1;
						else if (strSplit[k].Trim().ToLower() == "c")
							d=d+2;
				}				
				// Column 0 holds x and column 1 holds y. Slots never written stay 0,0 and still
				// appear in the output.
				arrLenght = new double [d,2];
				d=0;

				CX = 0;
				CY = 0;
				ry = 0;
				ix = 0;
				iy = 0;
				CX1 = 0;
				CY1 = 0;
				ChangeTotY = 0;
				ChangeTotX = 0;
				LdY = 0;
				LdX = 0;
				origX=0;
				origY=0;
				firstPoint = false;
				movingStarted=false;
				CStart=false;
				firstC=true;
				changeFrames=false;
				zeroBypass=false;
				zeroOrigin=false;
				nativePowerPoint=false;
				CFSIndex=0;CIndex=0;
				strTempC1 = "";
				strTempZ = "";

				// The ten preset names listed set nativePowerPoint, and the Up, Down, Right and
				// Left paths also set changeFrames. Any other name, including
				// "msoAnimEffectCustom", leaves both false, which selects the plain scaling rules
				// below.
				switch(AnimationType)
				{
					case "msoAnimEffectPathTurnUp":
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathTurnDown":
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathUp":
						changeFrames = true;
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathDown":
						changeFrames = true;
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathDiagonalDownRight":
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathRight":
						nativePowerPoint = true;
						changeFrames = true;
						break;
					case "msoAnimEffectPathLeft":
						nativePowerPoint = true;
						changeFrames = true;
						break;
					case "msoAnimEffectPathDiagonalUpRight":
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathHeartbeat":
						nativePowerPoint = true;
						break;
					case "msoAnimEffectPathCurvedSquare":
						nativePowerPoint = true;
						break;
				}

				// Second pass. d counts segments. CIndex (x) and CFSIndex (y) count array slots
				// once the first curve appears, because each curve fills five slots but advances d
				// by one.
				for (j=0; j < strOriginal.Length;j++)
				{
					// These flags describe only the current segment, so they are cleared before
					// its tokens are read.
					CStart = false;
					movingStarted = false;
					strTempC1 = "";
					char [] sep2 = {';','='};
					strSplit = strOriginal[j].Split(sep2);
					for (i=0; i < strSplit.Length;i++)
					{
						if (strSplit[i].Trim().ToLower()  == "m")
						{
							string tempZeroPoint = "";
							#region Start M
							// The token after "m" is the start point. Its x and y text are
							// compared with "0" as strings, so "0.0" does not count as zero. If
							// that token is too short, the pair two tokens on is used for y only.
							if (strSplit[i+1].Trim().Length > 2)
							{
								tempZeroPoint = strSplit[i+1].Trim().Substring(0,strSplit[i+1].Trim().IndexOf(",")+1);
								tempZeroPoint = tempZeroPoint.Replace(",","");
								MoveX = Convert.ToDouble(RemoveExponent(strSplit[i+1].Trim().Substring(0,strSplit[i+1].Trim().IndexOf(","))));
								if (tempZeroPoint == "0")
									zeroBypass=true;
								tempZeroPoint = strSplit[i+1].Trim().Substring(strSplit[i+1].Trim().IndexOf(",")+1);
							}
							else if (strSplit[i+2].Trim().Length > 2)//Z case
								tempZeroPoint = strSplit[i+2].Trim().Substring(strSplit[i+2].Trim().IndexOf(",")+1);
							// zeroOrigin is set only when both x and y of the start are "0" and
							// the type is not "msoAnimEffectCustom". It then stays set for the
							// remaining segments.
							if (tempZeroPoint == "0")
							{
								if (zeroBypass)
									zeroOrigin=true;
								if (string.Compare(AnimationType,"msoAnimEffectCustom",true) == 0)
									zeroOrigin=false;
							}
							#endregion
						}
						else if (strSplit[i].Trim().ToLower() == "c")
						{
							// A "c" token (either case) is followed by three pairs: CX,CY, CX1,CY1
							// and CX2,CY2. Any y text with "E" after its first character is taken
							// as 0, while the x values go through RemoveExponent.
							CX = Convert.ToDouble(RemoveExponent(strSplit[i+1].Trim().Substring(0,strSplit[i+1].Trim().IndexOf(","))));
							strCY = strSplit[i+1].Trim().Substring(strSplit[i+1].Trim().IndexOf(",")+1);
							if (strCY.IndexOf("E") > 0)
								CY = 0;
							else
								CY = Convert.ToDouble(strSplit[i+1].Trim().Substring(strSplit[i+1].Trim().IndexOf(",")+1));
							CX1 = Convert.ToDouble(RemoveExponent(strSplit[i+2].Trim().Substring(0,strSplit[i+2].Trim().IndexOf(","))));
							strCY1 = strSplit[i+2].Trim().Substring(strSplit[i+2].Trim().IndexOf(",")+1);
							if (strCY1.IndexOf("E") > 0)
								CY1 = 0;
							else
								CY1 = Convert.ToDouble(strSplit[i+2].Trim().Substring(strSplit[i+2].Trim().IndexOf(",")+1));
							CX2 = Convert.ToDouble(RemoveExponent(strSplit[i+3].Trim().Substring(0,strSplit[i+3].Trim().IndexOf(","))));
							strCY2 = strSplit[i+3].Trim().Substring(strSplit[i+3].Trim().IndexOf(",")+1);
							if (strCY2.IndexOf("E") > 0)
								CY2 = 0;
							else
								CY2 = Convert.ToDouble(strSplit[i+3].Trim().Substring(strSplit[i+3].Trim().IndexOf(",")+1));
							// The y part of the fourth token after "c" (a bare "Z" stays "Z")
							// decides later whether the curve's end y is forced to 0. If there is
							// no such token, the exception is swallowed and the previous value is
							// kept.
							try 
							{
								strTempZ = strSplit[i+4].Trim().Substring(strSplit[i+4].Trim().IndexOf(",")+1);
							} 
							catch
							{
							}

							CStart = true;
							// The first curve fixes where curve slots begin. From then on,
							// non-curve points are written at CIndex/CFSIndex instead of d.
							if (firstC)
							{
								CIndex = d;
								CFSIndex = d;
								firstC = false;
							}
						}
						else if (strSplit[i].Trim().ToString() == "l")
						{
							// Only a lower-case "l" is recognized. Its deltas are multiplied by 72
							// and rounded to 2 places, for example 0.5 gives 36, and added to the
							// running totals used by later points.
							LdX = Math.Round( Convert.ToDouble(RemoveExponent(strSplit[i+1].Trim().Substring(0,strSplit[i+1].Trim().IndexOf(",")))) * 72,2);
							ChangeTotX += LdX;
							LdY = Math.Round( Convert.ToDouble(RemoveExponent(strSplit[i+1].Trim().Substring(strSplit[i+1].Trim().IndexOf(",")+1))) * 72,2);
							ChangeTotY += LdY;
							movingStarted=true;
						}
						// Only a lower-case "c" sets movingStarted, so curve samples add to the
						// running totals; an upper-case "C" stores them as they are.
						if (strSplit[i].Trim().ToString() == "c")
						{
							movingStarted=true;
						}
						// The first coordinate pair in a segment fills the x column and then the y
						// column. The break at the end skips the segment's remaining tokens, so a
						// curve is handled once, from its "c" token's values.
						if (strSplit[i].Trim().Length > 2)
						{
							#region nativePowerPoint
							if (zeroOrigin)
							{
								if (CStart) //cCase
								{
									// Evaluates a quadratic Bezier over CX, CX1, CX2 at t = 0.2,
									// 0.4, 0.6, 0.8 and 1.0, times 72. Example: CX=0, CX1=1, CX2=2
									// at t=0.2 gives ix=0.2, iy=1.2, ry=(0.8*0.2+0.2*1.2)*72=28.8.
									for(int z=1;z<=5; z++)
									{
										ix =(1-0.2*z)*CX + 0.2*z*CX1;
										iy =(1-0.2*z)*CX1 + 0.2*z*CX2 ;
										ry = Math.Round(((1-0.2*z)*ix + 0.2*z*iy)*72,2);
										// With movingStarted, samples 1 to 4 are shifted by the
										// running x total. Sample 5 is added to that total and
										// stored as the new total, so the next point continues
										// from the curve's end.
										if (!movingStarted)
											arrLenght[CIndex,0] = ry;
										else if (z == 5)
										{
											LdX = ry;
											ChangeTotX += LdX;
											arrLenght[CIndex,0] =  ChangeTotX;
										}
										else
											arrLenght[CIndex,0] = ry + ChangeTotX;
										CIndex = CIndex + 1;
									}
								}
								else if (firstC)
								{
									// Before any curve, the point goes at slot d: its own x times
									// 72, or the running x total after an "l" or "c".
									if (!movingStarted)
										arrLenght[d,0] = Math.Round(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(",")))) *72,2);
									else
										arrLenght[d,0] = ChangeTotX;
								}
								else
								{
									// After a curve, plain points follow the five curve slots.
									arrLenght[CIndex,0] = Math.Round(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(",")))) * 72,2);
									CIndex = CIndex + 1;
								}
							}
							else if (firstPoint == false)
							{
								// Without a zero origin, the first point records origX and stores
								// 0, so later x values equal to it also become 0. firstPoint is
								// set true in the y part below.
								origX = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(","))));
								arrLenght[d,0] = 0;
							}
							else if (CStart) //cCase
							{
								// Control x values equal to the start x are zeroed before
								// sampling, so that exact value counts as the origin.
								if (CX == origX)
									CX = CX - origX;
								if (CX1 == origX)
									CX1 = CX1 - origX;
								if (CX2 == origX)
									CX2 = CX2 - origX;
								for(int z=1;z<=5; z++)
								{
									ix =(1-0.2*z)*CX + 0.2*z*CX1;
									iy =(1-0.2*z)*CX1 + 0.2*z*CX2 ;
									ry = Math.Round(((1-0.2*z)*ix + 0.2*z*iy)*72,2);
									if (!movingStarted)
										arrLenght[CIndex,0] = ry;
									else if (z == 5)
									{
										LdX = ry;
										ChangeTotX += LdX;
										arrLenght[CIndex,0] =  ChangeTotX;
									}
									else
										arrLenght[CIndex,0] = ry + ChangeTotX;
									CIndex = CIndex + 1;
								}
							}
							else if (firstC)
							{
								if (!movingStarted)
								{
									// Mx keeps this x so the y part can reuse its size for the
									// native presets.
									Mx = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(","))));
									if (Mx == origX)
									{
										arrLenght[d,0] = 0;
										Mx = 0;
									}
									else
										arrLenght[d,0] = Math.Round(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(",")))) * 72,2);
								}
								else
									arrLenght[d,0] = ChangeTotX;
							}
							else
							{
								Mx = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(","))));
								if (Mx == origX)
								{
									arrLenght[CIndex,0] = 0;
									Mx = 0;
								}
								else
									arrLenght[CIndex,0] = Math.Round(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(0,strSplit[i].Trim().IndexOf(",")))) * 72,2);
								CIndex = CIndex + 1;
							}
							#endregion
							#region cStart
							// Same sampling as x, using the CY values and the y running total. A
							// trailing "Z" forces the end y CY2 to 0, so the curve ends at y 0.
							if (zeroOrigin)
							{
								if (CStart)//cCase
								{
									if (strTempZ.Length > 0) 
										if (string.Compare(strTempZ , "Z" ,true) == 0)
											CY2 = 0;

									for (int z=1; z <=5 ; z++)
									{
										ix =(1-0.2*z)*CY + 0.2*z*CY1;
										iy =(1-0.2*z)*CY1 + 0.2*z*CY2;
										ry = Math.Round(((1-0.2*z)*ix + 0.2*z*iy)*72,2);
										if (!movingStarted)
											arrLenght[CFSIndex,1] = ry;
										else if (z == 5)
										{
											LdY = ry;
											ChangeTotY += LdY;
											arrLenght[CFSIndex,1] =  ChangeTotY;
										}
										else
											arrLenght[CFSIndex,1] = ry + ChangeTotY;
										CFSIndex = CFSIndex + 1;
									}
								}
								else if (firstC)
								{
									if (!movingStarted)
										arrLenght[d,1] = Math.Round(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1))) * 72,2);
									else
										arrLenght[d,1] = ChangeTotY;
								}
								else
								{
									arrLenght[CFSIndex,1] = Math.Round(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1))) * 72,2);
									CFSIndex = CFSIndex + 1;
								}
							}
							else if (strOriginal.Length > 2)
							{
								// Paths with more than two segments treat the last segment like
								// the middle ones, except it never records the origin. The
								// firstPoint branch below is skipped for it.
								if (j == strOriginal.Length -1)
								{
									if (CStart)//cCase
									{
										if (CY == origY)
											CY = 0;
										if (CY1 == origY)
											CY1 = 0;
										if (CY2 == origY)
											CY2 = 0;
										// Unless "Z" zeroes it, a non-zero end y is replaced by
										// the size of CY1 with CY2's own sign. Example: CY1=-0.3,
										// CY2=0.1 gives CY2=0.3, and CIY keeps that value for
										// later points.
										LY = Math.Abs(CY1);
										
										if (strTempZ.Length > 0) 
										{
											if (string.Compare(strTempZ , "Z" ,true) == 0)
											{
												CY2 = 0;
												CIY = CY2;
											}
										}
										else if (CY2 != 0)
										{
											if (CY2 < 0)
											{
												CY2 = -LY;
												CIY = CY2;
											}
											else
											{
												CY2 = LY;
												CIY = CY2;
											}
										}

										for (int z=1; z <=5 ; z++)
										{
											ix =(1-0.2*z)*CY + 0.2*z*CY1;
											iy =(1-0.2*z)*CY1 + 0.2*z*CY2;
											ry = Math.Round(((1-0.2*z)*ix + 0.2*z*iy)*72,2);
											if (!movingStarted)
												arrLenght[CFSIndex,1] = ry;
											else if (z == 5)
											{
												LdY = ry;
												ChangeTotY += LdY;
												arrLenght[CFSIndex,1] =  ChangeTotY;
											}
											else
												arrLenght[CFSIndex,1] = ry + ChangeTotY;
											CFSIndex = CFSIndex + 1;
										}
									}
									else if (firstC)
									{
										if (!movingStarted)
										{
											// A y written with an exponent is stored as 0, and a y
											// equal to origY is also 0. For other types, y is
											// multiplied by 72*8; for native presets, by 72*7 or
											// replaced as below.
											strTempC1 = strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1);
											if (strTempC1.IndexOf("E")>0)
												arrLenght[d,1] = 0;
											else
											{
												My = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
												Mx = Math.Abs(Mx);
												if (My == origY)
												{
													arrLenght[d,1] = 0;
												}
												else if (!nativePowerPoint)
													arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*8,2);
												else if (Mx != 0)
												{
													// Native presets without changeFrames give y the
													// size of this point's x, with y's sign. Example:
													// "0.25,-0.1" gives pointY=-0.25 and stores -18.
													if (!changeFrames)
													{
														if (My < 0)
															pointY = -Mx;
														else
															pointY = Mx;
														arrLenght[d,1] = Math.Round(pointY*72,2);
													}
													else
														arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*7,2);
												}
												else
													arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*7,2);
											}
										}
										else
											arrLenght[d,1] = ChangeTotY;

									}
									else
									{

										// For other types, a point after a curve takes the curve's
										// adjusted end y (CIY) times 72 instead of its own y.
										if (!nativePowerPoint)
											arrLenght[CFSIndex,1] = Math.Round(CIY*72,2);
										else
										{
											strTempC1 = strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1);
											if (strTempC1.IndexOf("E")>0)
												arrLenght[CFSIndex,1] = 0;
											else
											{
												My = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
												if (My == origY)
												{
													arrLenght[CFSIndex,1] = 0;
												}
												else
													arrLenght[CFSIndex,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*8,2);
											}
										}
										CFSIndex = CFSIndex + 1;
									}
								}
								else if (firstPoint == false)
								{
									// Records origY from the first point and stores 0. From here
									// on, y values equal to origY become 0.
									origY = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
									arrLenght[d,1] = 0;
									firstPoint = true;
								}
								else if (CStart)//cCase
								{
									// Same curve rule as in the last-segment case above.
									if (CY == origY)
										CY = 0;
									if (CY1 == origY)
										CY1 = 0;
									if (CY2 == origY)
										CY2 = 0;
									LY = Math.Abs(CY1);
									
									if (strTempZ.Length > 0) 
									{
										if (string.Compare(strTempZ , "Z" ,true) == 0)
										{
											CY2 = 0;
											CIY = CY2;
										}
									}
									else if (CY2 != 0)
									{
										if (CY2 < 0)
										{
											CY2 = -LY;
											CIY = CY2;
										}
										else
										{
											CY2 = LY;
											CIY = CY2;
										}
									}

									for (int z=1; z <=5 ; z++)
									{
										ix =(1-0.2*z)*CY + 0.2*z*CY1;
										iy =(1-0.2*z)*CY1 + 0.2*z*CY2;
										ry = Math.Round(((1-0.2*z)*ix + 0.2*z*iy)*72,2);
										if (!movingStarted)
											arrLenght[CFSIndex,1] = ry;
										else if (z == 5)
										{
											LdY = ry;
											ChangeTotY += LdY;
											arrLenght[CFSIndex,1] =  ChangeTotY;
										}
										else
											arrLenght[CFSIndex,1] = ry + ChangeTotY;
										CFSIndex = CFSIndex + 1;
									}
								}
								else if (firstC)
								{
									if (!movingStarted)
									{
										strTempC1 = strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1);
										if (strTempC1.IndexOf("E")>0)
										{
											arrLenght[d,1] = 0;
										}
										else
										{
											My = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
											Mx = Math.Abs(Mx);
											if (My == origY)
											{
												arrLenght[d,1] = 0;
											}
											else if (!nativePowerPoint)
												arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*8,2);
											else if (Mx != 0)
											{
												if (!changeFrames)
												{
													if (My < 0)
														pointY = -Mx;
													else
														pointY = Mx;
													arrLenght[d,1] = Math.Round(pointY*72,2);
												}
												else
													arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*7,2);
											}
											else
												arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*7,2);
										}
									}
									else
										arrLenght[d,1] = ChangeTotY;
								}
								else
								{
									// Same rule after a curve as in the last-segment case above.
									if (!nativePowerPoint)
										arrLenght[CFSIndex,1] = Math.Round(CIY*72,2);
									else
									{
										strTempC1 = strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1);
										if (strTempC1.IndexOf("E")>0)
											arrLenght[CFSIndex,1] = 0;
										else
										{
											My = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
											if (My == origY)
											{
												arrLenght[CFSIndex,1] = 0;
											}
											else
												arrLenght[CFSIndex,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*8,2);
										}
									}
									CFSIndex = CFSIndex + 1;
								}
							}
							else if (firstPoint == false)
							{
								// With two or fewer segments, origY keeps only the size of the
								// start y. A negative start y therefore never equals a later y and
								// is not zeroed.
								origY = Math.Abs(Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1))));
								arrLenght[d,1] = 0;
								firstPoint = true;
							}
							else if (CStart)//cCase
							{
								if (CY == origY)
									CY = 0;
								if (CY1 == origY)
									CY1 = 0;
								if (CY2 == origY)
									CY2 = 0;
								LY = Math.Abs(CY1);
								
								if (strTempZ.Length > 0) 
								{
									if (string.Compare(strTempZ , "Z" ,true) == 0)
									{
										CY2 = 0;
										CIY = CY2;
									}
								}
								else if (CY2 != 0)
								{
									if (CY2 < 0)
									{
										CY2 = -LY;
										CIY = CY2;
									}
									else
									{
										CY2 = LY;
										CIY = CY2;
									}
								}

								for (int z=1; z <=5 ; z++)
								{
									ix =(1-0.2*z)*CY + 0.2*z*CY1;
									iy =(1-0.2*z)*CY1 + 0.2*z*CY2;
									ry = Math.Round(((1-0.2*z)*ix + 0.2*z*iy)*72,2);
									if (!movingStarted)
										arrLenght[CFSIndex,1] = ry;
									else if (z == 5)
									{
										LdY = ry;
										ChangeTotY += LdY;
										arrLenght[CFSIndex,1] =  ChangeTotY;
									}
									else
										arrLenght[CFSIndex,1] = ry + ChangeTotY;
									CFSIndex = CFSIndex + 1;
								}
							}
							else if (firstC)
							{
								if (!movingStarted)
								{
									strTempC1 = strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1);
									if (strTempC1.IndexOf("E")>0)
									{
										arrLenght[d,1] = 0;
									}
									else
									{
										My = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
										Mx = Math.Abs(Mx);
										if (My == origY)
										{
											arrLenght[d,1] = 0;
										}
										else if (!nativePowerPoint)
											arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*8,2);
										else if (Mx != 0)
										{
											if (!changeFrames)
											{
												if (My < 0)
													pointY = -Mx;
												else
													pointY = Mx;
												arrLenght[d,1] = Math.Round(pointY*72,2);
											}
											else
												arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*7,2);
										}
										else
											arrLenght[d,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*7,2);
									}
								}
								else
									arrLenght[d,1] = ChangeTotY;
							}
							else
							{
								if (!nativePowerPoint)
									arrLenght[CFSIndex,1] = Math.Round(CIY*72,2);
								else
								{
									strTempC1 = strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1);
									if (strTempC1.IndexOf("E")>0)
										arrLenght[CFSIndex,1] = 0;
									else
									{
										My = Convert.ToDouble(RemoveExponent(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)));
										if (My == origY)
										{
											arrLenght[CFSIndex,1] = 0;
										}
										else
											arrLenght[CFSIndex,1] = Math.Round(Convert.ToDouble(strSplit[i].Trim().Substring(strSplit[i].Trim().IndexOf(",")+1)) *72*8,2);
									}
								}
								CFSIndex = CFSIndex + 1;
							}
							#endregion
							// One segment is done. d moves on even when a curve filled five slots,
							// and the rest of the segment's tokens are skipped.
							d=d+1;
							break;
						}
					}
				}
				// Each slot becomes "x,y", for example 28.8 and 0 give "28.8,0". Formatting uses
				// the current culture, which the constructor sets to invariant.
				strOriginal  = new string [arrLenght.Length/2];
				for (int k=0;k<arrLenght.Length/2;k++)
					strOriginal[k] = arrLenght[k,0] + "," + arrLenght[k,1];
				return strOriginal;
			}
			catch
			{
				// Any parse error or index past the end of a segment's tokens, such as an "m" with
				// nothing after it, makes the whole result null.
				return null;
			}
		}
		#endregion
	}
}
