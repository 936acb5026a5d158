/*
 * Generates MML markup for emphasis effects on a clip: a rotating wedge mask that reveals or hides
 * it, font face, colour, bold-italic style and stepped size changes, and a fill-colour rectangle
 * that fades in. Each method reads geometry from clipPos and options from attributeValue, then
 * files its markup into objectMomentFrame, the SortedList keyed by frame number. If a frame
 * already has an entry, the new markup is appended to it, so effects on the same frame are emitted
 * in call order. Each method writes a Remove for the depth so that its new content replaces the
 * object there. Any exception is caught inside the method and logged through exceptionObj when it
 * is set; whatever was filed before the failure stays in objectMomentFrame.
 */
#region using
using System;
using System.Collections;
using System.Text ;
using System.Drawing;
using System.Globalization;
using WelteVan;
#endregion

namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML {
		#region Method: CreateMMLForWedgeEffect
		// 追加：2009/05/12
		// Wedge
		// テキストの時のみを想定している。
		private void CreateMMLForWedgeEffect( int startFrame
			, int endFrame
			, int depth
			, System.Text.StringBuilder clipMML
			, Hashtable attributeValue
			, Hashtable clipPos
			, System.Collections.SortedList objectMomentFrame 
			, bool subAnimation
			, bool text ) {
			
			// Holds the markup for the whole MovieClip and is flushed into objectMomentFrame
			// before it is reused for the endFrame fragment.
			System.Text.StringBuilder newMML = null ;
			// Comes from the "loop" attribute and decides two things: whether the last frame plays
			// or stops, and whether endFrame gets the re-placement fragment.
			bool isLoop = false ;

			try {
				newMML = new System.Text.StringBuilder() ;

				double clipX = 0 ;
				double clipY = 0 ;
				double width	= 0 ;
				double height	= 0 ;

				// テキスト中心座標。
				double x = 0 ;
				double y = 0 ;
				double r = 0 ;
				// 回転角度。
				double angle = 0 ;
				// マスクの中心座標。
				double maskX = 0 ;
				double maskY = 0 ;

				double posX = 0 ;
				double posY = 0 ;

				// Passed unchanged into every Place tag this method writes.
				string placePoint = "centet" ;
				// Selects which pair of slices is drawn: exit shrinks the visible wedge, entrance
				// grows it.
				bool isExit = false ;
				{
					// "isexit" must be present and parse as a bool. Otherwise the ToString or
					// bool.Parse call throws, the catch logs the error, and only the angle and
					// geometry have been read.
					string[] split ;

					// 回転角度。
					if( clipPos["angle"] != null )
					{
						// A value containing '-' is split on '-' and the second piece is negated,
						// so "-30" splits into "" and "30" and gives -30.
						string clipAngle = clipPos["angle"].ToString() ;
						// 数値の中にマイナスがある場合は度数およびPlacePointで表現するために変換する。
						if( clipAngle.LastIndexOf( "-" ) != -1 )
						{
							split = clipAngle.Split( new char[] { '-' } ) ;
							angle =  -Convert.ToDouble( split[1] ) ;
						}
						else
							angle = double.Parse( clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;
					}

					// Missing position or size keys leave 0. With width and height both 0, the
					// radius and the centre offset are 0 as well.
					if( clipPos["left"] != null )
						clipX = double.Parse( clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;
					if( clipPos["top"] != null )
						clipY = double.Parse( clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;
					if( clipPos["width"] != null )
						width = double.Parse( clipPos["width"].ToString(), CultureInfo.InvariantCulture ) ;
					if( clipPos["height"] != null )
						height = double.Parse( clipPos["height"].ToString(), CultureInfo.InvariantCulture ) ;
					
					// 常に左上が起点。
					posX = clipX ;
					posY = clipY ;

					// あらかじめマスクをかけるために設定する。
					// IN, OUT のとき同じ。
					if( bool.Parse( attributeValue["isexit"].ToString() ) )
						isExit = true ;
					else
						isExit = false ;

					// サウンドを指定できるように。
					if( objectMomentFrame[ startFrame ] != null ) 
					{
						// A sound effect is filed at startFrame before the wedge markup is added,
						// so it comes first in that frame's entry.
						if( attributeValue["soundeffect"] != null ) 
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
					}
					else 
					{
						if( attributeValue["soundeffect"] != null ) 
							objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
					}
				}

				// "newclipid" overrides the clip's own id. If neither is present, ToString on null
				// throws and the effect is logged instead of emitted.
				string clipId = "" ;
				if( attributeValue["newclipid"] != null )
					clipId = attributeValue["newclipid"].ToString() ;
				else
					clipId = clipPos["clipid"].ToString();
				
				maskX = clipX ;
				maskY = clipY ;

				// The loop below runs elapse+1 frames, numbered 0 to elapse.
				int elapse = endFrame - startFrame ;
				// The radius is the full diagonal, which is at least twice the centre-to-corner
				// distance, so every slice covers the whole rectangle. For example, 30x40 gives r
				// = 50.
				r = Math.Sqrt( Math.Pow( width, 2 ) + Math.Pow( height, 2 ) ) ;

				// 素材の中心座標。
				x = Math.Round( clipX + width / 2, 2 ) ;
				y = Math.Round( clipY + height / 2, 2 ) ;
				
				// 回転中心から素材の右上を指したもの。
				double dx = Math.Round( width / 2, 2 ) ;
				double dy = Math.Round( height / 2, 2 ) ;
				
				double speed ;
				// Each half of the wedge sweeps 180 degrees over elapse frames, so both halves
				// together cover 360 by the last frame. For example, elapse 10 gives 18 degrees
				// per frame. When elapse is 0, the divisor becomes 1 and only frame 0 is drawn.
				speed = 180.0 / ( elapse == 0 ? 1 : elapse ) ;

				if( attributeValue["loop"] != null ) {
					string loop = attributeValue["loop"].ToString() ;
					// The comparison ignores case, so "t" also enables looping; any other value
					// clears the flag.
					if( string.Compare( loop, "T", true ) == 0 )
						isLoop = true ;
					else
						isLoop = false ;
				}

				for( int i = 0 ; i <= elapse ; i++ )
				{
					// Incrementing MaskId for every frame keeps each mask shape id
					// (maskingShapeId{depth}_{MaskId}) distinct across frames and across calls.
					MaskId++ ;

					// The first frame removes whatever is at the depth and opens a MovieClip at
					// that same depth. The clip holds every frame and is closed in the i == elapse
					// branch.
					if( i == 0 )
						newMML.Append( "\r\n\t<Remove depth=\"" + depth + "\" />\r\n<MovieClip depth=\"" + depth + "\" >" ) ;
					
					newMML.Append( "\r\n\t<frame>" ) ;
					// Each frame after the first starts with a bare Remove before its new mask
					// shape.
					if( i != 0 )
						newMML.Append( "\r\n\t   <Remove/>" );

					newMML.Append( "\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">" ) ;
					newMML.Append( "\r\n\t<FillColor color=\"0xF00000\"/>" ) ;
					
					// 回転数の調整。
					if( isExit ) 
					{
						// 左回転。
						newMML.Append( "\r\n\t<Slice center=\"" + Convert.ToString( x, CultureInfo.InvariantCulture ) + "," + Convert.ToString( y, CultureInfo.InvariantCulture ) + "\" radius=\"" + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "," + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "\" startAngle=\"" + (270+speed*i) + "\" endAngle=\"" + 450 + "\" />" ) ;
						// The exit slices run from 270+speed*i to 450 and from 270-speed*i to 90.
						// With speed 18 and i = 5, these are 360→450 and 180→90. Both shrink to
						// zero width at i = elapse (450→450 and 90→90).
						newMML.Append( "\r\n\t<Slice center=\"" + Convert.ToString( x, CultureInfo.InvariantCulture ) + "," + Convert.ToString( y, CultureInfo.InvariantCulture ) + "\" radius=\"" + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "," + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "\" startAngle=\"" + (270-speed*i) + "\" endAngle=\"" + 90 + "\" />" ) ;
					}
					else 
					{
						// 右回転。
						newMML.Append( "\r\n\t<Slice center=\"" + Convert.ToString( x, CultureInfo.InvariantCulture ) + "," + Convert.ToString( y, CultureInfo.InvariantCulture ) + "\" radius=\"" + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "," + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "\" startAngle=\"" + (270) + "\" endAngle=\"" + Convert.ToString( 270+speed*i, CultureInfo.InvariantCulture ) + "\" />" ) ;
						// The entrance slices start at 270 and open by speed*i each way. With
						// speed 18 and i = 5, these are 270→360 and 270→180. At i = 0 both are
						// empty, and at i = elapse together they span 360.
						newMML.Append( "\r\n\t<Slice center=\"" + Convert.ToString( x, CultureInfo.InvariantCulture ) + "," + Convert.ToString( y, CultureInfo.InvariantCulture ) + "\" radius=\"" + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "," + Convert.ToString( Math.Round(r,2), CultureInfo.InvariantCulture ) + "\" startAngle=\"" + (270) + "\" endAngle=\"" + Convert.ToString( 270-speed*i, CultureInfo.InvariantCulture ) + "\" />" ) ;
					}

					newMML.Append( "\r\n\t</Shape>" ) ;
					// The mask and the placed clip share the parsed angle, so the wedge rotates
					// with the clip.
					newMML.Append( "\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" angle=\"" + angle.ToString( CultureInfo.InvariantCulture ) + "\">" ) ;
					
					// The position is the unrounded centre maskX + width/2, while the slices use
					// the centre rounded to two decimals.
					newMML.Append( "\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString( CultureInfo.InvariantCulture ) + "\" pos=\"" + Convert.ToString( maskX + width/2, CultureInfo.InvariantCulture ) + "," + Convert.ToString(maskY + height/2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />" ) ;
					
					newMML.Append( "\r\n\t</Mask>" ) ;
					
					// Only the last frame closes the MovieClip. A looping clip calls this.play();
					// otherwise it stops on its final frame.
					if( i == elapse ) 
					{
						// 最終フレームの時の処理。
						if( isLoop )
							newMML.Append( "\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>" ) ;
						else
							newMML.Append( "\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>" ) ;
					}
					else
						newMML.Append( "\r\n\t </frame>" ) ;
				}

				// 各フレームに追加。
				if( objectMomentFrame[ startFrame ] != null ) 
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + newMML.ToString();
				else 
					objectMomentFrame.Add( startFrame , newMML.ToString() ); 

				// 追加したら初期化させておく。
				newMML.Remove(0, newMML.Length);

				// Without looping, endFrame removes the MovieClip and places the clip directly at
				// the depth: alpha 0 after an exit, so it stays hidden, and alpha 100 after an
				// entrance, so it stays shown. When elapse is 0, startFrame equals endFrame and
				// this fragment is appended after the clip markup.
				if( !isLoop ) {	
					// ループじゃない場合は再設定。
					if( isExit )
						newMML.Append( "\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString( CultureInfo.InvariantCulture ) + "\" pos=\"" + Convert.ToString( maskX + width/2, CultureInfo.InvariantCulture ) + "," + Convert.ToString(maskY + height/2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />" ) ;
					else
						newMML.Append( "\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString( CultureInfo.InvariantCulture ) + "\" pos=\"" + Convert.ToString( maskX + width/2, CultureInfo.InvariantCulture ) + "," + Convert.ToString(maskY + height/2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />" ) ;
				}

				// 最終フレーム。
				if( objectMomentFrame[ endFrame ] != null ) 
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + newMML.ToString();
				else 
					objectMomentFrame.Add( endFrame , newMML.ToString() ); 

				// Clears the buffer once the endFrame fragment has been filed.
				newMML.Remove(0, newMML.Length);


				if( newMML != null )
					newMML = null ;
			}
			catch( Exception ex ) {
				// If exceptionObj is null, the exception is dropped without any log entry.
				if( exceptionObj != null ) {
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString() ;
					exceptionObj.WriteLog( exceptionObj.SetLogFilePath, "XML2Flash_WedgeEffect_EC ", true );
					ex = null ;
				}
			}
		}// end of method: CreateMMLForWedgeEffect
		#endregion

		#region Method: CreateMMLForChangeFont
		/// <summary>
		/// The startFrame entry receives a Remove for the depth, then the clip markup passed
		/// through regexForEmphasis twice: first with the new face, then with alpha 100. The
		/// endFrame entry receives a Remove, then the original markup with only the alpha step, so
		/// the face change lasts from startFrame until endFrame.
		/// </summary>
		private void CreateMMLForChangeFont(int startFrame,int endFrame,int depth,System.Text.StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,System.Collections.SortedList objectMomentFrame, bool subAnimation) {
			string newMML = "";
			// Without a "newfont" attribute, the face value written is face=''.
			string newfont = "";
			try {
				if(attributeValue["newfont"] != null)
					newfont = attributeValue["newfont"].ToString();

				string clipId = "";
				if(attributeValue["newclipid"] != null)
					clipId = attributeValue["newclipid"].ToString();
				else
					clipId = clipPos["clipid"].ToString();

				// alpha値によって場合分け
				newMML = regexForEmphasis(clipMML.ToString(),"face='"+newfont+"'","font");
				// The alpha step runs on the output of the font step, so both changes end up in
				// the same markup.
				newMML = regexForEmphasis(newMML,"alpha='"+100+"'","alpha");
				
				// objectMomentFrameに前素材を非表示にし、新素材を表示するMMLをセット
				if(objectMomentFrame[startFrame] != null) {
					// 前素材非表示MMLを先にセット
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\""+depth+"\" />" + newMML;

				}
				else {
					// 前素材非表示MMLを先にセット
					objectMomentFrame.Add(startFrame, "\r\n\t<Remove depth=\""+depth+"\" />" + newMML); 
				}

				newMML = "";
				// Built from clipMML again, not from the font-changed text, so endFrame places the
				// clip with its original face.
				newMML = regexForEmphasis(clipMML.ToString(),"alpha='"+100+"'","alpha");
				// objectMomentFrameに新素材を非表示にするMMLをセット
				if(objectMomentFrame[endFrame] != null) {
					// objectMomentFrameに値を加えていく
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] +"\r\n\t<Remove depth=\""+depth+"\" />" + newMML;
				}
				else {
					objectMomentFrame.Add(endFrame,"\r\n\t<Remove depth=\""+depth+"\" />"+newMML);
				}
			}
			catch( Exception ex ) {
				if( exceptionObj != null ) {
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString() ;
					exceptionObj.WriteLog( exceptionObj.SetLogFilePath, "XML2Flash_ChangeFont_EC ", true );
					ex = null ;
				}
			}
		}
		#endregion

		#region Method: CreateMMLForChangeFontColor
		/// <summary>
		/// Unlike the font and style methods, this writes only a startFrame entry and nothing at
		/// endFrame, so the new colour from "color2" is not reverted by this method.
		/// </summary>
		private void CreateMMLForChangeFontColor(int startFrame,int endFrame,int depth,System.Text.StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,System.Collections.SortedList objectMomentFrame, bool subAnimation) {
			string newMML = "";
			string newColor = "";
			try {
				if(attributeValue["color2"] != null)
					newColor = attributeValue["color2"].ToString();

				// alpha値によって場合分け
				newMML = regexForEmphasis(clipMML.ToString(),"color='"+newColor+"'","color");
				// Before its own Remove is prepended, the result is stripped of any "\r\n\t
				// <Remove depth=…" text (the form with a space after the tab) for this depth, so
				// that form of Remove does not reach the startFrame entry.
				newMML = regexForEmphasis(newMML,"alpha='"+100+"'","alpha");

				// 前素材非表示MMLが入っていたら削除。
				newMML = newMML.Replace( "\r\n\t <Remove depth=\"" + depth + "\" />", "" ) ;
				
				// objectMomentFrameに新素材を表示する設定のMMLをセット
				if(objectMomentFrame[startFrame] != null) {
					// 前素材非表示MMLを先にセット
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\""+depth+"\" />" + newMML;
					
				}
				else {
					objectMomentFrame.Add(startFrame, "\r\n\t<Remove depth=\""+depth+"\" />" + newMML); 
				}
			}
			catch( Exception ex ) {
				if( exceptionObj != null ) {
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString() ;
					exceptionObj.WriteLog( exceptionObj.SetLogFilePath, "XML2Flash_ChangeFontColor_EC ", true );
					ex = null ;
				}
			}
		}		
		#endregion

		#region Method: CreateMMLForChangeFontStyle
		/// <summary>
		/// Follows the same startFrame/endFrame pattern as the font-face change, with the
		/// bold,italic font tag as the replacement and the "fonttag" kind.
		/// </summary>
		private void CreateMMLForChangeFontStyle(int startFrame,int endFrame,int depth,System.Text.StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,System.Collections.SortedList objectMomentFrame, bool subAnimation) {
			System.Text.StringBuilder newMML = null ;

			try {
				newMML = new System.Text.StringBuilder() ;
				newMML.Append(regexForEmphasis(clipMML.ToString(),"<font style=\"bold,italic\"","fonttag"));
				// Takes a copy of the style-changed text because the builder is cleared before the
				// alpha step is applied to it.
				string lastText = newMML.ToString();

				newMML.Remove(0,newMML.Length);
                
				// alpha値によって場合分け
                newMML.Append(regexForEmphasis(lastText,"alpha='"+100+"'","alpha"));
				
				// objectMomentFrameに前素材を非表示にし、新素材を表示するMMLをセット
				if(objectMomentFrame[startFrame] != null) {
					// 前素材非表示MMLを先にセット
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\""+depth+"\" />" + newMML; 					
				}
				else {
					// 前素材非表示MMLを先にセット
					objectMomentFrame.Add(startFrame, "\r\n\t<Remove depth=\""+depth+"\" />" + newMML); 
				}
				
				// The builder is reused for endFrame, starting again from the untouched clipMML.
				newMML.Remove(0,newMML.Length);
				newMML.Append(regexForEmphasis(clipMML.ToString(),"alpha='"+100+"'","alpha"));

				// objectMomentFrameに新素材を非表示にするMMLをセット
				if(objectMomentFrame[endFrame] != null) {
					// objectMomentFrameに値を加えていく
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] +"\r\n\t<Remove depth=\""+depth+"\" />" + newMML;
					}
				else {
					objectMomentFrame.Add(endFrame,"\r\n\t<Remove depth=\""+depth+"\" />"+newMML);
				}
				
				if( newMML != null )
					newMML = null ;
			}
			catch( Exception ex ) {
				if( exceptionObj != null ) {
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString() ;
					exceptionObj.WriteLog( exceptionObj.SetLogFilePath, "XML2Flash_ChangeFontStyle_EC ", true );
					ex = null ;
				}
			}
		}		

		#endregion

		#region Method: CreateMMLForChangeFontSize
		/// <summary>
		/// Spreads a font-size change over the frames from startFrame up to endFrame-1, filing one
		/// step per frame. Each step passes regexForSetValue the new size text and the previous
		/// step's size text.
		/// </summary>
		private void CreateMMLForChangeFontSize(int startFrame,int endFrame,int depth,System.Text.StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,System.Collections.SortedList objectMomentFrame, bool subAnimation) {
			string newMML = "" ;
			System.Text.StringBuilder wk = null ;

			try {
				string fontsize = "";
				double size = 0 ;
				double beforeSize = 0 ;
				double speed = 0 ;

				// alpha値によってcheck
				newMML = regexForEmphasis(clipMML.ToString(),"alpha='"+100+"'","alpha");

				// The loop keeps only the last size attribute found and takes the text between its
				// first and last quote, so "size='24'" gives "24". If no attribute is found,
				// fontsize stays "", the parse below throws, and the error is logged.
				ArrayList sizeAttributes = regexForValue(newMML,"size");
				wk = new System.Text.StringBuilder() ;

				int elapse = endFrame - startFrame;

				foreach( string att in sizeAttributes ) {
					fontsize = att.Substring(att.IndexOf("'")+1,att.LastIndexOf("'")-1-att.IndexOf("'"));
				}

				// 現フォントサイズ。
				beforeSize = double.Parse( fontsize.ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;

				// The "size" attribute is a factor. Values below 1 shrink the font and values
				// above 1 grow it. Exactly 1, or a missing attribute (0), matches neither test
				// inside the loop for 1 and enters the shrinking branch for 0.
				if(attributeValue["size"] != null)
					size = double.Parse( attributeValue["size"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;

				// 特例処理。
				if( size == 0.25 ) 
				{
					double afterSize = 0.5 ;
					// The factors 0.25 and 0.5 trade places. For example, with beforeSize 20 and
					// elapse 10, a factor of 0.5 gives speed 20*0.25/10 = 0.5.
					speed = Math.Round(beforeSize * afterSize/elapse,2);
				}
				else if( size == 0.5 ) 
				{
					double afterSize = 0.25 ;
					speed = Math.Round(beforeSize * afterSize/elapse,2);
				}
				else
					speed = Math.Round(beforeSize * size/elapse,2);

				// With elapse 0 the loop does not run. The division above gives an infinite speed
				// but it is never used.
				for( int i = 1 ; i <= elapse ; i++ )
				{
					if(i == 1)
					{
						// The first step searches for the original size text. Later steps search
						// for the previous step's value, because newMML carries over from one
						// iteration to the next.
						if(size < 1) 
							newMML = regexForSetValue(newMML,"size='"+(double.Parse(fontsize) - speed*i)+"'","size='"+fontsize+"'");
						if(size > 1) 
							newMML = regexForSetValue(newMML,"size='"+(double.Parse(fontsize) + speed*i)+"'","size='"+fontsize+"'");
					}
					else
					{
						if(size < 1) 
							newMML = regexForSetValue(newMML,"size='"+(double.Parse(fontsize) - speed*i)+"'","size='"+(double.Parse(fontsize) - speed*(i-1))+"'");
						if(size > 1) 
							newMML = regexForSetValue(newMML,"size='"+(double.Parse(fontsize) + speed*i)+"'","size='"+(double.Parse(fontsize) + speed*(i-1))+"'");
					}

					// 下のMML前にあるNote段落で出力されたShapeIdを処理するために先頭に操作を放り込む仕様となっているため
					// ここでは前ステップで出力したMMLがあれば削除。
					newMML = newMML.Replace( "\r\n\t <Remove depth=\"" + depth + "\" />", "" ) ;
					
					// A single Remove for the depth is prepended after the stripping above, so
					// each frame holds exactly one.
					wk.Append( "\r\n\t <Remove depth=\"" + depth + "\" />" + newMML ) ;
		
					// objectMomentFrameに新素材を表示する設定のMMLをセット
					if(objectMomentFrame[startFrame] != null) {
						// 前素材非表示MMLを先にセット
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + wk.ToString();
					}
					else {
						objectMomentFrame.Add(startFrame, wk.ToString()); 
					}

					// Advancing startFrame files each step on its own frame. For example, with
					// start 5 and elapse 3, frames 5, 6 and 7 receive steps 1, 2 and 3.
					startFrame++;
					if( wk != null )
						wk.Remove(0,wk.Length);
				}

				newMML = "";
				newMML = regexForEmphasis(clipMML.ToString(),"alpha='"+100+"'","alpha");
				if(objectMomentFrame[endFrame] != null) {
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + wk.ToString();
				}
				else {
					objectMomentFrame.Add(endFrame,wk.ToString()); 
				}
			}
			catch( Exception ex ) {
				if( exceptionObj != null ) {
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString() ;
					exceptionObj.WriteLog( exceptionObj.SetLogFilePath, "XML2Flash_ChangeFontSize_EC ", true );
					ex = null ;
				}
			}
		}
		#endregion

		#region Method: CreateMMLForChangeFillColor
		/// <summary>
		/// Writes one entry per frame, from startFrame through endFrame. Each entry is a Remove
		/// followed by the clip markup passed to regexForEmphasis with a filled rectangle as the
		/// replacement and the "image" kind; the rectangle's alpha rises frame by frame.
		/// </summary>
		private void CreateMMLForChangeFillColor(int startFrame,int endFrame,int depth,System.Text.StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,System.Collections.SortedList objectMomentFrame, bool subAnimation,bool text) {
			System.Text.StringBuilder newMML = null ;

			try {
				newMML = new System.Text.StringBuilder() ;
				double height = 0 ;
				double width = 0 ;
				string newColor = "";
				string retMML = "";
				if(clipPos["width"] != null)
					width = double.Parse( clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;
				if(clipPos["height"] != null)
					height = double.Parse( clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo ) ;
				int elapse = endFrame - startFrame;
				// For example, elapse 4 gives 25, so alpha runs 0, 25, 50, 75, 100. When elapse is
				// 0, a single frame is written with alpha 0.
				double alphaspeed = 100.0/(elapse==0?1:elapse);

				// A missing "color2" leaves the fill colour as color="".
				if(attributeValue["color2"] != null) // 基本的にはattributeValueの「color2」だけを意識する。
					newColor = attributeValue["color2"].ToString();
				for(int i=0;i<=elapse;i++)
				{
					// テキストの処理を分けないと表示がおかしくなる。
					if( text ) 
					{
						// The rectangle starts at 0,0 and has the clip's size. The fragment ends
						// with the "<Image" text that regexForEmphasis is given for the "image"
						// kind.
						newMML.Append("\r\n\t<Shape alpha=\""+(alphaspeed*i)+"\" depth=\"Shape_" + depth + "\" >");
						newMML.Append("\r\n\t<FillColor color=\"" + newColor + "\" />");
						newMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + 0 + "\" size=\""+Convert.ToString(width, CultureInfo.InvariantCulture)+","+Convert.ToString(height, CultureInfo.InvariantCulture)+"\" />");
						newMML.Append("\r\n\t</Shape>\r\n\t<Image");

						retMML = regexForEmphasis(clipMML.ToString(),newMML.ToString(),"image");
					}
					else 
					{
						newMML.Append("\r\n\t<Shape alpha=\""+(alphaspeed*i)+"\" depth=\"Shape_" + depth + "\" >\r\n\t<FillColor color=\"" + newColor + "\" />\r\n\t<Rect pos=\"" + 0 + "," + 0 + "\" size=\""+Convert.ToString(width, CultureInfo.InvariantCulture)+","+Convert.ToString(height, CultureInfo.InvariantCulture)+"\" />\r\n\t</Shape>\r\n\t<Image");
						retMML = regexForEmphasis(clipMML.ToString(),newMML.ToString(),"image");
					}

					// objectMomentFrameに新素材を表示する設定のMMLをセット
					if(objectMomentFrame[startFrame] != null) {
						// 前素材非表示MMLを先にセット
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\""+depth+"\" />" + retMML;
					}
					else {
						objectMomentFrame.Add(startFrame, "\r\n\t<Remove depth=\""+depth+"\" />" + retMML); 
					}
					// Each step lands on the next frame, and the last one, at alpha 100, falls on
					// endFrame.
					startFrame++;
					// Clears the builder so the next step does not contain this step's shape.
					newMML.Remove(0,newMML.Length);
				}
				if( newMML != null )
					newMML = null ;
			}
			catch( Exception ex ) {
				if( exceptionObj != null ) {
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString() ;
					exceptionObj.WriteLog( exceptionObj.SetLogFilePath, "XML2Flash_ChangeFillColor_EC ", true );
					ex = null ;
				}
			}
		}		
		#endregion

	}
}
