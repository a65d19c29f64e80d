using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class HttpError
{
	public string message;
	
	public HttpError(string inMessage)
	{
		message = inMessage;
	}
}

// Posts data as a form through WWW, in a coroutine on a GameObject of its own that goes away when done.
public class HttpRequest : MonoBehaviour
{
	public delegate void TextEvent(string inText);
	public delegate void ErrorEvent(HttpError inError);
	
	public string url;
	public Dictionary<string, object> data = new Dictionary<string, object>();
	
	public static HttpRequest Create(string inURL)
	{
		HttpRequest request = new GameObject("HttpRequest").AddComponent<HttpRequest>();
		request.url = inURL;
		return request;
	}
	
	public void Send()
	{
		Send(null, null);
	}
	
	public void Send(TextEvent inOnText, ErrorEvent inOnError)
	{
		StartCoroutine(DoSend(inOnText, inOnError));
	}
	
	IEnumerator DoSend(TextEvent inOnText, ErrorEvent inOnError)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, object> field in data)
		{
			// Values are sent as invariant-culture strings, so 1.5 posts as "1.5" on any device
			// locale, and a null value posts as an empty string.
			form.AddField(field.Key, Convert.ToString(field.Value, CultureInfo.InvariantCulture));
		}
		WWW www = new WWW(url, form);
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error))
		{
			if (inOnError != null) {
				inOnError(new HttpError(www.error));
			}
		}
		else if (inOnText != null)
		{
			inOnText(www.text);
		}
		// Destroyed after either outcome, so a request object can be sent only once.
		Destroy(gameObject);
	}
}
