/*
 * Runs an image search for a stored term through the LiveSearch web service and fills a flow panel
 * with thumbnail controls taken from a caller-supplied array. The constructor keeps the term,
 * panel and array and sets the page size to 20. GetImages requests one page starting at a 1-based
 * position, fills the array's controls in order and returns how many results came back. Empty
 * results and errors are reported in message boxes and return 0.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Services;
using System.Web.Services.Protocols;
using Microsoft.Win32;

using System.Windows.Forms;

namespace WelteVan
{
	/// <summary>
	/// Searches for images online and shows the results as thumbnails.
	/// </summary>
	internal class LiveSearchClass
	{
		string SearchTerm;
		int resultsRequested;
		FlowLayoutPanel flowLayoutPanel;
		/// <summary>
		/// Result i is written into element i, so the array is expected to hold at least one
		/// control per requested result.
		/// </summary>
		ImageThumbnailControl[] userCtrl=null;
		

		public LiveSearchClass( string SearchTerm ,ref WelteVan.Lite.AGFlowLayoutPanel flp,ref ImageThumbnailControl[]  uc)
		{
			this.SearchTerm=SearchTerm;
			flowLayoutPanel=flp;
			userCtrl=uc;
			// Page size, sent as the request Count.
			resultsRequested=20;
		}

		/// <summary>
		/// StartPos is 1-based, so StartPos 21 gives Offset 20, the second page of 20.
		/// </summary>
		public int GetImages(int StartPos)
		{
             
			try
			{
				int rCount=0;
				// Create a new search service object
				WelteVan.LiveSearch.MSNSearchService s = new WelteVan.LiveSearch.MSNSearchService();
				// Create a search request
				WelteVan.LiveSearch.SearchRequest r = new WelteVan.LiveSearch.SearchRequest();
				WelteVan.LiveSearch.SourceRequest[] srs = new WelteVan.LiveSearch.SourceRequest[1];
				srs[0] = new WelteVan.LiveSearch.SourceRequest();
				// Request image results
				srs[0].Source = WelteVan.LiveSearch.SourceType.Image;
				srs[0].ResultFields = WelteVan.LiveSearch.ResultFieldMask.Image; 
                srs[0].Count = resultsRequested;
                srs[0].Offset = StartPos - 1;
			
				// Set search parameters
				r.Query = SearchTerm;
				r.Flags = WelteVan.LiveSearch.SearchFlags.None;
				r.Requests = srs;
				r.SafeSearch = WelteVan.LiveSearch.SafeSearchOptions.Moderate;
				r.AppID  = "YOUR_APP_ID";
				r.CultureInfo  = "en-US";				

				WelteVan.LiveSearch.SearchResponse sr = s.Search(r);	
			
				// The request holds a single source, so only the first response is read.
				rCount = sr.Responses[0].Results.Length;
				if (rCount <= 0  )
				{
					MessageBox.Show("There are no results to display for:  " + this.SearchTerm,"Search And Add Images", MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return rCount;					
				}
				int i=0;
				// Detaching the old controls and blanking every control's image keeps thumbnails
				// from an earlier page from showing.
				if (flowLayoutPanel.Controls.Count > 0)
				{
					flowLayoutPanel.Controls.Clear();
					for(int cc=0;cc<userCtrl.Length; cc++)
					{
						userCtrl[cc].thumbnailPictureBox.Image = null;
						userCtrl[cc].thumbnailPictureBox.ImageLocation =null;
					}
				}
				
				// Get the response for the one (and only) source
				foreach (WelteVan.LiveSearch.Result r1 in sr.Responses[0].Results)
				{
					ImageThumbnailControl itc = userCtrl[i++];
					itc.thumbnailPictureBox.ImageLocation = r1.Image.ThumbnailURL;
					// Takes the text after the last slash. With no slash, LastIndexOf gives -1, so
					// the whole URL is used.
					string nameText = r1.Image.ImageURL.Substring(r1.Image.ImageURL.LastIndexOf("/")+ 1);
					itc.nameLabel.Text =nameText;
					itc.fileName=nameText;
					itc.link=r1.Image.ImageURL;
					int filesizeText = r1.Image.ImageFileSize;
					
					// Integer division truncates, so 51,700 bytes shows as 50Kb.
					filesizeText/=1024;
					String flstr = filesizeText.ToString() + "Kb";
					int  h = r1.Image.ImageWidth;
					int w = r1.Image.ImageHeight;
					// h holds the width and w the height, so the text reads width then height,
					// e.g. "50Kb,(640,480)".
					String dimText = h.ToString() + "," + w.ToString();
                     String  info = flstr + ",(" + dimText + ")";                  
				   itc.infoLabel.Text = info;
				   itc.InfoString = info;
					flowLayoutPanel.Controls.Add(itc);
				}
				return rCount;
			}
			catch (System.Net.WebException)
			{
				// the connection may be down or port 80 may be blocked
				MessageBox.Show("Either your internet connection is not working" + System.Environment.NewLine + " or port 80 is blocked", "Search And Add Images",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Callers get 0 on failure, the same as for an empty result.
				return 0;
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return 0;
			}
		}
	}
}
