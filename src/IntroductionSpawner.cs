/*
 * Scrolls a fixed block of text lines upward as rising, fading TextMesh objects and controls when
 * that scroll runs. Update syncs the requested visibility (bShow, toggled by the C key or
 * ToggleCredits) with the applied state, then starts the scroll at once or after a countdown, or
 * destroys every line when hidden. HandleCreditUpdate then drives a small state machine. While
 * running, it spawns the next sCredits entry each interval through SproutLine, fades and removes
 * lines by height, and moves to pause or unpause as touches begin and end. Spawned objects live in
 * the fixed pThisLine slot array, which SproutLine fills and the update loop and CreditsCleanUp
 * empty.
 */
using UnityEngine;

public class IntroductionSpawner : MonoBehaviour
{
	//
	//	Defines
	//
	private const int MAX_NUM_STRINGS_ON_SCREEN 	= 24;
	/// <summary>
	/// Character size for the quoted entries, slightly larger than the narrative lines'
	/// PERSON_FONTSIZE.
	/// </summary>
	private const float POSITION_FONTSIZE 			= 0.24f;
	private const float PERSON_FONTSIZE 				= 0.20f;
	/// <summary>
	/// Only compared in HandleCreditUpdate: when the next entry has this size, the wait before it
	/// shortens to HEAD_INTERVAL.
	/// </summary>
	private const float HEADER_FONTSIZE 				= 0.25f;	
	private const float HEAD_INTERVAL				= 1.0f;
	
	/// <summary>
	/// World height at or below which a line fades in. Lines in the fade-out band near fYHeight
	/// fade out instead, because that check runs first.
	/// </summary>
	private const float ALPHA_IN_LIM				= 8.5f;
	
	///
	/// Local Variables
	///
	private 	struct	CreditInfo
	{
		/// <summary>
		/// Text given to the spawned TextMesh. Entries made only of spaces still use a slot and a
		/// full spawn interval, so they show as vertical gaps.
		/// </summary>
		public	string	sLine;
		/// <summary>
		/// Copied to TextMesh.characterSize, and compared against HEADER_FONTSIZE to pick the spawn
		/// delay.
		/// </summary>
		public	float	fFontSize;
	};
	
