/*
 * Holds a page's header, quote, author and artist strings plus a wrap length.
 */
using UnityEngine;

public class PageText : MonoBehaviour
{
	public string HeaderText;
	public string QuoteText;
	public string QuoteAuthor;
	public string ArtistText;
	public int WrapLength = 85;
}
