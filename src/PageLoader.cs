/*
 * PageLoader's constructor sends the page-list request for the platform at once. The reply is
 * decoded as a JSON array of objects, and each object's Name, Chapter, Lite and Version become one
 * PageData. PageData derives its bundle, low-res and thumbnail URLs from the name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class PageData
{
	public string name;
	public int chapter;
	public int lite;
	public int version;
	public string pageBundleUrl;
	public string lowresUrl;
	public string thumbnailUrl;
	
	public PageData(string inName, int inChapter, int inLite, int inVersion)
	{
		name = inName;
		chapter = inChapter;
		lite = inLite;
		version = inVersion;
		// For name "p1": bundle at sAssetsURL + "/pages/p1.unity3d", low-res at
		// "/lowres/p1_lowres.png", thumbnail at "/thumbs/p1.png".
		string sAssetsURL = Config.ASSETS_URL + "assets/" + Config.PLATFORM;
		pageBundleUrl = sAssetsURL + "/pages/" + name + ".unity3d";
		lowresUrl = sAssetsURL + "/lowres/" + name + "_lowres.png";
		thumbnailUrl = sAssetsURL + "/thumbs/" + name + ".png";
	}
}

// Fetches the page list from the server and hands it to onSuccess; any error or unreadable answer calls onError.
public class PageLoader
{
	public delegate void PageLoadSuccess(List<PageData> inPages);
	public delegate void PageLoadError();
	
	private PageLoadSuccess mOnSuccess;
	private PageLoadError mOnError;
	
	public PageLoader(PageLoadSuccess inOnSuccess, PageLoadError inOnError)
	{
		mOnSuccess = inOnSuccess;
		mOnError = inOnError;
		HttpRequest request = HttpRequest.Create(Config.API_URL + "GetPages.php");
		request.data.Add("Platform", Config.PLATFORM);
		request.Send(PagesLoaded, PagesError);
	}
	
	void PagesLoaded(string inJson)
	{
		List<PageData> pages = new List<PageData>();
		// A reply that is not an array, or an entry with a missing key or a non-numeric value,
		// throws here, and one bad entry drops the whole list for onError.
		try
		{
			foreach (Hashtable entry in (ArrayList)MiniJSON.JsonDecode(inJson))
			{
				pages.Add(new PageData(entry["Name"].ToString(), ToInt(entry["Chapter"]), ToInt(entry["Lite"]), ToInt(entry["Version"])));
			}
		}
		catch (Exception)
		{
			mOnError();
			return;
		}
		// Called outside the try, so an exception thrown by the success handler is not reported as
		// onError.
		mOnSuccess(pages);
	}
	
	void PagesError(HttpError inError)
	{
		mOnError();
	}
	
	static int ToInt(object inValue)
	{
		// Decoded numbers are doubles, and Convert.ToInt32 rounds them to the nearest even
		// integer: 2.5 gives 2 and 3.7 gives 4; a numeric string such as "3" also converts.
		return Convert.ToInt32(inValue, CultureInfo.InvariantCulture);
	}
}
