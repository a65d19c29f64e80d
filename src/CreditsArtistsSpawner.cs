/*
 * Rolls a fixed table of credit entries up the screen as spawned text rows or picture rows, shown
 * or hidden by flipping bShow through the C key or ToggleCredits. Update notices each change of
 * bShow and starts the roll at once or after a countdown. On hide it destroys every row and
 * rewinds to the first entry. HandleCreditUpdate then runs a small state machine each frame: while
 * running it fades and destroys rows by height and spawns the next entry whenever its timer
 * expires, while a touch moves it through Pause, Paused and UnPause. Rows live in a fixed array of
 * slots that SproutLine fills and the update loop empties, and when the row ending in sLastLine
 * reaches FREEZE_Y, rows at or below that height stop and touch pausing ends.
 */
using UnityEngine;

/// <summary>
/// Rows and pictures are created at this object's position and rotation, so its transform decides
/// where the roll starts; world y values such as FREEZE_Y, ALPHA_IN_LIM and fYHeight are measured
/// against that start point.
/// </summary>
public class CreditsArtistsSpawner : MonoBehaviour
{
	// ADDING THESE VALUES: ('\n' == NEW == 5f) | ("img:'TEXTURE NAME' sx: '1.0' sy: '1.0'") IE Width height to scale by
	// REMEMBER: ONLY ONE STYLING ANNOTATION AT A TIME PER LINE, OTHERWISE ANNOTATIONS CONFLICT
    private struct CreditInfo
	{
		/// <summary>
		/// Text written into the row's TextMesh, or picture markup when it starts with "img:"; an
		/// entry of plain spaces gives an empty-looking spacer row that still costs one full spawn
		/// interval.
		/// </summary>
		public string sLine;
		/// <summary>
		/// Written to TextMesh.characterSize, and also read as a role: HandleCreditUpdate compares
		/// the next entry's size with HEADER_FONTSIZE to decide whether the gap before it is
		/// HEAD_INTERVAL.
		/// </summary>
		public float fFontSize;
	}
	
	/// <summary>
	/// Pause and UnPause are one-frame requests set by Update and consumed by HandleCreditUpdate,
	/// which acts on them once and moves on to Paused or Running; Inactive and Paused match no
	/// acting branch, so nothing moves, fades or spawns through the script while in them.
	/// </summary>
	private enum eCreditsState
	{
		/// <summary>
		/// Held from startup and after every hide until KickOffCredits switches to Running.
		/// </summary>
		eCreditsState_Inactive = -1,
		eCreditsState_Running = 0,
		eCreditsState_Pause,
		eCreditsState_Paused,
		eCreditsState_UnPause
	}
	
	
	/// <summary>
	/// Suffix that marks the final credit: SproutLine tests each row's text with EndsWith, and a
	/// match arms the freeze that halts the roll's lower rows. Public, so a value set in the
	/// Inspector replaces this one.
	/// </summary>
	public string 		sLastLine = "studio.example";
	/// <summary>
	/// Slot in pThisLine holding the final row, or -1 when none is pending; checked together with
	/// bLastLine so that only this slot can trigger the freeze.
	/// </summary>
	private int 		nLastLineIndex = -1;
	
	// Spacing And Style Related Information
	private const int MAX_NUM_STRINGS_ON_SCREEN = 18;
	
	/// <summary>
	/// Character sizes for body rows, name rows and header rows; HEADER_FONTSIZE has to stay
	/// different from the other two, because header detection is an exact equality test on the
	/// stored size.
	/// </summary>
	private const float POSITION_FONTSIZE 	= 0.15f;
	private const float PERSON_FONTSIZE 	= 0.2f;	
	private const float HEADER_FONTSIZE 	= 0.25f;
	
	/// <summary>
	/// Seconds waited before spawning a header instead of SPAWN_INTERVAL; when this gap is chosen,
	/// the newline extra time of the current entry is not added.
	/// </summary>
	private const float HEAD_INTERVAL 		= 1f;
	
	/// <summary>
	/// World y at or below which a row fades in by 0.02 alpha per frame. It is tested only after
	/// the fade-out band, so with the defaults (fYHeight 5, ALPHA_OUT_START 1) rows below y 4 fade
	/// in and rows from y 4 upward fade out, even though 4 is below this limit.
	/// </summary>
	private const float ALPHA_IN_LIM 		= 8.5f;
	
	/// <summary>
	/// Text put into the Version object's TextMesh during Awake.
	/// </summary>
	private string sVersion = "v1.30.00.10";
	
	/// <summary>
	/// Prefab cloned for every row. The code expects it to carry a Rigidbody (moved by setting
	/// velocity), a Renderer with a material (faded through its colour alpha) and a TextMesh (a
	/// warning is logged when missing).
	/// </summary>
	public GameObject CreditLine;
	/// <summary>
	/// Prefab cloned for "img:" rows; its material's mainTexture is replaced with the loaded
	/// resource and it is parented to the row, so it fades and is destroyed along with that row.
	/// </summary>
	public GameObject CreditPic;
	
	// Kickoff information
	public bool bDelayedKickoff = false;
	/// <summary>
	/// Seconds between the show being noticed and the first spawn when bDelayedKickoff is set,
	/// counted down with Time.deltaTime. A value of 0 still starts on the same frame, since 0 minus
	/// a positive deltaTime is already below zero.
	/// </summary>
	public float fDelayStartTime = 0f;
	