	/// <summary>
	/// Shared by every instance and spawned strictly in array order, one entry per interval, with
	/// nIndex pointing at the entry most recently spawned.
	/// </summary>
	static CreditInfo[] sCredits = new CreditInfo[]
	{

		new CreditInfo
		{
			sLine = "On January 15th, 1971 Elvis Presley stepped up to the podium inside",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "a rather unglamorous auditorium in Memphis, Tennessee. He appeared",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "nervous, dressed modestly in a black tuxedo and a white shirt with a",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "bowtie. It was the first and only award show he'd ever attended in",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "person. Always humble, Elvis had not even accepted his Grammy",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "Award in person. When Elvis began speaking, his words seem to come",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "out cautiously, very much the opposite of what one would expect",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "since he usually glowed while in front of a crowd no matter the size.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "For days, Elvis had agonized over the words he would use to accept the",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "honor he was being given by the Junior Chamber of Commerce of America",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "for being one of the nation's Ten Outstanding Young Men in 1971.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "For a while he performed hundreds of hit songs written by others during",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "his career, the words he spoke that night would be his own.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "Cue the pin drop silence:",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "\"When I was a child, ladies and gentlemen, I was a dreamer. I",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "read comic books, and I was the hero of the comic book. I saw",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "movies and I was the hero in the movie. So every dream that",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "I've dreamed has come true a hundred times...\"",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "Those who knew Elvis best, including his young wife Priscilla and a",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "small entourage of friends and family who were part of the audience",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "that night, were well aware that his words rang true. Despite the",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "fact that he was already the world's greatest rock star and had won",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "countless gold records as well as many other prizes and awards from",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "around the world, it was this award that he would cherish because it",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "was for his efforts to make the world a better place.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "One could assume, in that moment, the familiar superhero-like twists",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "and turns he had experienced in his remarkable life came ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "together in ways that helped everything make sense.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "The greatest comic book heroes are always misfits, a motley crew of",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "sages, seekers, and psychotics that defy rules, dream of greatness,",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "and dare to embrace it. Elvis' fascination with the heroes of comic",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "book lore spanned his entire lifetime. From days spent thumbing through",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "secondhand comics as a young boy in Tupelo, to the stacks he kept by",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "his side in the '50s while traveling from one sold-out concert to the",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "next, to the \"Taking Care of Business\" logo he fashioned for himself",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "and his buddies, the king loved comic books and what they represented.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "Elvis realized that true greatness lurked beyond fame and fortune. The",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "margins of his personal copies of books like Kahlil Gibran's \"The",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "Prophet\" and Herman Hesse's \"Sidhartha\" were filled with scribbled",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "words like \"Love,\" \"Spirit,\" and \"God.\" After all, every hero's",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "ultimate quest is for answers - answers to who we are, why we're here,",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "and what it's all about. Elvis Presley got closer than many.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "\"All I want to know is the truth, to know and experience",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "God. I'm a searcher, that's what I'm all about...\"",
			fFontSize = POSITION_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "As the presenters of this original work - a marriage of Elvis' own ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "reflections, quotes, correspondences, writings, photos, and",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "memorabilia with original artwork created by some of the world's",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "leading graphic artists and storytellers, we can attest to having a",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "great admiration for the man, the lore, and the searcher that Elvis was.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "To have the opportunity to listen to his music and interviews, to",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "study the photos and documents in the archives at Graceland, and to",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "immerse ourselves in the magic that is Elvis' home in Memphis, is to",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "have experienced something truly amazing and almost indescribable.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "But even more so, as we approach the 35th anniversary of Elvis' death,",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "to be a part of a celebration and re-imagination of one of modern",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "history's greatest creative icons is an honor of the highest order.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "Our profound thanks to the Elvis Presley Estate, the Presley family,",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "and the millions of fans that have ensured Elvis will always be with us.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "If it was Elvis' dream to be a comic book hero, then what a gift it is for us",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "to have played some small role in helping to make that dream come true.",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = "   ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	"Jordan Vale & Casey Thorn",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	"December 2011",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	" ",
			fFontSize = PERSON_FONTSIZE
		},
		new CreditInfo
		{
			sLine = 	"      ",
			fFontSize = PERSON_FONTSIZE
		}
		
	};
	

	//	Use this for initialization
	private void Awake()
	{
		//	Set text on MainMenu
		if( null != Version )
		{
			// Shows the build version on the assigned menu object; this needs a TextMesh component
			// on Version.
			Version.GetComponent<TextMesh>().text = sVersion;
			Debug.LogWarning("Set Version");
		}
		
		// Starts hidden, so the first Update finds bShow equal to bCreditPanelActive and neither
		// starts nor cleans up.
		bShow = false;
	}
	

	// Use this for initialization. Not Used because we wake up first
	private void Start() {}
	
	/// <summary>
	/// Any spawned entry whose text ends with this suffix makes SproutLine call back into the main
	/// menu.
	/// </summary>
	public string	sLastLine	= "studio.example";
	/// <summary>
	/// Slot index of the line that triggers the freeze; -1 means none is being tracked.
	/// </summary>
	private int		nLastLineIndex = - 1;
	
