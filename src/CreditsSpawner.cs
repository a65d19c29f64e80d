/*
 * Plays a scrolling credits roll in Unity: each entry of a static table is spawned as a text
 * object, or as a blank text object carrying a picture, at the spawner's position. Its rigidbody
 * pushes it upward, its alpha fades in and out by height, and it is destroyed once it rises past a
 * top limit. Update watches bShow, which the C key or ToggleCredits flips, and starts the roll
 * when it turns on (optionally after a delay) and tears everything down when it turns off. While
 * the roll runs, HandleCreditUpdate spawns the next entry each time a countdown expires and moves
 * a small state machine between running and paused as touches begin and end. Spawned objects live
 * in a fixed array of slots that SproutLine fills and that HandleCreditUpdate or CreditsCleanUp
 * empties; when the entry ending in sLastLine climbs to FREEZE_Y, it and every line at or below
 * that height stop, leaving the end of the roll on screen.
 */
using UnityEngine;
using System.Globalization;

public class CreditsSpawner : MonoBehaviour {

	//===================================================================================================

	public GameObject CreditLine;
	/// <summary>
	/// Prefab cloned for picture entries and parented to a blank text line, so it rises, fades and
	/// is destroyed with that line.
	/// </summary>
	public GameObject CreditPic;

	//===================================================================================================
	
	public bool		bDelayedKickoff;
	public float	fDelayStartTime;
	
	/// <summary>
	/// Optional object whose TextMesh receives sVersion in Awake; if it is left null, nothing is
	/// written.
	/// </summary>
	public GameObject Version;
	
	/// <summary>
	/// A spawned text ending with this suffix is treated as the final line, whose arrival at
	/// FREEZE_Y freezes the roll.
	/// </summary>
	public string sLastLine = "pixoent.example";

	//===================================================================================================

	//===================================================================================================
	
	private enum eCreditsState {
		/// <summary>
		/// Pause and UnPause are one-frame requests set from Update and consumed by
		/// HandleCreditUpdate, which turns them into Paused and Running; while Inactive nothing
		/// moves or spawns.
		/// </summary>
		eCreditsState_Inactive = -1,
		eCreditsState_Running,
		eCreditsState_Pause,
		eCreditsState_Paused,
		eCreditsState_UnPause,
	};
	
	/// <summary>
	/// Starts Inactive, so HandleCreditUpdate does nothing until KickOffCredits runs.
	/// </summary>
	private eCreditsState eCurState = eCreditsState.eCreditsState_Inactive;
	
	/// <summary>
	/// Slots for live spawned lines, where a null slot is free; with 18 slots, no more than 18
	/// entries can be on screen at once.
	/// </summary>
	private GameObject[] pThisLine = new GameObject[ MAX_NUM_STRINGS_ON_SCREEN ];
	
	/// <summary>
	/// Last value of bShow that Update acted on, so it reacts only to changes.
	/// </summary>
	private bool bCreditPanelActive = false;
	
	/// <summary>
	/// Set once the last line has stopped; from then on lines at or below FREEZE_Y are halted each
	/// frame and touch pausing is ignored.
	/// </summary>
	private bool bFreezeAllRemaining = false;
	private bool bLastLine = false;
	/// <summary>
	/// Slot in pThisLine holding the last line, or -1 when it has not been spawned or has already
	/// been frozen.
	/// </summary>
	private int nLastLineIndex = -1;
	
	/// <summary>
	/// Guards the delayed-start countdown in Update; it stays true until ResetCreditsData.
	/// </summary>
	private bool bKickedOff;
	/// <summary>
	/// Remaining delay before the first spawn when bDelayedKickoff is set.
	/// </summary>
	private float fKickOffTime;
	
	/// <summary>
	/// Position in sCredits of the most recently spawned entry; it keeps advancing past the end,
	/// where nothing more spawns.
	/// </summary>
	private int nIndex = 0;
	/// <summary>
	/// Seconds until the next entry spawns, counted down only while Running.
	/// </summary>
	private float fTimeLeft = 0.0f;
	
	/// <summary>
	/// Requested visibility; Update compares it with bCreditPanelActive to start or stop the roll.
	/// </summary>
	private bool bShow;
	
	#region Handle Credit Data
	private struct CreditInfo
	{
		/// <summary>
		/// Either plain text, or an image directive of the form img:'path' sx:'x' sy:'y' that
		/// SproutLine parses.
		/// </summary>
		public string sLine;
		/// <summary>
		/// Used as the TextMesh character size and also as a role tag: an entry whose size equals
		/// HEADER_FONTSIZE makes the entry before it wait one second instead of SPAWN_INTERVAL.
		/// </summary>
		public float fFontSize;
	};
	