	// Spawning Information
	public float SPAWN_INTERVAL = 0.5f;
	/// <summary>
	/// Upward speed in world units per second given to each row's Rigidbody. Together with
	/// SPAWN_INTERVAL it sets the spacing between rows: at the defaults a row rises 1.5 × 0.5 =
	/// 0.75 units before the next one appears.
	/// </summary>
	public float VELOCITY_MOD = 1.5f;
	/// <summary>
	/// World y where the final row is stopped; after that every row at or below this height is also
	/// stopped each frame, while rows above it keep rising, fade out and are destroyed.
	/// </summary>
	public float FREEZE_Y = 1f;
	/// <summary>
	/// Distance below fYHeight where fading out begins. With fYHeight 5 the band runs from y 4 to y
	/// 5, which takes 1 / 1.5 ≈ 0.67 s at default speed, about 40 frames at 60 fps, while a full
	/// fade from 1 to 0 at 0.03 per frame needs about 34 frames.
	/// </summary>
	public float ALPHA_OUT_START = 1f;
	
	/// <summary>
	/// Top limit in world y: a row at or above it is destroyed and its slot freed for reuse.
	/// </summary>
	public float fYHeight = 5f;
	
	/// <summary>
	/// Starts Inactive, so HandleCreditUpdate does nothing until a kickoff.
	/// </summary>
	private eCreditsState eCurState = eCreditsState.eCreditsState_Inactive;
	
	/// <summary>
	/// Fixed pool of live rows where null marks a free slot. SproutLine takes the lowest free slot
	/// and the update loop nulls a slot when it destroys its row, so the array length caps how many
	/// rows can exist at once.
	/// </summary>
	private	GameObject[] pThisLine = new GameObject[MAX_NUM_STRINGS_ON_SCREEN];
	
	/// <summary>
	/// Optional object whose TextMesh shows sVersion; when left unassigned, Awake skips it.
	/// </summary>
	public GameObject Version;
	
	/// <summary>
	/// The bShow value Update last acted on; comparing the two catches each toggle exactly once, so
	/// kickoff or cleanup runs on the first Update after a change rather than every frame.
	/// </summary>
	private bool bCreditPanelActive = false;
	/// <summary>
	/// Set when the final row reaches FREEZE_Y. While set, touches neither pause nor resume and
	/// rows at or below FREEZE_Y are held still; only KickOffCredits clears it.
	/// </summary>
	private bool bFreezeAllRemaining = false;
	
	/// <summary>
	/// True from the spawn of the row ending with sLastLine until that row reaches FREEZE_Y.
	/// </summary>
	private bool bLastLine = false;
	
	/// <summary>
	/// Whether the current show has spawned its first row; ResetCreditsData clears it so the
	/// delayed countdown in Update can run again on the next show.
	/// </summary>
	private bool bKickedOff;
	/// <summary>
	/// Remaining seconds of a delayed kickoff.
	/// </summary>
	private float fKickOffTime;
	
	/// <summary>
	/// Index into sCredits of the most recently spawned entry. While running it keeps climbing past
	/// the end of the table, and those extra ticks spawn nothing.
	/// </summary>
	private int nIndex;
	/// <summary>
	/// Seconds until the next spawn. It is reset, not added to, when it expires, so time left over
	/// from a long frame is dropped and spawns never catch up.
	/// </summary>
	private float fTimeLeft;
	
	/// <summary>
	/// Requested visibility, flipped by the C key and by ToggleCredits and set false in Awake;
	/// Update turns each change into a kickoff or a cleanup.
	/// </summary>
	private bool bShow;
	