	//	Update is called once per frame
	private void Update()
	{
		//	Determin if we should go active or not
		if( bCreditPanelActive != bShow )
		{
			// Acts only on a change, so a credit start or cleanup happens once per toggle rather
			// than every frame.
			bCreditPanelActive = bShow;
			
			//	If aactive, Krank Start?
			if( bCreditPanelActive == true )
			{
				if( false == bDelayedKickoff )
				{
					// KickOffCredits sets bKickedOff, so the countdown block below is skipped for
					// an immediate start.
					KickOffCredits();	
				}
				else
				{
					// Arms the countdown that the next block consumes. If fDelayStartTime is 0,
					// the first subtraction makes it negative and the credits start in this same
					// frame.
					fKickOffTime = fDelayStartTime;	
				}
			}
			else
			{
				// Hiding destroys every line and resets nIndex to 0, so the next show starts again
				// from the first entry.
				CreditsCleanUp();	
			}
		}
		
		// This is reached only when activation chose the delayed path, because an immediate start
		// already set bKickedOff.
		if( false == bKickedOff && bShow )
		{
			fKickOffTime -= Time.deltaTime;
			if( fKickOffTime < 0.0f )
			{
				KickOffCredits();
				
				// Reports the completed action to the plug-in manager singleton, once per delayed
				// start.
				TapJoyPlugInManager.Instance.ActionComplete("YOUR_TAPJOY_ACTION_ID");
			}
		}
		
		if( Input.touchCount > 0 &&	eCreditsState.eCreditsState_Running == eCurState )
		{
			//	pause the credits
			if( false == bFreezeAllRemaining )
			{
				// Sets the transitional Pause state; HandleCreditUpdate, called at the end of this
				// same frame, stops the lines and moves on to Paused.
				eCurState = eCreditsState.eCreditsState_Pause;;	
			}
		}
		else if( Input.touchCount <= 0 && eCreditsState.eCreditsState_Paused == eCurState &&	false == bFreezeAllRemaining )
		{
			//	unpause the credits
			eCurState = eCreditsState.eCreditsState_UnPause;
		}

		
		if( Input.GetKeyUp(KeyCode.C ) )
		{
			// Keyboard shortcut that does the same as ToggleCredits.
			bShow = (bShow)?(false):(true);
			Debug.LogWarning("Show: " + bShow );
		}
		
		HandleCreditUpdate();
	}
	
	/// <summary>
	/// Only flips the request flag; Update applies the change on its next frame. Returns the new
	/// requested state.
	/// </summary>
	public bool ToggleCredits()
	{
		bShow = (bShow)?(false):(true);
		Debug.LogWarning("Show: " + bShow );
		
		return bShow;
	}
	
	private void ResetCreditsData()
	{
		// Leaves bFreezeAllRemaining and bLastLine alone; KickOffCredits clears those on the next
		// start.
		eCurState = eCreditsState.eCreditsState_Inactive;
		nIndex = 0;
		
		bKickedOff = false;		
	}
	
	private void KickOffCredits()
	{
		// Relies on ResetCreditsData having set nIndex to 0, so the first entry spawns at once and
		// the timer then counts toward the second.
		SproutLine( sCredits[nIndex] );
		fTimeLeft 	= SPAWN_INTERVAL;
		eCurState 	= eCreditsState.eCreditsState_Running;
		
		bFreezeAllRemaining = false;
		bLastLine 		= false;
		nLastLineIndex = -1;
		
		bKickedOff 			= true;
		fKickOffTime 		= 0.0f;
	}
	