	/// <summary>
	/// Static, so it is shared by all spawners. Entries spawn strictly in order, one per interval,
	/// so whitespace-only entries act as vertical gaps; with SPAWN_INTERVAL 0.5 and VELOCITY_MOD
	/// 1.5, consecutive entries sit 0.75 units apart.
	/// </summary>
	private static CreditInfo[] sCredits = {
		new CreditInfo(){ sLine = "SolteNex", fFontSize = HEADER_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Created By", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Anil Varkhedi - Rohan Mistry", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Designed By", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Anil Varkhedi", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Edited By", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Anil Varkhedi - Dale Orchard - Rohan Mistry", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Production and Additional Design By", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Neil Brannock", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Cover Illustration By", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Gavin Thorne", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Slipcase Illustration By", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Toby Marchetti - Vikram Rao", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Sketches and color mock ups", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "of artwork used in \"GRAPHIC ELVIS\"", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits01' sx:'4.0' sy:'4.0'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "R. T. Colbeck", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits02' sx:'2.5' sy:'4.0'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Owen Tate", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits03' sx:'4.0' sy:'4.0'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Kiran Desai", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits04' sx:'2.75' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Luis Gallardo", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits05' sx:'9.0' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Paul Hennessy", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits06' sx:'5.12' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Daniel Kwan", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits07' sx:'2.75' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Martin Pryce", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits08' sx:'2.75' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Colin Ashby", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits09' sx:'2.75' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Kiran Desai", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits10' sx:'2.75' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Walter Brandt", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "img:'Credits/Credits11' sx:'2.75' sy:'2.75'", fFontSize = POSITION_FONTSIZE },
		
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Frank Holloway", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = " ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Special Thanks", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Helen Carver, Grant Ellison, Edward K. Lyle,", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Laura Fenton, Philip Marsh,", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Nora Blake,", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "and Elvis Presley Enterprises, Inc.", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Additional Thanks", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Nathan Crowe, Irene Valdez,", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Victor Hale, and Sanjay Pike", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Obderex Entertainment", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Management", fFontSize = HEADER_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "CEO", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Ian Whitmore", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "President / CCO", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Derek Aldridge", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Vice President / Executive Producer", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Marco Delgado Jr.", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Director of Operations", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Fiona Caldwell", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Technical Director", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Minh Tran", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Creative Director", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Harold P. Fairley", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Animation Director", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Isaac Wendling", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Programming", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Senior Programmer", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Tomasz Nowicki", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Junior Programmer", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Kyle Bennett", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Design", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Senior Designer", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Lukas Reinholt", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Designer", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Simon Archer", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Art", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "2D / Illustration", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Leo Tremblay", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Animation", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Karim Haddad", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Wade Perkins", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Roy Lindqvist", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Editing", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Editor", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Cody Marsden", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Rotoscoping", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Quinn Hartley", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Audio", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Sound Designer / Composer", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Fabio Santoro", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Quality Assurance", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Senior QA", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Danny Wexler", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "QA", fFontSize = POSITION_FONTSIZE },
		new CreditInfo(){ sLine = "Ray Fuller", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Community Manager", fFontSize = HEADER_FONTSIZE },
		
		new CreditInfo(){ sLine = "Gwen Ashcroft", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Special Thanks", fFontSize = HEADER_FONTSIZE },
		new CreditInfo(){ sLine = "All the family members whose", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "support made this app possible,", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "and the entire Obderex family!", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		
		new CreditInfo(){ sLine = "Enjoy The App!", fFontSize = HEADER_FONTSIZE },
		new CreditInfo(){ sLine = "http://www.pixoent.example", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "http://www.soltenex.example", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "   ", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "(C)EPE, Reg. U.S. Pat. & Tm. Off.", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "All Artwork (C)2012 SolteNex LLC.", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "All Rights Reserved.", fFontSize = PERSON_FONTSIZE },
		new CreditInfo(){ sLine = "Graphic Elvis", fFontSize = HEADER_FONTSIZE },
	};

	#endregion
	
	//===================================================================================================
	
	void Awake()
	{
		// GetComponent assumes the Version object carries a TextMesh.
		if( null != Version )
		{
			Version.GetComponent<TextMesh>().text = sVersion;
			Debug.LogWarning( "Set Version" );
		}
		
		// Credits start hidden; nothing spawns until the C key or ToggleCredits sets bShow.
		bShow = false;
	}

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Acts only when bShow changes, so starting or cleaning up happens once per toggle rather
		// than every frame.
		if( bCreditPanelActive != bShow )
		{
			bCreditPanelActive = bShow;
			if( bCreditPanelActive )
			{
				if( !bDelayedKickoff )
				{
					KickOffCredits();
				}
				else
				{
					// Delayed start: the countdown below fires KickOffCredits once this many
					// seconds have passed.
					fKickOffTime = fDelayStartTime;
				}
			}
			else
			{
				// Hiding destroys every live line and rewinds to the first entry, so the next show
				// starts the roll from the beginning.
				CreditsCleanUp();
			}
		}
		
		// Skipped after an immediate kickoff because KickOffCredits has already set bKickedOff.
		// With fDelayStartTime 2, KickOffCredits runs on the first frame the remaining time drops
		// below zero, about 2 seconds later.
		if( !bKickedOff && bShow )
		{
			fKickOffTime -= Time.deltaTime;
			if( fKickOffTime < 0.0f )
			{
				KickOffCredits();
			}
		}
		
		// A held touch requests a pause only while Running and before the final freeze, and
		// releasing all touches requests the resume. HandleCreditUpdate, called at the end of this
		// method, carries out either request in the same frame.
		if( Input.touchCount > 0 && eCurState == eCreditsState.eCreditsState_Running )
		{
			if( !bFreezeAllRemaining )
			{
				eCurState = eCreditsState.eCreditsState_Pause;
			}
		}
		else if( Input.touchCount <= 0 && eCurState == eCreditsState.eCreditsState_Paused && !bFreezeAllRemaining )
		{
			eCurState = eCreditsState.eCreditsState_UnPause;
		}
		
		// Keyboard toggle with the same effect as ToggleCredits; the edge check picks up the
		// change on the next frame.
		if( Input.GetKeyUp( KeyCode.C ) )
		{
			bShow = bShow ? false : true;
			Debug.LogWarning( "Show: " + bShow );
		}
		
		HandleCreditUpdate();
		
	}
	
	/// <summary>
	/// Flips the requested visibility and returns the new value; the roll starts or stops on the
	/// next Update, not inside this call.
	/// </summary>
	public bool ToggleCredits()
	{
		bShow = bShow ? false : true;
		Debug.LogWarning( "Show: " + bShow );
		
		return bShow;
	}
	
	/// <summary>
	/// Called only from CreditsCleanUp. It leaves spawned objects alone, so the slots must be
	/// emptied first.
	/// </summary>
	private void ResetCreditsData()
	{
		eCurState = eCreditsState.eCreditsState_Inactive;
		nIndex = 0;
		bKickedOff = false;
	}
	
	/// <summary>
	/// Spawns the entry at nIndex at once (the first entry after a reset) and schedules the next
	/// one SPAWN_INTERVAL later. It also clears the last-line and freeze flags left from an earlier
	/// run.
	/// </summary>
	private void KickOffCredits()
	{
		SproutLine( sCredits[ nIndex ] );
		fTimeLeft = SPAWN_INTERVAL;
		
		eCurState = eCreditsState.eCreditsState_Running;
		bFreezeAllRemaining = false;
		bLastLine = false;
		nLastLineIndex = -1;
		bKickedOff = true;
		fKickOffTime = 0.0f;
	}
	
	/// <summary>
	/// Does one frame of work according to eCurState; nothing happens while Inactive or Paused.
	/// </summary>
	private void HandleCreditUpdate()
	{
		if( eCurState == eCreditsState.eCreditsState_Running )
		{
			fTimeLeft -= Time.deltaTime;
			
			for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
			{
				if( null != pThisLine[ i ] )
				{
					float fHeight = pThisLine[ i ].transform.position.y;
					
					// With defaults fYHeight 5 and ALPHA_OUT_START 1, lines at y 4 or above fade
					// out. Because ALPHA_IN_LIM is 8.5, every lower line takes the fade-in branch,
					// so the fade-out band wins only by being tested first.
					if( fHeight >= (fYHeight - ALPHA_OUT_START) )
					{						
						DoAlphaFade( false, ref pThisLine[ i ] );					
					}
					else if( fHeight <= ALPHA_IN_LIM )
					{
						DoAlphaFade( true, ref pThisLine[ i ] );
					}
					
					// Stops the last line once it reaches FREEZE_Y. The velocity test and the
					// cleared index keep this from firing a second time.
					if( bLastLine && nLastLineIndex == i )
					{
						if( fHeight >= FREEZE_Y && pThisLine[ i ].rigidbody.velocity != Vector3.zero )
						{
							pThisLine[ i ].rigidbody.velocity = Vector3.zero;
							bLastLine = false;
							nLastLineIndex = -1;
							bFreezeAllRemaining = true;
						}
					}
					
					// Every frame after the freeze, any line at or below FREEZE_Y is held still,
					// so a line spawned below that height does not move. Lines already above it
					// keep rising and are removed at fYHeight.
					if( bFreezeAllRemaining )
					{
						if( fHeight <= FREEZE_Y )
						{
							pThisLine[ i ].rigidbody.velocity = Vector3.zero;
						}
					}
					
					// The line is destroyed in the same pass and its slot cleared so SproutLine
					// can reuse it.
					if( fHeight >= fYHeight )
					{
						DestroyImmediate( pThisLine[ i ] );
						pThisLine[ i ] = null;
					}
				}
			}
			
			// The countdown is reset rather than reduced by the overshoot, so any time past zero
			// is dropped and spawns follow frame timing.
			if( fTimeLeft <= 0 )
			{
				bool bInsert = false;
				// Past the end of sCredits nothing spawns, but the timer still restarts each
				// interval and the roll stays Running.
				++nIndex;
				
				float fExtraDelay = 0.0f;
				
				if( nIndex < sCredits.Length )
				{
					SproutLine( sCredits[ nIndex ] );
					// Looks one entry ahead: if the next entry is a header, the current one gets a
					// one-second interval before it.
					if( nIndex + 1 < sCredits.Length && sCredits[ nIndex + 1 ].fFontSize == HEADER_FONTSIZE )
					{
						bInsert = true;
					}
					
					// Each newline in the entry adds 5 seconds; with two newlines and default
					// settings the next spawn comes after 0.5 plus 10, that is 10.5 seconds.
					if( sCredits[ nIndex ].sLine.Contains( "\n" ) )
					{
						fExtraDelay = CountStringOccurrences( sCredits[ nIndex ].sLine, "\n" );
						fExtraDelay *= 5.0f;
					}
				}
				fTimeLeft = bInsert ? 1 : SPAWN_INTERVAL;
				// The extra delay is skipped when the one-second header interval was chosen,
				// unless SPAWN_INTERVAL is itself 1.
				if( fTimeLeft == SPAWN_INTERVAL && fExtraDelay > 0.0f )
				{
					fTimeLeft += fExtraDelay;
				}
			}
		}
		else if( eCurState == eCreditsState.eCreditsState_Pause )
		{
			for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
			{
				if( null != pThisLine[ i ] )
				{
					// Only lines moving up, or already still, are stopped; a line with downward
					// velocity keeps it.
					if( pThisLine[ i ].rigidbody.velocity.y >= 0.0f )
					{
						pThisLine[ i ].rigidbody.velocity = Vector3.zero;
					}
				}
			}
			// The Pause request is handled in one frame; Paused then waits for Update to see all
			// touches released.
			eCurState = eCreditsState.eCreditsState_Paused;
		}
		else if( eCurState == eCreditsState.eCreditsState_UnPause )
		{
			// Resume restores the upward velocity of every live line, because pausing set it to
			// zero.
			for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
			{
				if( null != pThisLine[ i ] )
				{
					ApplyMovement( ref pThisLine[ i ] );
				}
			}
			eCurState = eCreditsState.eCreditsState_Running;
		}
	}
	
	/// <summary>
	/// Counts non-overlapping matches by restarting each search just past the previous match; for
	/// text "a\nb\nc" and pattern "\n" it returns 2.
	/// </summary>
	private int CountStringOccurrences( string text, string pattern )
	{
		// Loop through all instances of 'pattern' in 'text'.
	    int count = 0;
	    int i = 0;
	    while ((i = text.IndexOf(pattern, i)) != -1)
	    {
	        i += pattern.Length;
	        count++;
	    }
	    return count;
	}
	
	/// <summary>
	/// Moves alpha one fixed step per call toward the target, so fade speed depends on frame rate.
	/// Fading in from 0 takes 50 frames at 0.02, and fading out from 1 takes about 34 frames at
	/// 0.03. The ref parameter is only read.
	/// </summary>
	private void DoAlphaFade( bool bFadeIn, ref GameObject pObj )
	{
		// Objects without a renderer or material are left as they are.
		if( null != pObj && null != pObj.renderer && null != pObj.renderer.material )
		{
			Color TextColor = pObj.renderer.material.color;
			
			float fEnd;
			float fDelta;
			bool bContinue;
			if( bFadeIn )
			{
				fEnd = 1.0f;
				fDelta = 0.02f;
				bContinue = TextColor.a < fEnd;
			}
			else
			{
				fEnd = 0.0f;
				fDelta = -0.03f;
				bContinue = TextColor.a > fEnd;
			}
			
			// Once alpha has reached or passed the target, further calls change nothing.
			if( bContinue )
			{
				TextColor.a += fDelta;
				
				pObj.renderer.material.color = TextColor;
				// Children, such as an attached picture, get the same alpha, so a picture fades
				// with its blank line.
				if( pObj.transform.childCount > 0 )
				{
					for( int i = 0; i < pObj.transform.childCount; ++i )
					{
						SetAlpha( pObj.transform.GetChild(i).renderer, TextColor.a );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Puts an entry into the first free slot. pInfo is a copy of the struct, so blanking its text
	/// for images leaves sCredits unchanged. If all slots are full, the entry is only logged and
	/// never shown, while the caller still advances nIndex past it.
	/// </summary>
	private void SproutLine( CreditInfo pInfo )
	{
		// Clone The Object.
		for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
		{
			if( null == pThisLine[ i ] )
			{
				// Every line starts at the spawner's own position and rotation.
				pThisLine[ i ] = (GameObject)Instantiate( CreditLine, this.transform.position, this.transform.rotation );
				if( null == pThisLine[ i ] )
				{
					Debug.Log( "Line is NULL" );
					return;
				}
				
				// Image directive: the picture becomes a child of an otherwise blank text line, so
				// it moves, fades and is destroyed with that line.
				if( pInfo.sLine.StartsWith( "img:" ) )
				{
					// For "img:'Credits/Credits02' sx:'2.5' sy:'4.0'" these calls give the
					// resource path, "2.5" and "4.0"; a missing sx or sy falls back to "1.0".
					string sTexturePath = LoadStringAttribute( ref pInfo.sLine, "img:", string.Empty );
					string sXScale = LoadStringAttribute( ref pInfo.sLine, "sx:", "1.0" );
					string sYScale = LoadStringAttribute( ref pInfo.sLine, "sy:", "1.0" );
					
					if( sTexturePath.Length > 0 )
					{
						// Placed one unit along Vector3.forward from the spawner's position.
						GameObject pNewObj = (GameObject)Instantiate( CreditPic, this.transform.position + Vector3.forward, this.transform.rotation );
						// Resources.Load looks the path up under a Resources folder, and the
						// result is cast to Texture2D.
						pNewObj.renderer.material.mainTexture = (Texture2D)Resources.Load( sTexturePath );
						pNewObj.transform.parent = pThisLine[ i ].transform;
						// Parsed with the invariant culture so the decimal point in sx and sy
						// reads the same whatever the device locale.
						pNewObj.transform.localScale = new Vector3(float.Parse(sXScale, CultureInfo.InvariantCulture),float.Parse(sYScale, CultureInfo.InvariantCulture),1);
						
						// Starts transparent so it fades in with its line.
						SetAlpha( pNewObj.renderer, 0.0f );
					}
					
					// The directive text itself is not displayed; the line shows a single space
					// instead.
					pInfo.sLine = " ";
				}
				
				// Movement starts at spawn, so the line rises even before its first fade step.
				ApplyMovement( ref pThisLine[ i ] );
				
				if( null != pThisLine[ i ].renderer && null != pThisLine[ i ].renderer.material )
				{
					// Spawned transparent; the fade-in in HandleCreditUpdate brings it up.
					SetAlpha( pThisLine[ i ].renderer, 0.0f );
				}
				
				if( string.Empty != pInfo.sLine )
				{
					TextMesh pCred = pThisLine[ i ].GetComponent<TextMesh>();
					if( null != pCred )
					{
						pCred.text = pInfo.sLine;
						pCred.characterSize = pInfo.fFontSize;
						
						// Matches by suffix: the entry whose text ends with sLastLine marks its
						// slot for the freeze check in HandleCreditUpdate, and a later match would
						// replace an earlier one.
						if( pInfo.sLine.EndsWith( sLastLine ) )
						{
							bLastLine = true;
							nLastLineIndex = i;
							Debug.LogWarning( "Last Line: " + nLastLineIndex + ": " + pCred.text );
						}
						
					}
					else
					{
						Debug.LogWarning( "Text Mesh DOES NOT Exist" );
					}
				}
				
				return;
			}
		}
		
		// Reached only when all slots are occupied.
		Debug.LogWarning( "Need a bigger array, increase MAX_NUM_STRINGS_ON_SCREEN" );
	}
	
	/// <summary>
	/// Writes alpha only, keeping the material's RGB, and ignores a null renderer.
	/// Renderer.material gives each object its own material instance, so one line's fade does not
	/// change others built from the same prefab.
	/// </summary>
	private void SetAlpha( Renderer inRenderer, float inAlpha )
	{
		if( null != inRenderer )
		{
			Color TextColor = inRenderer.material.color;
			TextColor.a = inAlpha;
			inRenderer.material.color = TextColor;
		}
	}
	
	private void ApplyMovement( ref GameObject pObj )
	{
		// Sets, rather than adds to, the velocity: straight up at VELOCITY_MOD units per second,
		// 1.5 by default. The object must have a Rigidbody.
		pObj.rigidbody.velocity = Vector3.up * VELOCITY_MOD;
	}
	
	/// <summary>
	/// Tears down every live line at once and rewinds state; Update uses it when the credits are
	/// hidden.
	/// </summary>
	private void CreditsCleanUp()
	{
		for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
		{
			if( null != pThisLine[ i ] )
			{
				DestroyImmediate( pThisLine[ i ] );
				pThisLine[ i ] = null;
			}
		}
		
		ResetCreditsData();
	}
	
	/// <summary>
	/// Reads a value written as key'value'. The key is searched for only up to the first newline,
	/// then the text between the next two single quotes is returned, and a missing key gives
	/// inDefault. The string is not modified despite the ref.
	/// </summary>
	private string LoadStringAttribute( ref string inString, string inValue, string inDefault )
	{
		int nSubStringEnd = inString.IndexOf( '\n' );
		if( nSubStringEnd < 0 )
		{
			nSubStringEnd = inString.Length;
		}
		
		int nIdx = inString.IndexOf( inValue, 0, nSubStringEnd );
		if( nIdx >= 0 )
		{
			int nPic1 = inString.IndexOf( '\'', nIdx );
			int nPic2 = inString.IndexOf( '\'', nPic1+1 );
			// For "sx:'2.5'", nPic1 and nPic2 are the quote positions, and the substring between
			// them is "2.5".
			return inString.Substring( nPic1+1, nPic2-nPic1-1 );
		}
		
		return inDefault;
	}
	
	//===================================================================================================
	
	//===================================================================================================
	#region Up Tweakable Variables
	
	private const int MAX_NUM_STRINGS_ON_SCREEN = 18;
	/// <summary>
	/// Seconds between ordinary spawns. Unity serializes public fields like this one, so values set
	/// in the Inspector replace these defaults.
	/// </summary>
	public float SPAWN_INTERVAL = 0.5f;
	/// <summary>
	/// Upward speed, in world units per second, that ApplyMovement sets.
	/// </summary>
	public float VELOCITY_MOD = 1.5f;
	
	/// <summary>
	/// World height at which the last line stops; after that, all lines at or below it are held.
	/// </summary>
	public float FREEZE_Y = 1.0f;
	
	/// <summary>
	/// Depth of the fade-out band below fYHeight.
	/// </summary>
	public float ALPHA_OUT_START = 1.0f;
	
	/// <summary>
	/// Lines at or below this world height fade in, unless they are already in the fade-out band.
	/// </summary>
	private const float ALPHA_IN_LIM = 8.5f;
	
	/// <summary>
	/// World height at which a line is destroyed and its slot freed.
	/// </summary>
	public float fYHeight = 5.0f;
	
	/// <summary>
	/// Character sizes for the three entry kinds; the header size also marks header entries for the
	/// longer interval before them.
	/// </summary>
	private const float POSITION_FONTSIZE = 0.15f;
	private const float PERSON_FONTSIZE = 0.2f;
	private const float HEADER_FONTSIZE = 0.25f;
	
	private const float HEAD_INTERVAL = 1.0f;
	
	/// <summary>
	/// Shown on the Version object in Awake.
	/// </summary>
	private string sVersion = "v1.30.00.10";
	
	#endregion
	//===================================================================================================
}