	/// <summary>
	/// Entries spawn in order, one per tick. C# requires the declared length to equal the number of
	/// initializers, so adding or removing an entry also means changing 448.
	/// </summary>
	private static CreditInfo[] sCredits = new CreditInfo[448] 
	{	
		// Artist Bios
		new CreditInfo{
			// Index 0 is spawned directly by KickOffCredits, so the one-entry lookahead that
			// widens the gap before headers does not apply to it.
			sLine = "Artist Bios:",
			fFontSize = HEADER_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Peter Bagge",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Alternative writer, artist, and creator",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Peter Bagge is best known for the '90s comic series Hate,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "following the adventures of Buddy Bradley. More recently,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "he's written two graphic novels: Apocalypse Nerd for Dark",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Horse and a brand new title from Vertigo/DC, Other Lives. A",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "collection of the journalistic strips Bagge has done for Reason",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "magazine has also been collected into a book entitled Everyone",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "is Stupid Except For Me published by Fantagraphics.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Samit Basu",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "As an author, creator, and commentator,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Samit Basu has established himself as one of the most dynamic",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and fresh voices to emerge out of South Asia in the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "last decade. He is the author of the Devi graphic novel series",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "as well as five novels including the GameWorld trilogy, published",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "by Penguin Books, India and Turbulence, a superhero",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "novel set in India, published by Hachette India. He currently",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "lives and works in Delhi, India.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Celia Calle",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Illustrator Celia Calle, was educated at the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Parsons School of Design and began her career as a costume",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "designer. She's illustrated cover art for comics such as Walk-",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "In, Seven Brothers, Mekanix and American Virgin. She lives",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "in New York City.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "John Cassaday",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "John Cassaday is the award-winning",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "artist of Planetary (with Warren Ellis) and Astonishing X-Men",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "(with Joss Whedon). His art has been exhibited in Hong Kong,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "New York City, and the Smithsonian Institute in Washington, DC.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Machael Cho",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Michael Cho is a Toronto based illustrator",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and cartoonist. He's painted book covers for Penguin",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Books and Random House, drawn illustrations for the New",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "York Times book review, the Boston Globe, and the Village",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Voice and has had comics published by Marvel, DC,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Image, and others.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Gotham Chopra",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Gotham Chopra is a writer, filmmaker,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and entrepreneur. His broad experiences working",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "around the world have made an outspoken commentator on",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "a variety of topics ranging from news and politics to entertainment,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "technology and more. Most recently he co-authored",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "the bestselling book The Seven Spiritual Laws of",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Superheroes and will be making his directing debut with the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "feature length documentary Decoding Deepak in 2011.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "M. S. Corley",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "M. S. Corley is a freelance illustrator and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "graphic designer whose work is strongly influenced by his",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "love for literature and the past. He currently lives in Washington",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "with his wife and a cat named Dinah.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Josh Dysart",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Joshua Dysart is the multiple Eisner",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Award-nominated author of sixteen graphic novels. His work",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "has been discussed on NPR, the BBC, CNBC Africa, and the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "New York Times. In 2007 he traveled to the Ugandan/Sudanese",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "border to spend a month interviewing child?soldiers",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "as research for his four volume series Unknown Soldier. In",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "2010 his graphic novel collaboration with musician Neil",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Young, Greendale, premiered at #3 on the New York Times",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "best sellers list.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Chris Eliopoulos",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Cartoonist Chris Eliopoulos has lettered",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "tons of comics, but is best known for his work on Marvel",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo{
			sLine = "Comics Franklin Richards: Son of a Genius and his own web",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "comics Desperate Times and Misery Loves Sherman.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Nick Filardi",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Nick Filardi grew up in New London, Connecticut.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "After graduating from Savannah College of Art and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Design in 2003, he cut his teeth coloring for a small independent",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "studio in Savannah, Georgia. He is currently living in",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "North Philly with his three?legged dog, Deniro.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Ken Garduno",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Ken Garduno graduated with a",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "degree in illustration from Art Center College of Design in",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Pasadena, California in 2006. Since graduating, his work has",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "been in various publications, on book and album covers, and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "exhibited in galleries internationally.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Stan Goldberg",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Stan Goldberg started work at Marvel",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Comics where he was directly involved in the creation of most",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "of the great superheroes and illustrated all their teenage titles.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "He went on to become the premier artist for Archie",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Comics for many years.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Keron Grant",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Artist Keron Grant has worked for Marvel",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Comics contributing to titles such as Fantastic Four and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Iron Man.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Paul Gulacy",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Paul Gulacy is an internationally acclaimed",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "comic book artist with over thirty years in the field.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Trained at the Art Institute of Pittsburgh and Pratt Institute in",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "New York City. Gulacy has also worked in magazine illustration,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "animation, and for the most high profile advertising",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "agencies. He's worked on title such as Shang Chi: Master of",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Kung Fu, James Bond, Star Wars, Batman, and many others.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "His recently published book Spies, Vixens and Masters of",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Kung Fu, is a retrospective study of Gulacy's catalog of drawings",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and paintings. He lives in Portland, Oregon.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mike Hawthorne",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mike Hawthorne is an artist, designer,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and cartoonist. His work has been nominated for",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "both Eisner and Harvey awards. He has worked with",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "clients including FOX Films, Universal Studios, the ?76ers,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Marvel Comics, DC/Vertigo, Dark Horse Comics, and IDW",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Publishing. He lives in central Pennsylvania with his wife,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and three children.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "John Higgins",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "John Higgins is best known for his color",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "work on Watchmen. He has worked as an artist ? and sometimes",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "writer ? on such diverse characters as Judge Dredd,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Batman, Jonah Hex, and the acclaimed graphic novel Razorjack,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "for which he was the sole creator, writer, and artist.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Greg Horn",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},  
		
		new CreditInfo{
			sLine = "Artist Greg Horn has worked extensively",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "as a cover artist for Marvel Comics as well as DC, and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Image. His digital paintings have also been featured on",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "posters and in magazines.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Dean Ruben Hyrapiet",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "A prolific artist and visionary,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Dean sadly passed away during the making of this book.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "He was a remarkable and talented human being who brought",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "such creativity to the world and to everyone who knew him.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "His work ethic and talent, helped to inspire a whole generation",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "of young artists who looked up to high quality work he",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "produced on so many books that received worldwide acclaim,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "with collaborators like Weston and Nicolas Cage (Voodoo",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Child), and film-maker John Moore (Virulents, Dead Soldier).",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "One of his last works prior to his death in 2011 was his illustration",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "of Elvis Presley for this book.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Jeevan Kang",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Based in Bangalore, India, Jeevan J.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Kang has defined himself as a true pioneer of graphic art in",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "India. Having worked with Marvel Comics on reinventing Spider-",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Man as an Indian boy in the series Spider-Man: India. A",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Senior Artist at Liquid Comics, Jeevan has collaborated on",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "graphic novels with John Woo (Seven Brothers) and Marc",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Guggenheim (Nowhere Man). His work has been featured",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "around the world, including on exhibit at the Los Angeles",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "County Museum of Art.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Ryan Kelly",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Ryan Kelly has been a comic artist and illustrator",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "for the past decade. Credits include the Vertigo series",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Lucifer, American Virgin, DMZ, Northlanders, The Vinyl Underground,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "The Unwritten, Books Of Magic as well as the critically",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "acclaimed graphic novel Local and the Eisner",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Award?winning Comic Book Tattoo. Ryan has recently drawn",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "The New York Five, a sequel to the original graphic novel, The",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "New York Four. He lives in Minnesota with three children, one",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "wife, and one cat.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Diego Latorre",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "A leading Spanish illustrator and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "painter Latorre has done work for MTV, DC Comics, Marvel,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Grupo Zeta, and many others. His art lies midway between",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "illustration, painting, and comics, seeking to break the mold",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "of conventional graphic novel formats. His illustrations often",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "have an enormous impact and explode in the retina of the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "viewer with vivid colors, enhancing the human figure as the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "undisputed protagonist.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mindy Lee",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mindy Lee is a concept artist currently",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "working at Carbine Studios. She has worked in the video",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "game and animation industry doing project such as Lord of",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo{
			sLine = "the Rings: Conquest, Coconut Fred, and Darkwatch.",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Stan Lee",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Comics legend Stan Lee has been working in",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "comics since 1939 and co?created such iconic Marvel Comics",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "characters as Spider-Man, Iron Man, the Hulk, the Fantastic",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Four, and the X-Men among others. In addition to working as",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "a publisher, editor, and writer, he has also worked as both an",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "actor and reality show host. He continues to contribute to the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "world of comics to this day.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Rick Leonardi",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Born the year Elvis bought Graceland,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Rick Leonardi has drawn comics for more than three decades.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Though he's worked on a great many titles over that time,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "he's best known (if convention sketch requests are any measure)",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "for Cloak & Dagger and Spider-Man 2099.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Tony Millionaire",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Tony Millionaire was born in Boston",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and grew up in Gloucester, Massachusetts. He writes and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "draws the ongoing adventures of Sock Monkey, published by",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Dark Horse Comics. He is the creator of the syndicated comic",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "strip, MAAKIES, which has been collected by Fantagraphics,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "who also published his graphic novel, Billy Hazelnuts.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Paul Mounts",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Paul Mounts is a Harvey Award-nominated",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "comic book colorist who's worked for almost every",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "major comic publisher in his over 20-year career. Past projects",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "include Marvel's Fantastic Four and The Ultimates, Supergirl",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "in Wednesday Comics and an acclaimed run on Power Girl",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "for DC, and Tellos for Image.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mike Oeming",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mike Oeming is the co-creator of",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Eisner-winning series Powers with Brian Bendis. Mainly known",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "for his creator-owned work such as Powers, Takio, Hammer of",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "the Gods, Cross Bronx, and Mice Templar, Mike has also",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "written for Marvel Comics on such titles as Ares, Thor, and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Omega Flight.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Jimmy Palmiotti",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Jimmy Palmiotti is an artist, writer,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and creator of a lot of crazy things. His work can be seen",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "monthly from DC, Marvel Comics, and Image Comics and in a",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "ton of various projects for TV, film, and games. He currently",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "lives in Florida where there is much more parking than",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Brooklyn.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Saumin Patel",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Based in Mumbai, India, Saumin Patel is",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "a premiere illustrator and concept artist working with clients",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "around the world including Liquid Comics, Grey Worldwide,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Lowe, Publicis Ambience, MTV, VH1, Saatchi & Saatchi,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Hungama TV, and others.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Joe Petruccio",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Bringing the art of portraits to an entirely",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "new level, Joe Petruccio has combined his drawing and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "painting skills to create a most fascinating and compelling",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "style all his own. Perhaps it is Joe's love of pop culture, which",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "has enabled him to capture rock icons and sports heroes so",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "brilliantly, or maybe it's simply his keen eye and sense of",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "perspective. He has taken the music and art world by storm.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "He is signed on with Elvis Presley Enterprises as, the official",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "licensed artist for Graceland and is also official artist for",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Muhammad Ali Enterprises.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Paul Pope",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Paul Pope is an award?winning artist living",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and working in New York City. One of his earliest memories is",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "of playing \"Hound Dog\" on 45 on an old LP player. When the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "news of Elvis' death was announced, he was holding a golden",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Micronaut in his left hand.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Steve Pugh",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "British artist Steve Pugh has been drawing",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "the line for nearly twenty years. His most recognizable successes",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "include Saint of Killers for DC and GenX for Marvel",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Comics. He now writes and paints the Hotwire series of books",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "for Radical Entertainment.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Justin Ridge",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "A native of smoggy Southern California,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Justin Ridge has enjoyed making silly drawings and directing",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "animated shows like Avatar: The Last Airbender, Star Wars:",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Clone Wars, The Cleveland Show, and Black Dynamite: The",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Animated Series.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Luke Ross",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Brazilian artist Luciano Queiroz is best known",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "by his pen name Luke Ross. He began his career as art director",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "at a small advertising agency and has been drawing",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "comics since early ?90s for Marvel, DC, Dark Horse, Image,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Valiant and others. Some of his best known works include",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Jonah Hex for DC and Samurai: Heaven and Earth for Dark",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Horse. Through the years, he has proven himself as an able",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "stylist of super hero action with titles like X-Man, Sensational",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Spider-Man, Green Lantern, and JSA.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Steve Rude",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Artist Steve Rude is the co-creator of the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "groundbreaking comic series Nexus. For over two decades he",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "has drawn hundreds of comics' most iconic heroes and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "galvanized the art world as a comics artist and illustrator as",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "well as a fine art painter. He lives in Arizona with his wife and",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "two children.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Vivek Shinde",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Vivek Shinde is a pioneering artist whose",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "graphic novel work includes Snake Woman, Mumbai Confidential,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and Project Kalki. His moody and dark art style has been",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "hailed as innovative, experimental, and bold. As an early",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "member of Liquid Comics, Vivek quickly helped establish the",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Indian comic scene, a world in which he continues to push",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "boundaries and bring to the world. He lives in Mumbai, India.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mukesh Singh",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Based in Mumbai, India, Mukesh Singh",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "has rapidly established himself as one of the premiere visual",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "creators in the world today. He has collaborated on graphic",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "novels with the filmmakers including Guy Ritchie (Gamekeeper),",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Barry Sonnenfeld (Dominion: Dinosaurs Versus",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Aliens), Shekhar Kapur (Devi) and comic book icon, Grant",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Morrison (18 Days). As Senior Artist at Liquid Comics,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Mukesh's blend of classic comic book styles with a visionary",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and authentic eastern ethos have distinguished him as a truly",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "unique talent.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Jeff Spokes",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Jeff Spokes grew up in Saskatchewan",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Canada, and studied art & design at ACAD in Calgary. He's",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "been doing work in the comics field for the past five years on",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "such projects as, Mark Waid's Irredeemable, Samuel Jackson's",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Cold Space as well as some cover work for Top Cow including",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "a few Witchblade covers.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Matthew Taylor",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Matt Taylor is an illustrator from",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "Brighton, England. He lives a stones throw from the sea",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and can be found travelling by bicycle, looking at waves,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "and making marks on paper. He is influenced by the oldwest,",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "found photos, wild-life, wild-music, and the drawings",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "of Jack Kirby.",
			fFontSize = POSITION_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		
		new CreditInfo{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		}
	};

    /// <summary>
    /// Runs before the first Update, so the version text is set and bShow forced false before any
    /// toggle check.
    /// </summary>
    private void Awake ()
    {
		if (null != Version)
		{	
			Version.GetComponent<TextMesh>().text = sVersion;
			// Logged as a warning, so it shows in the console even when plain logs are filtered
			// out.
			Debug.LogWarning("Set Version");
		}
		
		bShow = false;
    }

    // Initializes the instance.
    private void Start ()
    {
    }
    
    // Recieves the game update.
    private void Update ()
    {
    	if (bCreditPanelActive != bShow)
		{
			// Storing the new value first is what makes this block run once per change instead of
			// on every frame.
			bCreditPanelActive = bShow;
			if (bCreditPanelActive)
			{
				// Without a delay the roll starts on this frame; with one, only the countdown is
				// armed and the block below starts the roll once it passes zero.
				if (!bDelayedKickoff)
				{
					KickOffCredits();
				}
				else
				{
					fKickOffTime = fDelayStartTime;
				}
			}
			else
			{
				// Hiding destroys every row and rewinds to the first entry, so the next show
				// begins from the top of the table.
				CreditsCleanUp();
			}
		}
	
		// Runs only between a show and its kickoff: it begins on the same frame the delay is
		// armed, and at 60 fps a fDelayStartTime of 2 kicks off after about 120 frames.
		// KickOffCredits sets bKickedOff, which skips this block until a hide resets it.
		if (!bKickedOff && bShow)
		{
			fKickOffTime -= Time.deltaTime;
			if (fKickOffTime < 0f)
			{
				KickOffCredits();
			}
		}
    	
    	// Any touch asks a running roll to pause and lifting every finger asks a paused roll to
    	// resume; HandleCreditUpdate applies the velocity change later this frame. Once
    	// bFreezeAllRemaining is set neither request is made, so tapping does not stop the rows
    	// still rising at the end.
    	if (Input.touchCount > 0 && eCurState == eCreditsState.eCreditsState_Running)
		{
			if (!bFreezeAllRemaining)
			{
				eCurState = eCreditsState.eCreditsState_Pause;
			}
		}
		else if (Input.touchCount <= 0 && eCurState == eCreditsState.eCreditsState_Paused && !bFreezeAllRemaining)
		{
			eCurState = eCreditsState.eCreditsState_UnPause;
		}
		
		// The key flips bShow after this frame's toggle check has already run, so the show or hide
		// takes effect on the next Update.
		if (Input.GetKeyUp (KeyCode.C))
		{
			bShow = bShow == true ? false : true;
			Debug.LogWarning("Show: " + bShow);	
		}
		
		// Called every frame, including before kickoff and while paused, when eCurState matches no
		// acting branch and nothing happens.
		HandleCreditUpdate();
    }
    
    /// <summary>
    /// Public way to show or hide the credits; returns the new requested state. Rows appear or
    /// vanish on the next Update, when bShow no longer equals bCreditPanelActive.
    /// </summary>
    public bool ToggleCredits()
    {
    	bShow = bShow == true ? false : true;
		Debug.LogWarning("Show: " + bShow);	
		
		return bShow;
    }
    
    /// <summary>
    /// Leaves the state Inactive so HandleCreditUpdate stops acting, rewinds to the first entry and
    /// clears bKickedOff so a delayed start can count down again. The freeze and last-line flags
    /// are reset later by KickOffCredits, not here.
    /// </summary>
    private void ResetCreditsData()
    {
    	eCurState = eCreditsState.eCreditsState_Inactive;
    	nIndex = 0;
    	bKickedOff = false;
    }
    
    /// <summary>
    /// Spawns the entry at nIndex at once, arms the spawn timer and clears the end-of-roll flags so
    /// a second show behaves like the first. The flags are cleared after SproutLine, so a last-line
    /// mark only sticks for entries spawned later by HandleCreditUpdate.
    /// </summary>
    private void KickOffCredits()
    {
    	SproutLine(sCredits[nIndex]);
    	// The first gap is always plain SPAWN_INTERVAL; header lookahead and newline extra time
    	// apply only to entries spawned in HandleCreditUpdate.
    	fTimeLeft = SPAWN_INTERVAL;
    	eCurState = eCreditsState.eCreditsState_Running;
    	bFreezeAllRemaining = false;
    	bLastLine = false;
    	nLastLineIndex = -1;
    	bKickedOff = true;
    	fKickOffTime = 0f;
    }
    
    /// <summary>
    /// Advances the roll one frame according to eCurState. Running moves nothing itself, since
    /// Rigidbody velocity does that, but handles fades, the end freeze, destruction at fYHeight and
    /// timed spawning. Pause and UnPause each act once and switch to Paused or Running.
    /// </summary>
    private void HandleCreditUpdate()
    {
    	if (eCurState == eCreditsState.eCreditsState_Running)
    	{
    		fTimeLeft -= Time.deltaTime;
    		
    		// Slots are visited in index order, so when the final row freezes in slot i, rows in
    		// lower-numbered slots get their freeze check on the next frame.
    		for (int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; i++)
    		{
    			if (pThisLine[i])
    			{
    				// Read once per row; every test below uses this value, even after the row is
    				// stopped in the same pass.
    				float fY = pThisLine[i].transform.position.y;
    				
    				// Only one fade runs per row per frame, and the fade-out band wins; a row
    				// between ALPHA_IN_LIM and fYHeight - ALPHA_OUT_START is not faded at all.
    				if (fY >= fYHeight - ALPHA_OUT_START)
    				{
    					DoAlphaFade(false, ref pThisLine[i]);
    				}
    				else if (fY <= ALPHA_IN_LIM)
    				{
    					DoAlphaFade(true, ref pThisLine[i]);
    				}
    				
    				// The velocity test makes this fire once: after the final row is stopped it no
    				// longer passes, and bLastLine is cleared as well. A rising row stops on the
    				// first frame its y reaches FREEZE_Y, overshooting by at most one frame of
    				// travel, about 1.5 / 60 = 0.025 units at 60 fps.
    				if (bLastLine && nLastLineIndex == i && fY >= FREEZE_Y && pThisLine[i].rigidbody.velocity != Vector3.zero)
    				{
    					pThisLine[i].rigidbody.velocity = Vector3.zero;
    					bLastLine = false;
    					nLastLineIndex = -1;
    					bFreezeAllRemaining = true;
    				}
    				
    				// Runs for every row on every running frame after the freeze, newly spawned
    				// rows included, so anything at or below FREEZE_Y is held in place while rows
    				// above it go on rising and leave.
    				if (bFreezeAllRemaining && fY <= FREEZE_Y)
    				{
    					pThisLine[i].rigidbody.velocity = Vector3.zero;
    				}
    				
    				// DestroyImmediate also removes any picture parented to the row, and nulling
    				// the slot lets SproutLine reuse it.
    				if (fY >= fYHeight)
    				{
    					DestroyImmediate(pThisLine[i]);
    					pThisLine[i] = null;
    				}
    			}
    		}
    		
    		// A spawn tick: advance to the next entry, spawn it if the table still has one, then
    		// choose the wait before the following tick.
    		if (fTimeLeft <= 0f)
	    	{
	    		bool bHeadActive = false;
	    		
	    		// nIndex advances even when SproutLine finds no free slot, so an entry that
	    		// arrives while the pool is full is skipped, not retried.
	    		nIndex++;
	    		float fPotentialExtraTime = 0f;
	    		
	    		if (nIndex < sCredits.Length)
	    		{	
		    		SproutLine(sCredits[nIndex]);
		    		
		   			// Looks one entry ahead: if the next entry is a header, the wait after this
		   			// one becomes HEAD_INTERVAL, leaving a wider gap before the heading.
		   			if (nIndex + 1 < sCredits.Length && sCredits[nIndex + 1].fFontSize == HEADER_FONTSIZE)
		   			{
		   				bHeadActive = true;
		   			}
		   			
		   			if (sCredits[nIndex].sLine.Contains("\n"))
		   			{
		   				// Each '\n' in the spawned entry adds 5 seconds so a multi-line row has
		   				// room to clear; an entry with two newlines followed by a non-header waits
		   				// 0.5 + 2 × 5 = 10.5 s at the default SPAWN_INTERVAL.
		   				fPotentialExtraTime = 5f * CountStringOccurrences(sCredits[nIndex].sLine, "\n");
		   			}
		   		}
		   		
		    	// Past the end of the table bHeadActive stays false, so the timer keeps cycling at
		    	// SPAWN_INTERVAL with nothing to spawn.
		    	fTimeLeft = bHeadActive == false ? SPAWN_INTERVAL : HEAD_INTERVAL;
		    	
		    	// Extra time is added only when the plain interval was chosen, so a multi-line
		    	// entry followed by a header waits just HEAD_INTERVAL.
		    	if (fTimeLeft == SPAWN_INTERVAL && fPotentialExtraTime > 0f)
		   		{
		   			fTimeLeft += fPotentialExtraTime;
		   		}
		   	}
    			
    	}
    	else if (eCurState == eCreditsState.eCreditsState_Pause)
    	{
    		for (int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; i++)
    		{
    			if (pThisLine[i])
    			{
    				// Rows moving up or standing still are stopped; rows with a downward velocity
    				// keep it. While Paused no branch runs, so the spawn timer, fades and
    				// destruction all wait too.
    				if (pThisLine[i].rigidbody.velocity.y >= 0f)
    				{
    					pThisLine[i].rigidbody.velocity = Vector3.zero;
    				}
    			}
    		}
    		// Switching straight to Paused means this stop is applied once, not every frame of the
    		// touch.
    		eCurState = eCreditsState.eCreditsState_Paused;
    	}
    	else if (eCurState == eCreditsState.eCreditsState_UnPause)
    	{
    		for (int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; i++)
    		{
    			if (pThisLine[i])
    			{
    				// Every live row gets the standard upward velocity again, whatever it had
    				// before the pause.
    				ApplyMovement(ref pThisLine[i]);
    			}
    		}
    		
    		// Back to Running, so the spawn countdown resumes from the time it had left when
    		// paused.
    		eCurState = eCreditsState.eCreditsState_Running;
    	}
    }
    
    /// <summary>
    /// Counts non-overlapping matches by jumping past each hit; for "a\nb\nc" and "\n" it finds
    /// indices 1 and 3, moves to 2 and then 4, and returns 2. Used to add 5 seconds per newline to
    /// a row's wait.
    /// </summary>
    private int CountStringOccurrences(string text, string pattern)
	{
    	int ret = 0;
    	int index = 0;
    	
		while ((index = text.IndexOf(pattern, index)) != -1)
		{
			index += pattern.Length;
			ret++;
		}
		
		return ret;
    }
    
    /// <summary>
    /// Moves the row's material alpha one fixed step toward 1 (fade in) or 0 (fade out) and copies
    /// the new alpha to each direct child's renderer, such as an attached picture. The step is per
    /// call, and calls come once per frame, so fade speed follows frame rate. A step is taken only
    /// while alpha is still short of the target.
    /// </summary>
    private void DoAlphaFade(bool bFadeIn, ref GameObject pObj)
    {
    	// Rows lacking a renderer or material are skipped entirely.
    	if (pObj && pObj.renderer && pObj.renderer.material)
		{
			Color col = pObj.renderer.material.color;
			
			float fEnd;
			float fMod;
			
			bool bDoIt = false;
			
			if (bFadeIn)
			{
				fEnd = 1f;
				fMod = +0.02f;
				bDoIt = col.a < fEnd;
			}
			else
			{
				fEnd = 0f;
				fMod = -0.03f; // need to die faster so that you can see what's happning down the bottom.
				bDoIt = col.a > fEnd;
			}
			
			if (bDoIt)
			{
				col.a += fMod;
				pObj.renderer.material.color = col;
				
				// Children receive the parent's new alpha directly instead of stepping on their
				// own, so a picture created at alpha 0 follows the row's fade exactly; a child
				// with no renderer is passed over inside SetAlpha.
				if (pObj.transform.childCount > 0)
				{
					for (int i = 0; i < pObj.transform.childCount; i++)
					{
						SetAlpha(pObj.transform.GetChild(i).renderer, col.a);
					}
				}
			}
		}
    }
    
    /// <summary>
    /// Places one entry into the first free slot: clones CreditLine, optionally attaches a picture,
    /// starts the row rising, hides it at alpha 0 for the fade-in to reveal, then fills the
    /// TextMesh and checks for the final line. If every slot is busy the entry is dropped with a
    /// warning. pInfo is a struct copy, so rewriting its sLine for picture rows leaves sCredits
    /// unchanged for the next show.
    /// </summary>
    private void SproutLine(CreditInfo pInfo)
    {
    	for (int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; i++)
    	{
    		if (null == pThisLine[i])
    		{
    			pThisLine[i] = (GameObject) Instantiate(CreditLine, transform.position, transform.rotation);
				// If cloning yields nothing the method returns without trying another slot.
				if (null == pThisLine[i])
				{
					Debug.Log("Line is NULL");
					return;
				}
				else
				{	
					// Text Handler
					// [ADD PIC OR TEXT] INCLUDE FORMAT 'img:TEXTURE NAME' sx: '1.0' sy: '1.0'
					// sx AND sy ARE SCALE INFORMATION
					// img: IS USED TO LOAD IMAGES, RATHER THAN USING THE LINE VALUE FOR TEXT
					
					// Image Load
					
					// Attempt to load image
					// Will only add an image if I find one.
					// Load Texture
					if (pInfo.sLine.StartsWith("img:"))
					{
						// The "img:" tag sits at the start, so its quoted value is the resource
						// path; sx and sy fall back to 1.0 when absent from the first line. Each
						// tag needs a value in single quotes: img:'Logo' sx:'2.0' sy:'0.5' gives
						// path Logo and scale (2, 0.5, 1).
						string ImageInfo = LoadStringAttribute(ref pInfo.sLine, "img:", string.Empty);
						
						string sx 	= LoadStringAttribute(ref pInfo.sLine, "sx:", "1.0");
						string sy 	= LoadStringAttribute(ref pInfo.sLine, "sy:", "1.0");
						
						// Parse X And Y
						if (ImageInfo.Length > 0)
						{
							// Change depth so will appear over
							GameObject obj = (GameObject) Instantiate(CreditPic, 
								transform.position + Vector3.forward, transform.rotation);
							// Resources.Load looks the path up in the project's Resources folders
							// and returns null when nothing matches, leaving the picture without a
							// texture; the cast requires the found asset to be a Texture2D.
							obj.renderer.material.mainTexture = 
								(Texture2D) Resources.Load(ImageInfo);
							
							// Parenting ties the picture to the row's transform, so DoAlphaFade
							// finds it as a child and destroying the row also removes it.
							obj.transform.parent = pThisLine[i].transform;
							// A localScale, so it multiplies with the row's own scale; z stays 1.
							obj.transform.localScale = 
								new Vector3(float.Parse(sx),float.Parse(sy),1f);
							
							// Starts invisible like its row, and afterwards takes its alpha from
							// the row in DoAlphaFade.
							SetAlpha(obj.renderer, 0f);
						}
						// A single space replaces the markup, even when no path was found, so the
						// markup is never shown as text and the row still gets the TextMesh step
						// below.
						pInfo.sLine = " ";
					}
				
					// Sets the row's starting upward velocity; nothing re-applies it until an
					// unpause.
					ApplyMovement(ref pThisLine[i]);
     				
     				if (pThisLine[i].renderer && pThisLine[i].renderer.material)
					{
						// Every row starts fully transparent; DoAlphaFade raises it while the row
						// is at or below ALPHA_IN_LIM.
						SetAlpha(pThisLine[i].renderer, 0f);
					}
					
					// Rows whose text is empty keep the prefab's own text and size.
					if (string.Empty != pInfo.sLine)
					{
						TextMesh pTextMesh = pThisLine[i].GetComponent<TextMesh>();
						
						if (pTextMesh)
						{
							pTextMesh.text = pInfo.sLine;
							// Scales the glyphs by the entry's stored size, giving body, name and
							// header rows their different heights.
							pTextMesh.characterSize = pInfo.fFontSize;
							
							// A suffix match, so any entry ending with sLastLine counts as final
							// even with other text before it; a later match overwrites
							// nLastLineIndex, so only the latest one is tracked.
							if (pInfo.sLine.EndsWith(sLastLine))
							{
								// This is the last line
								bLastLine = true;
								nLastLineIndex = i;
								Debug.LogWarning("Last Line: " + nLastLineIndex + ": " + pTextMesh.text);
							}
						}
						else
						{
							Debug.LogWarning("Text Mesh DOES NOT Exist");
						}
					}
				}
				
    			// Returning after one slot means each call adds at most one row.
    			return;
    		}
    	}
    	
    	// Reached only when every slot is occupied; the entry is lost and the caller does not
    	// retry.
    	Debug.LogWarning("Need a bigger array, increase MAX_NUM_STRINGS_ON_SCREEN");
    }
    
    /// <summary>
    /// Overwrites only the alpha of the material colour, keeping its RGB. Reading Renderer.material
    /// gives the renderer its own material instance, so rows fade independently of each other and
    /// of the prefab.
    /// </summary>
    private void SetAlpha(Renderer inRenderer, float inAlpha)
    {
    	if (inRenderer)
    	{
    		Color col = inRenderer.material.color;
			col.a = inAlpha;
			inRenderer.material.color = col;
    	}
    }
    
    /// <summary>
    /// Sets, rather than adds to, the velocity: straight up at VELOCITY_MOD units per second. Used
    /// at spawn and on unpause, so an unpause also restarts rows the pause had stopped.
    /// </summary>
    private void ApplyMovement(ref GameObject pObj)
    {
    	pObj.rigidbody.velocity = Vector3.up * VELOCITY_MOD;
    }
    
    /// <summary>
    /// Destroys every live row together with its picture children and empties the pool, then resets
    /// the roll so the next show starts again from entry 0; Update calls it when bShow turns false.
    /// </summary>
    private void CreditsCleanUp()
    {
    	for (int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; i++)
    	{
    		if (pThisLine[i])
    		{
    			DestroyImmediate(pThisLine[i]);
    			pThisLine[i] = null;
    		}
    	}
    	
    	ResetCreditsData();
    }
    
    /// <summary>
	/// Reads the quoted value that follows an attribute tag on the first line of a string.
	/// </summary>
	/// <returns>The attribute value, or the default when the tag is not found.</returns>
	/// <param name="inString">Line to search.</param>
	/// <param name="inValue">Attribute tag.</param>
	/// <param name="inDefault">Default value.</param>
	private string LoadStringAttribute(ref string inString, string inValue, string inDefault)
	{
		// Only the first line, up to the first '\n', is searched for the tag, so attributes
		// written on later lines of a multi-line entry are ignored and fall back to the default.
		int nStringEnd = inString.IndexOf ('\n');
		if(nStringEnd < 0)
		{
			nStringEnd = inString.Length;
		}
		// IndexOf with a start and a count limits the search to that first line.
		int InStrIndex = inString.IndexOf (inValue, 0, nStringEnd);
		if(InStrIndex >= 0)
		{
			// The value is the text between the first two single quotes found after the tag, and
			// these quote searches are not limited to the first line. For "img:'A' sx:'1.5'" and
			// "sx:" the tag is at 8, the quotes at 11 and 15, and the result is "1.5". Each tag
			// therefore needs a quoted value after it.
			int openQuote = inString.IndexOf('\'', InStrIndex);
			int closeQuote = inString.IndexOf('\'', openQuote + 1);
			return inString.Substring(openQuote + 1, closeQuote -  openQuote - 1);
		}
		// Returned when the tag does not appear in the first line.
		return inDefault;
	}
}