	private void HandleCreditUpdate()
	{
		if(  eCreditsState.eCreditsState_Running == eCurState )
		{
			// The timer only runs in the Running state, so spawning stops while paused and resumes
			// with the remaining time.
			fTimeLeft -= Time.deltaTime;
			
			for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
			{
				//	get the transform
				if( pThisLine[i] )
				{
					float fHeight = pThisLine[i].transform.position.y;
					
					//	fade in if we just got going
					//	fade out to prepare for the end
					if( fHeight >= (fYHeight - ALPHA_OUT_START ) )
					{
						// With the defaults fYHeight 5 and ALPHA_OUT_START 1, fading out starts at
						// y 4. It removes 0.03 alpha per frame, so a fully opaque line needs about
						// 34 frames to vanish.
						DoAlphaFade( false, ref pThisLine[i] );
					}
					else if( fHeight <= ALPHA_IN_LIM )
					{
						// Adds 0.02 alpha per frame, so a line becomes fully opaque after about 50
						// frames below this height.
						DoAlphaFade( true, ref pThisLine[i] );
					}

					//	make sure we are ready
					if( true == bLastLine && nLastLineIndex == i )
					{
						// Stops the tracked line once it rises to FREEZE_Y. From then on,
						// bFreezeAllRemaining halts every line at or below that height, and
						// touches no longer pause the scroll.
						if( fHeight >= FREEZE_Y )
						{
							if( Vector3.zero != pThisLine[i].rigidbody.velocity )
							{
								pThisLine[i].rigidbody.velocity = Vector3.zero;
								bLastLine = false;
								nLastLineIndex = -1;
								bFreezeAllRemaining = true;
							}
						}
					}

					if( true == bFreezeAllRemaining && fHeight <= FREEZE_Y )
					{
						pThisLine[i].rigidbody.velocity = Vector3.zero;	
					}
					
					if( fHeight >= fYHeight )
					{
						// Nulling the slot lets SproutLine reuse it; removal happens at fYHeight,
						// after the fade-out band.
						DestroyImmediate( pThisLine[i] );
						pThisLine[i] = null;
					}
				}
			}
			
			if( fTimeLeft <= 0.0f )
			{
				bool	bDoAdditionalDelay 		= false;
				float	fDelayDelayTimer		= 0.0f;
				// nIndex advances even when SproutLine finds no free slot, so such an entry is
				// skipped rather than retried.
				++nIndex;
				
				//	we in bounds?
				if( nIndex < sCredits.Length )
				{
					SproutLine( sCredits[nIndex] );
					
					// The lookahead compares the entry after the one just spawned, so the shorter
					// delay comes before a header entry.
					if( (nIndex + 1) < sCredits.Length && sCredits[nIndex + 1].fFontSize == HEADER_FONTSIZE )
					{
						bDoAdditionalDelay = true;
					}
					
					if( sCredits[nIndex].sLine.Contains( "\n" ) )
					{
						// Holds each multi-line entry longer: an entry with two line breaks adds 5
						// × 2 = 10 s, giving 0.5 + 10 = 10.5 s with the default interval.
						fDelayDelayTimer = 5.0f * CountStringOccurrences( sCredits[nIndex].sLine, "\n" );	
					}
				}
				
				fTimeLeft = (bDoAdditionalDelay)?(HEAD_INTERVAL):(SPAWN_INTERVAL);
				
				// The line-break delay is added only when the plain interval was chosen. A header
				// delay skips it unless SPAWN_INTERVAL is set to 1.0 in the inspector.
				if( SPAWN_INTERVAL == fTimeLeft && fDelayDelayTimer > 0.0f )
				{
					fTimeLeft += fDelayDelayTimer;
				}
			}
		}
		else if( eCreditsState.eCreditsState_Pause == eCurState )
		{
			//
			//	only freeze the onces that are moving
			//
			for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
			{
				// Stops only rising or resting lines, so a line already moving down keeps its
				// velocity.
				if( pThisLine[i] )
				{
					//	only stop them if they are rising
					if( pThisLine[i].rigidbody.velocity.y >= 0.0f )
						pThisLine[i].rigidbody.velocity = Vector3.zero;
				}
			}
			
			eCurState = eCreditsState.eCreditsState_Paused;
		}
		else if( eCreditsState.eCreditsState_UnPause == eCurState )
		{
			for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
			{
				if( pThisLine[i] )
				{
					// Restores the full upward speed on every line, including lines that the
					// freeze logic had stopped.
					ApplyMovement( ref pThisLine[i] );
				}
			}
			
			eCurState = eCreditsState.eCreditsState_Running;
		}
		
	}	
	
	/// <summary>
	/// Counts non-overlapping matches by restarting each search just past the previous match. For
	/// example, "a\nb\nc" with "\n" gives 2.
	/// </summary>
	private int CountStringOccurrences(string text, string pattern)
	{
	  int count = 0;
	  int i = 0;
	  while ((i = text.IndexOf(pattern, i)) != -1)
	  {
		i += pattern.Length;
		count++;
	  }
	  return count;
	}	

   private void DoAlphaFade( bool bFadeIn, ref GameObject pObj)
    {
        // If we have an object to adjust
        if( pObj && pObj.renderer && pObj.renderer.material)
        {
            // Color is a struct, so the adjusted copy has to be assigned back to the material for
            // the change to take effect.
            var tempColor = pObj.renderer.material.color;

            //
            // The goal is fade in- so set the variables accordingly
            //
			float fLimit 		= 0.0f;
			float fAdjustValue 	= 0.0f;
			bool bCheckCol 		= false;
			if( true == bFadeIn )
			{
				fLimit 			= 1.0f;
				fAdjustValue 	= 0.02f;
				// Steps stop once alpha passes the limit. A step may overshoot it slightly, for
				// example 0.98 + 0.02 rounding above 1, after which no further change happens.
				bCheckCol 		= (tempColor.a < fLimit);	
			}
			else
			{
				fLimit			= 0.0f;
				fAdjustValue 	= -0.03f;
				bCheckCol 		= (tempColor.a > fLimit);	
			}
			
            // If our Alpha hasn't reached its limit
            if( bCheckCol )
            {
                // Even though we are fading the object in, we are still in the 
                //  updating loop so we want to incrimentally adjust the alpha
                tempColor.a += fAdjustValue;
                
                // Update the objects alpha to reflect the changes
                pObj.renderer.material.color = tempColor;
            }
        }
    }
    
    //
    // We are actually putting a line on the credit list
    //
    private void SproutLine( CreditInfo pInfo )
    {
        // Takes the first empty slot. Unity's null comparison also treats destroyed objects as
        // empty.
        for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
        {
        	if( null == pThisLine[i] )
        	{
        		// Each line starts at this spawner's position and rotation, so the spawner's
        		// placement sets the bottom of the scroll.
        		pThisLine[i] = (GameObject)Instantiate(CreditLine, transform.position, transform.rotation);
				if( null == pThisLine[i] )
				{
					Debug.Log("Line is NULL");
					return;
				}
				
				
				//	apply movement
				ApplyMovement( ref pThisLine[i] );
				
				//	Zero out all the alpha, we'll get to his later
				if( pThisLine[i].renderer && pThisLine[i].renderer.material )
                {
					Color temp_color 	= pThisLine[i].renderer.material.color;
					temp_color.a 		= 0.0f;
					pThisLine[i].renderer.material.color = temp_color;
				}
				
				//
				//	IMPORTANT: Set the text last because it will kill the SpriteRendere on the TextMesh
				//
				if( string.Empty != pInfo.sLine )
				{
					TextMesh pMesh = pThisLine[i].GetComponent<TextMesh>();
					if( pMesh )
					{
						pMesh.text = pInfo.sLine;
						pMesh.characterSize = pInfo.fFontSize;
						
						//
						//	Better only be one instance of this
						//
						if( pInfo.sLine.EndsWith(sLastLine) == true )
						{
							Debug.LogWarning("Last Line: " + nLastLineIndex + ": " + pMesh.text );
							// Notifies the main menu when the line matching sLastLine spawns,
							// which is before it scrolls into view.
							mainMenuBackTalk.GuiBttnCredits();
						}

					}	
					else
					{
						Debug.LogWarning("Text Mesh DOES NOT Exist");	
					}
				}
				
				//	We have sprouted this line, go back!
				return;
        	}
		}
		
		
		// Reached only when all 24 slots hold live lines; the entry is dropped. At the default 0.5
		// s interval, 24 slots hold 12 s worth of spawns.
		Debug.LogWarning("Need a bigger array, increase MAX_NUM_STRINGS_ON_SCREEN");
    }
    
	private void ApplyMovement( ref GameObject pObj )
	{
		// Sets velocity directly rather than adding force, so each call restores exactly
		// VELOCITY_MOD units per second upward, 1.5 by default.
		pObj.rigidbody.velocity = Vector3.up * VELOCITY_MOD;
	}
	
	
	//
	//	nuke the list
	//
	private void CreditsCleanUp()
	{
		for( int i = 0; i < MAX_NUM_STRINGS_ON_SCREEN; ++i )
		{
			if( pThisLine[i] )
			{
				DestroyImmediate( pThisLine[i] );
				pThisLine[i] = null;
			}
		}
		
		
		// Runs after the destroy loop so that the next start finds every slot empty and nIndex
		// back at 0.
		ResetCreditsData();
			
	}

	
	/// <summary>
	/// Prefab instantiated for each line; it needs a Rigidbody, a renderer and a TextMesh for
	/// movement, fading and text.
	/// </summary>
	public GameObject CreditLine;
	public float SPAWN_INTERVAL 	= 0.5f;
	public float VELOCITY_MOD 		= 1.5f;
	/// <summary>
	/// Height where the tracked line stops and below which all remaining lines are then held still.
	/// </summary>
	public float FREEZE_Y 			= 1.00f;
	public float ALPHA_OUT_START 	= 1.00f;
	/// <summary>
	/// Height at which lines are destroyed; fading out starts ALPHA_OUT_START below it.
	/// </summary>
	public float fYHeight 			= 5.0f;
	
	/// <summary>
	/// When set, showing the credits waits fDelayStartTime seconds before the first line spawns.
	/// </summary>
	public bool	bDelayedKickoff;
	public float fDelayStartTime;
	
	/// <summary>
	/// Applied visibility state; Update compares it with bShow to detect a toggle.
	/// </summary>
	private 	bool 	bCreditPanelActive = false;
	private 	bool	bFreezeAllRemaining = false;
	private		bool	bLastLine = false;
	/// <summary>
	/// True once the first line has spawned for the current show; it gates the kick-off countdown.
	/// </summary>
	private 	bool	bKickedOff;
	private		float	fKickOffTime;
	
	private		int		nIndex;
	private		float	fTimeLeft;
	
	/// <summary>
	/// Fixed slot pool; a null entry marks a free slot, and the array length caps how many lines
	/// can be alive at once.
	/// </summary>
	private 	GameObject[] pThisLine = new GameObject[MAX_NUM_STRINGS_ON_SCREEN];
	
	private enum eCreditsState
	{
		/// <summary>
		/// Inactive is set only by ResetCreditsData and is left only through KickOffCredits.
		/// </summary>
		eCreditsState_Inactive = -1,
		eCreditsState_Running = 0,
		/// <summary>
		/// Pause and UnPause are one-frame transitions that HandleCreditUpdate turns into Paused
		/// and Running after adjusting velocities.
		/// </summary>
		eCreditsState_Pause,
		eCreditsState_Paused,
		eCreditsState_UnPause,
	};
	
	private eCreditsState eCurState = eCreditsState.eCreditsState_Inactive;
	
	
	/// VAR for the Menu Reveal
	public GameObject Version;
	private string sVersion = "v1.30.00.10";
	/// <summary>
	/// Requested visibility, changed by input or ToggleCredits and applied on the next Update.
	/// </summary>
	private bool bShow;
	
	/// <summary>
	/// Receives the GuiBttnCredits call when the line matching sLastLine spawns; it has to be
	/// assigned before that line is reached.
	/// </summary>
	public FormMainMenu mainMenuBackTalk;
	
}
