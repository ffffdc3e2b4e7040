/*
 * Drives a horizontal strip of flashcards: this object is dragged left and right, and its children
 * are card objects spaced 8 units apart and named by card number, with only the current card and
 * its two neighbours alive at a time. namesAr maps 1-based positions to card numbers, and
 * Swipe.current2 is derived from the strip's x each frame. CheckForNewCard compares that position
 * with currCurrent, spawns the card entering the window and destroys the one leaving it, and
 * SetMaterials then textures the three visible cards. Delete, undo, shake-to-shuffle and the
 * dictionary link are triggered by static flags set elsewhere and handled inside Update. Update
 * also writes the order, count and position to PlayerPrefs whenever they change.
 */
using UnityEngine;
using System;
using System.Text;

public class Ahh : MonoBehaviour
{
    /// <summary>
    /// Number of cards in a full deck; positions 1..total of namesAr are filled from it in mode 1,
    /// and totalUp starts from it when there is no save.
    /// </summary>
    public static int total = 50;
	
	private string savePos = string.Empty;
	
	// MOVE CAMERA WITH MOUSE OR FINGER
	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the strip and the point under the cursor at press time, added back
	/// on each drag frame so the strip doesn't jump to the cursor.
	/// </summary>
	private Vector3 offset;
    /// <summary>
    /// Drag limits on the strip's x. Max is fixed at 4 in Start, and Min is recomputed from totalUp
    /// as (totalUp-1)*-8 - 4, e.g. -396 for 50 cards, so the strip may overshoot the first and last
    /// card by 4 units.
    /// </summary>
    private float Min,Max;
	/// <summary>
	/// Strip x on the previous drag frame; speed is the difference to it, so it is reset on press
	/// and release to start the measurement fresh.
	/// </summary>
	private float startPos;
    /// <summary>
    /// Negated strip x, i.e. how far the strip has scrolled; its remainder modulo 8 drives
    /// snapping.
    /// </summary>
    private float x1;
    private GameObject cont;
    /// <summary>
    /// Number of cards still in play; delete lowers it, undo raises it, and it bounds every loop
    /// over namesAr.
    /// </summary>
    public static int totalUp;
	/// <summary>
	/// Per-frame x change of the strip while dragging, reused as glide velocity after release.
	/// </summary>
	public static float speed;
    /// <summary>
    /// Gate for dragging; cleared while a delete, undo or shake runs so the strip can't be moved
    /// under an animation.
    /// </summary>
    public static bool allowed = true;
	/// <summary>
	/// Front and back textures, indexed by card number after being sorted by the number at the
	/// start of their names.
	/// </summary>
	public Texture2D[] frontAr2;
	public Texture2D[] backAr2;
    private GameObject help;
	public Material paperMat;
    public Material m_Mat;
	/// <summary>
	/// Dissolve progress of the card being deleted, from 0 to 1, written to the material's _Amount
	/// property.
	/// </summary>
	public static float m_fTime = 0f;
	public float m_fDestruktionSpeed = 0.3f;
    /// <summary>
    /// Set elsewhere to start deleting the current card; clicked2 jumps the dissolve straight to
    /// its end.
    /// </summary>
    public static bool clicked;
    public static bool clicked2;
    private GameObject help2;
    private bool deletedDone = false;
    private GameObject help3;
    private string loadPos;
	private int onesFound;
	private int i2;
	/// <summary>
	/// Local x at which SpawnRight places the next card and SpawnLeft the previous one. With the
	/// strip at position p they hold (p+1)*8 and (p-3)*8, e.g. 24 and -8 at p=2, and both shift by
	/// 8 on each step.
	/// </summary>
	private int currX,currX2;
	/// <summary>
	/// Position seen at the previous check; a difference from Swipe.current2 triggers one spawn
	/// step.
	/// </summary>
	private int currCurrent =1;
	private int counter =1;
	
	//NEW LIST
    public GameObject example;
    private GameObject clone;
    /// <summary>
    /// Card numbers by 1-based position in the current order; index 0 is unused. Card objects are
    /// named after these numbers and found by name.
    /// </summary>
    public static int[] namesAr;
    /// <summary>
    /// Materials for the previous (1), current (2) and next (3) card, front (a) and back (b).
    /// </summary>
    public Material mat1a, mat1b,mat2a,mat2b,mat3a,mat3b;
    private string saveShuffle = string.Empty;
	
	
	//UNDO
	private int lastDeleted;
	/// <summary>
	/// Parallel undo arrays: the card number, the position it was at, and its y rotation recorded
	/// as 0 or 180.
	/// </summary>
	private int[] deletedCards;
	private int[] deletedCardsPositions;
	private int[] deletedCardsFlips;
	/// <summary>
	/// Card number and position of the entry the running undo is restoring.
	/// </summary>
	private int deletedCardsInt;
	private int deletedCardsPositionsInt;
	private int deletedCardsFlipsInt;
	//UNDO PADDING
	private GameObject undoObj1;
	private GameObject undoObj2;
	public static bool undoClicked = false;
	/// <summary>
	/// World x that the displaced card slides to during undo.
	/// </summary>
	private float goTo;
	private GameObject cloneUndo;
	/// <summary>
	/// Guards the one-time setup of the restored card within a single undo.
	/// </summary>
	private bool isItDone = false;
	public static bool undoBtnClick;
    private bool isCardDeleted = false;
    /// <summary>
    /// Count of undoable deletions, raised on each delete and lowered on each undo.
    /// </summary>
    public static int numOfDeletedCards;
    private int undoFixSpeed = 160;

    //ERROR FIXER
    bool error = false;
    string error2;
    string saveAll = string.Empty;
    public int asd;
    /// <summary>
    /// Child names collected each frame starting at index 1; errorFixI is the next free slot.
    /// </summary>
    string[] errorFix;
    private int errorFixI = 1;
    /// <summary>
    /// Time spent parked at the undo target before the restored card appears; undoErrorDir is the
    /// sign of each step toward that target.
    /// </summary>
    private float undoErrorTime;
    private int undoErrorDir;
    /// <summary>
    /// Set to true on every drag frame; this class never clears it.
    /// </summary>
    public static bool hasItMoved = false;

    //VIBRATE
    bool stopVibrate = false;

    /// <summary>
    /// Sorts the textures, picks the dictionary link prefix from the saved language, allocates the
    /// 1500-slot arrays and builds the first card window: a fresh order in mode 1, or the saved
    /// order around the saved position in mode 2.
    /// </summary>
    void Start()
    {
        // Sorting by the three-digit number at the start of each name puts the textures in numeric
        // order for SetMaterials, which indexes them by card number.
        sortTexturesByNumber(frontAr2, 0, 3);
        sortTexturesByNumber(backAr2, 0, 3);
		
		// Non-English languages replace the English prefix set in the field initializer.
		if(PlayerPrefs.GetString("Language") == "German") 
		{
			linkPrefix = "http://woerterbuch.flashdict.example/chinesisch-deutsch/bedeutung-";
		}
		if(PlayerPrefs.GetString("Language") == "Spanish") 
		{
			linkPrefix = "http://www.flashdict.example/chino/diccionario/chino-espanol/traduccion-";
		}
		if(PlayerPrefs.GetString("Language") == "French") 
		{
			linkPrefix = "http://www.flashdict.example/chinois/dictionnaire/chinois-francais/traduction-";
		}
		
        // Fixed capacity of 1500 slots per array, with index 0 unused in namesAr.
        deletedCards = new int[1500];
        deletedCardsPositions = new int[1500];
        deletedCardsFlips = new int[1500];
        namesAr = new int[1500];

        errorFix = new string[5];
        numOfDeletedCards = 0;
        Max = 4;

        // Mode 1 starts a fresh order 1..total and builds only cards 1 and 2, at local x 0 and 8,
        // because position 1 has no left neighbour.
        if(PlayerPrefs.GetInt("Mode") == 1) 
		{
	        for (int i = 1; i <= total; i++)
	        {
	            namesAr[i] = i;
	        }
			
	        // Only the position is reset here; totalUp, currX and currX2 are set in the else
	        // branch below, because mode 1 fails the mode 2 test.
	        Swipe.current2 = 1;
	        clone = Instantiate(example, new Vector3(0, 0, 0), example.transform.rotation) as GameObject;
	        clone.transform.parent = transform;
	        clone.transform.localPosition = new Vector3(0, 0, 0);
	        clone.name = "1";
			
			clone = Instantiate(example, new Vector3(8, 0, 0), example.transform.rotation) as GameObject;
	        clone.transform.parent = transform;
	        clone.transform.localPosition = new Vector3(8, 0, 0);
	        clone.name = "2";

            SetMaterials();
        }

        if (PlayerPrefs.GetInt("Mode") == 2)
        {
            // Mode 2 resumes only if a position was saved; otherwise it falls back to a fresh
            // count.
            if (PlayerPrefs.HasKey("Last"))
            {
                // SaveNames holds space-separated card numbers for positions 1..CardsUp, e.g. "3 1
                // 2" gives namesAr[1]=3, namesAr[2]=1 and namesAr[3]=2.
                testSave = PlayerPrefs.GetString("SaveNames").Split(' ');
                for (int i = 0; i < testSave.Length; i++)
                {
                    namesAr[i + 1] = int.Parse(testSave[i]);
                }
                totalUp = PlayerPrefs.GetInt("CardsUp");
                loadPos = PlayerPrefs.GetString("Cards");
				
                Swipe.current2 = PlayerPrefs.GetInt("Last");
                currCurrent = Swipe.current2;
				
	            // The card at position p sits at local x (p-1)*8. The next card therefore goes at
	            // Last*8, the previous one at Last*8-16 and the current one at Last*8-8, and each
	            // neighbour is built only when it exists.
	            if(PlayerPrefs.GetInt("Last") < totalUp) 
				{
					clone = Instantiate(example, new Vector3(PlayerPrefs.GetInt("Last") * 8, 0, 0), example.transform.rotation) as GameObject;
		            clone.transform.parent = transform;
		            clone.transform.localPosition = new Vector3(PlayerPrefs.GetInt("Last") * 8, 0, 0);
					clone.name = namesAr[Swipe.current2 + 1].ToString();
				}
				if(Swipe.current2 > 1) 
				{
					clone = Instantiate(example, new Vector3(PlayerPrefs.GetInt("Last") * 8 - 16, 0, 0), example.transform.rotation) as GameObject;
		            clone.transform.parent = transform;
		            clone.transform.localPosition = new Vector3(PlayerPrefs.GetInt("Last") * 8 - 16, 0, 0);
					clone.name = namesAr[Swipe.current2 - 1].ToString();
				}
				clone = Instantiate(example, new Vector3(PlayerPrefs.GetInt("Last") * 8 - 8, 0, 0), example.transform.rotation) as GameObject;
	            clone.transform.parent = transform;
	            clone.transform.localPosition = new Vector3(PlayerPrefs.GetInt("Last") * 8 - 8, 0, 0);
				clone.name = namesAr[Swipe.current2].ToString();

                SetMaterials();
                // Spawn slots for the next step in either direction, two cards beyond the current
                // one: (Last+1)*8 and (Last-3)*8.
                currX = (PlayerPrefs.GetInt("Last"))*8 + 8;
                currX2 = (PlayerPrefs.GetInt("Last"))*8 - 24;

                // Shifts the strip so the current card lands at world x 0, e.g. Last 3 puts the
                // strip at -16.
                transform.position = new Vector3((PlayerPrefs.GetInt("Last")-1) * -8, 0, 0);

            }
            else
            {
                totalUp = total;
                currX = 16;
                currX2 = -16;
            }

           
        }
        else
        {
            totalUp = total;
            currX = 16;
            currX2 = -16;
        }


    }
    /// <summary>
    /// Set elsewhere to open the dictionary entry for the current card.
    /// </summary>
    public static bool wwwClicked;
    public string linkPrefix = "http://dictionary.flashdict.example/chinese-english/translation-";
	
	string[] testSave;
	
	/// <summary>
	/// Set elsewhere to begin and end the shuffle animation; doOnceInShake limits the start step to
	/// one frame per shake.
	/// </summary>
	public static bool startShake = false;
	public static bool stopShake = false;

	float randomForShuffle;
	ShuffleMove shuffleScript;
	ShuffleMoveUp shuffleScriptUp;
	public GameObject shuffleParticles;
	
	/// <summary>
	/// False from the moment a second finger touches until all fingers lift, so a pinch doesn't
	/// drag the strip.
	/// </summary>
	bool moveAllowed = true;
	/// <summary>
	/// Set when the position changes while zoomed, to animate the field of view back to its
	/// default.
	/// </summary>
	bool zoomOut = false;

    /// <summary>
    /// Runs each frame in a fixed order: link, shake start and stop, end-stop vibration, duplicate
    /// removal, undo, position and save, zoom reset, delete, drag or glide, then the spawn check.
    /// Swipe.current2 is recomputed from x partway through, so the steps above that point see the
    /// previous frame's position.
    /// </summary>
    void Update()
    {
		// Saves the order and count before leaving for the browser, so the session can resume in
		// mode 2.
		if (wwwClicked) 
		{
			for(int i = 1; i <= totalUp; i++) {
				saveAll += namesAr[i].ToString() + " ";
			}
			// Drops the trailing space left by the loop.
			saveAll = saveAll.Remove (saveAll.Length - 1);
			PlayerPrefs.SetString ("SaveNames", saveAll);
			saveAll = string.Empty;

            PlayerPrefs.SetInt("CardsUp", totalUp);
			wwwClicked = false;
			
			// fileLines2 is 0-based while card numbers start at 1, hence the -1. An "NA" entry
			// opens the dictionary home page for the chosen language instead.
			if(ImportLinks.fileLines2[namesAr[Swipe.current2] - 1] != "NA") 
			{
				Application.OpenURL(linkPrefix +  ImportLinks.fileLines2[namesAr[Swipe.current2] - 1]);
				print(namesAr[Swipe.current2-1]);
			}
			else 
			{
				if(PlayerPrefs.GetString("Language") == "German") 
				{
					Application.OpenURL("http://woerterbuch.flashdict.example");
				}
				else if(PlayerPrefs.GetString("Language") == "Spanish") 
				{
					Application.OpenURL("http://www.flashdict.example/chino/diccionario/");
				}
				else if(PlayerPrefs.GetString("Language") == "French") 
				{
					Application.OpenURL("http://www.flashdict.example/chinois/dictionnaire/");
				}
				else 
				{
					Application.OpenURL("http://dictionary.flashdict.example/");
				}
			}

            allowed = true;
			
		}
		

		// Start of a shake: each card gets a ShuffleMoveUp with a random direction of -1 or +1.
		// All cards are then detached, so they move independently of the strip and no longer count
		// as its children.
		if (startShake &&doOnceInShake == true)
        {
            doOnceInShake = false;
            allowed = false;
			
			foreach (Transform child in transform) 
			{
				// The random float is collapsed to a sign.
				randomForShuffle = UnityEngine.Random.Range (-1f,1f);
				
				if(randomForShuffle < 0) 
				{
					randomForShuffle = -1;
				}
				else {
					randomForShuffle = 1;
				}
				
				shuffleScriptUp = child.gameObject.AddComponent<ShuffleMoveUp>();
				child.GetComponent<ShuffleMoveUp>().dir = randomForShuffle;
			}
			
			transform.DetachChildren();
			
			shuffleParticles.particleSystem.emissionRate = 3;
			
		}
		
		// End of a shake: the order is shuffled, then a new three-card window is built around the
		// saved position, each card starting 10 units above or below and carrying a ShuffleMove.
		if (stopShake) 
        {
            doOnceInShake = true;
            allowed = true;
			shuffleParticles.particleSystem.emissionRate = 0;
			
			// Reshuffle permutes namesAr in place before the new cards take their names from it.
			Reshuffle (namesAr);
			
            if(Swipe.current2 < totalUp) 
			{
	            randomForShuffle = UnityEngine.Random.Range (-1f,1f);
				
				
				if(randomForShuffle < 0) 
				{
					randomForShuffle = -1;
				}
				else {
					randomForShuffle = 1;
				}

				// Positions come from the saved Last, which matches Swipe.current2 because the
				// save block below writes it whenever the position changes.
				clone = Instantiate(example, new Vector3(PlayerPrefs.GetInt("Last") * 8, randomForShuffle * 10, 0), example.transform.rotation) as GameObject;
	            clone.transform.parent = transform;
	            clone.transform.localPosition = new Vector3(PlayerPrefs.GetInt("Last") * 8, randomForShuffle * 10, 0);
				clone.name = namesAr[Swipe.current2 + 1].ToString();
				shuffleScript = clone.AddComponent<ShuffleMove>();
			}
			if(Swipe.current2 > 1) 
			{
	            randomForShuffle = UnityEngine.Random.Range (-1f,1f);
				
				
				if(randomForShuffle < 0) 
				{
					randomForShuffle = -1;
				}
				else {
					randomForShuffle = 1;
				}
				
				clone = Instantiate(example, new Vector3(PlayerPrefs.GetInt("Last") * 8 - 16, randomForShuffle * 10, 0), example.transform.rotation) as GameObject;
	            clone.transform.parent = transform;
	            clone.transform.localPosition = new Vector3(PlayerPrefs.GetInt("Last") * 8 - 16, randomForShuffle * 10, 0);
				clone.name = namesAr[Swipe.current2 - 1].ToString();
				shuffleScript = clone.AddComponent<ShuffleMove>();
			}
            randomForShuffle = UnityEngine.Random.Range (-1f,1f);
			
			
			if(randomForShuffle < 0) 
			{
				randomForShuffle = -1;
			}
			else {
				randomForShuffle = 1;
			}
			
			clone = Instantiate(example, new Vector3(PlayerPrefs.GetInt("Last") * 8 - 8, randomForShuffle * 10, 0), example.transform.rotation) as GameObject;
            clone.transform.parent = transform;
            clone.transform.localPosition = new Vector3(PlayerPrefs.GetInt("Last") * 8 - 8, randomForShuffle * 10, 0);
			clone.name = namesAr[Swipe.current2].ToString();
			shuffleScript = clone.AddComponent<ShuffleMove>();
            SetMaterials();
	    
        }
		
		// Vibration is skipped during the first second after load. Clamp in the drag code lands x
		// exactly on Min or Max, so these equality tests can match.
		if(Time.timeSinceLevelLoad > 1) 
		{
            if (transform.position.x == Min && !stopVibrate)
            {
                VibrationManager.Vibrate(80);
                stopVibrate = true;
            }
            if (transform.position.x == Max && !stopVibrate)
            {
                VibrationManager.Vibrate(80);
                stopVibrate = true;
            }
		}
		
		//ERROR FIXER
		foreach (Transform child in transform) 
		{
			errorFix[errorFixI] = child.name;
			
			errorFixI++;
		}
		
		for (int i = 1; i <= errorFixI -2; i++) 
		{
			for (int j = i + 1; j <= errorFixI - 1; j++) 
			{
				if (errorFix[i] == errorFix[j])
                {
					error = true;
					
					error2 = errorFix[i];
				}
			}
		}
		
		if(error) 
		{
			// GameObject.Find returns one object with that name, so one copy is removed per frame.
			help = GameObject.Find(error2);
			Destroy(help);
		}

		// Resets the slot counter for the next frame's scan.
		errorFixI = 1;
		
		//UNDO
		if(!clicked && undoBtnClick) 
		{
			undoBtnClick = false;
			
			allowed = false;
			undoClicked = true;
			deletedCardsPositionsInt = deletedCardsPositions[lastDeleted];
			deletedCardsInt = deletedCards[lastDeleted];
            numOfDeletedCards--;
		}

        // Undo runs over several frames: the strip moves to the deleted card's old position, waits
        // 0.2 s, then the restored card rises into the slot while the displaced card slides right.
        if(undoClicked)
        {
            // The target x is (pos-1)*-8, e.g. pos 5 gives -32; the sign picks the direction of
            // movement.
            if (transform.position.x < (deletedCardsPositionsInt - 1) * -8) {
                undoErrorDir = -1;
            }
            else {
                undoErrorDir = 1;
            }

            // Within 120 units the strip slides at 160 units per second and snaps onto the target
            // once it is closer than one frame's step. Farther away, the window is rebuilt
            // directly at the target.
            if(Mathf.Abs(transform.position.x - (deletedCardsPositionsInt - 1) * -8) < 120) 
			{
                if(Mathf.Abs(transform.position.x -(deletedCardsPositionsInt - 1) * -8) > 160 * Time.deltaTime)  
				{
                    //this part moves background to card position
                    transform.position = new Vector3 (transform.position.x - undoErrorDir * Time.deltaTime * 160, transform.position.y, 0);
                }
                else
                {
                    transform.position = new Vector3 ((deletedCardsPositionsInt - 1) * -8, transform.position.y, 0);
                    speed = 0;

                }
            }
            else 
			{
                
                //this part removes current 3 cards
                foreach (Transform child in transform) {

                    help2 = GameObject.Find (child.name);
                    Destroy (help2);
                }

                transform.position = new Vector3 ((deletedCardsPositionsInt - 1) * -8, transform.position.y, 0);
                // Uses the same position formula as the main one below: x -32 gives (-35)/-8+1 =
                // 5.
                Swipe.current2 = (int)(transform.position.x - 3) / -8 + 1;
                currCurrent = Swipe.current2;
				              
                // With x = -(p-1)*8 this gives (p+1)*8, the same spawn slots that Start uses.
                currX = Swipe.current2 * 2 * 8 + (int)transform.position.x;
                currX2 = currX - 32;

				//this part generates back 3 cards depending on position
				if ((deletedCardsPositionsInt - 1) * -8 != 0) 
				{                   
                    clone = Instantiate(example, new Vector3((deletedCardsPositionsInt - 1) * 8 - 8, 0, 0), example.transform.rotation) as GameObject;
                    clone.transform.parent = transform;
                    clone.transform.localPosition = new Vector3((deletedCardsPositionsInt - 1) * 8 - 8, 0, 0);
                    clone.name = namesAr[Swipe.current2 - 1].ToString();
                }
                // A position past totalUp, reached when the deleted card was last, has no card to
                // rebuild in the slot itself.
                if (deletedCardsPositionsInt <= totalUp) {
                    clone = Instantiate(example, new Vector3((deletedCardsPositionsInt-1)*8, 0, 0), example.transform.rotation) as GameObject;
                    clone.transform.parent = transform;
                    clone.transform.localPosition = new Vector3((deletedCardsPositionsInt - 1) * 8, 0, 0);
                    clone.name = namesAr[Swipe.current2].ToString();
                    if (deletedCardsPositionsInt < totalUp) {
                        clone = Instantiate(example, new Vector3((deletedCardsPositionsInt - 1) * 8 + 8, 0, 0), example.transform.rotation) as GameObject;
                        clone.transform.parent = transform;
                        clone.transform.localPosition = new Vector3((deletedCardsPositionsInt - 1) * 8 + 8, 0, 0);
                        clone.name = namesAr[Swipe.current2 + 1].ToString();
                    }

                    SetMaterials();
                }
            }
			
            // Once the strip is parked exactly on the target, 0.2 s are counted before the card is
            // inserted.
            if (transform.position.x == (deletedCardsPositionsInt - 1) * -8) 
			{
				undoFixSpeed = 10;
                undoErrorTime += Time.deltaTime;

                if (undoErrorTime > 0.2f)
                {
                    // One-time setup: positions current2..totalUp shift right by one, the deleted
                    // card number goes into the freed slot and the undo stack is popped.
                    if (!isItDone) {
                        isItDone = true;
                        if (Swipe.current2 != totalUp + 1) {
                            undoObj1 = GameObject.Find (namesAr [Swipe.current2].ToString ());
                        }
                        goTo = 8;
                        if (Swipe.current2 != totalUp) {
                            undoObj2 = GameObject.Find (namesAr [Swipe.current2 + 1].ToString ());
                        }
                        // Iterates from the end so nothing is overwritten before it moves, e.g.
                        // [A,B,C] with current2 2 becomes [A,B,B,C], then slot 2 takes the
                        // restored card.
                        for (int i = totalUp; i >= Swipe.current2; i--) {
                            namesAr [i + 1] = namesAr [i];
                        }
                        totalUp++;

                        //kreiraj jedinu novu kartu
                        cloneUndo = Instantiate (example, new Vector3 (0, -12, 0), example.transform.rotation) as GameObject;
                        cloneUndo.name = deletedCardsInt.ToString ();
						
						//FIND ORIENTATION OF CARD IN THE PAST 
						if(deletedCardsFlips[lastDeleted] == 180) 
						{
                            cloneUndo.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
						}
						
                        namesAr [Swipe.current2] = deletedCardsInt;
                        lastDeleted--;
                        SetMaterials ();
						//this part creates new CARD
                    }
                    // MoveTowards lands exactly on its target, so the y == 0 test below can end
                    // the animation.
                    cloneUndo.transform.position = Vector3.MoveTowards(cloneUndo.transform.position, new Vector3(0, 0, 0), 8 * Time.deltaTime);
                    if (Swipe.current2 != totalUp)
                    {
                        // The displaced card slides to world x 8, the next slot, and its neighbour
                        // stays 8 units to its right.
                        undoObj1.transform.position = Vector3.MoveTowards(undoObj1.transform.position, new Vector3(goTo, 0, 0), 15 * Time.deltaTime);
                    }                               
                    if (Swipe.current2 != totalUp && Swipe.current2 != totalUp - 1)
                        undoObj2.transform.position = new Vector3(undoObj1.transform.position.x + 8, 0, 0);
                    if (cloneUndo.transform.position.y == 0)
                    {
                        cloneUndo.transform.parent = transform;
                        undoClicked = false;
                        // The card now two places to the right has left the three-card window and
                        // is destroyed; at the last position, the card two places to the left is
                        // removed instead.
                        if (Swipe.current2 != totalUp)
                        {
                            Destroy(undoObj2);
                        }
                        else
                        {
                           
                            help2 = GameObject.Find(namesAr[Swipe.current2 - 2].ToString());
                            Destroy(help2);
                        }
                        allowed = true;
                        undoErrorTime = 0;
                        isItDone = false;
                        undoFixSpeed = 160;
                        PlayerPrefs.SetInt("CardsUp", totalUp);
                        // Saves the new order: totalUp entries starting at index 1.
                        PlayerPrefs.SetString("SaveNames", string.Join(" ", Array.ConvertAll(namesAr, n => n.ToString()), 1, totalUp));
                    }
                }
            }
        }
		else 
		{
			undoClicked = false;
		}
		//UNDO
		
		Min = (totalUp - 1)*-8 - 4;
		// Position from strip x by integer division: x 0 gives (int)-3/-8+1 = 1, x -8 gives
		// -11/-8+1 = 2, and the switch to 2 happens once x-3 reaches -8, i.e. at x -5.
		Swipe.current2 = (int)(transform.position.x-3) / -8 + 1;
		// Acts only when the position differs from the saved one, so the saves below run once per
		// step.
		if(Swipe.current2 != PlayerPrefs.GetInt("Last")) 
		{
			// At the last card, the hint text asks the user to shake the phone to shuffle.
			if(Swipe.current2 == totalUp) 
			{
				Swipe.changeMessage = true;
				
				if(PlayerPrefs.GetString("Language") == "German") 
				{
					Swipe.message = "Schütteln Sie Ihr Telefon,\num die Karten zu mischen";
				}
				else if(PlayerPrefs.GetString("Language") == "Spanish") 
				{
					Swipe.message = "Agite su móvil para\nmezclar las tarjetas";
				}
				else if(PlayerPrefs.GetString("Language") == "French") 
				{
					Swipe.message = "Agitez votre téléphone\npour mélanger les cartes";
				}
				else 
				{
					Swipe.message = "Shake your phone to mix cards";
				}
			}

			// The default field of view is 60 in portrait and 45 in landscape; any other value
			// starts the zoom-out.
			if((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && !(Camera.main.fieldOfView == 60))
			{
				zoomOut = true;
			}
			else if(!(Camera.main.fieldOfView == 45)) 
			{
				zoomOut = true;
			}
			PlayerPrefs.SetInt("PlayedAlready",1);
			PlayerPrefs.SetInt("Last",Swipe.current2);
			PlayerPrefs.SetString("SaveNames", string.Join(" ", Array.ConvertAll(namesAr, n => n.ToString()), 1, totalUp));
			PlayerPrefs.SetInt("CardsUp", totalUp);
		}
		if(zoomOut)
		{
			// Grows by 2 per frame and is clamped to the orientation's default once it passes it.
			Camera.main.fieldOfView += 2;
			
			if ((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && Camera.main.fieldOfView > 60)
			{
				zoomOut = false;
				Camera.main.fieldOfView = 60;
			}
			else if(Camera.main.fieldOfView > 45 && (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight))
			{
				zoomOut = false;
				Camera.main.fieldOfView = 45;
			}
		}
		
		
		//DELETE
		if(Time.timeSinceLevelLoad < 0.5f) 
		{
			clicked = false;
		}
        // Delete: the dissolve amount rises by m_fDestruktionSpeed per second, so 0.3 takes about
        // 3.3 s, and at 1 the card is removed.
        if (clicked)
        {
            allowed = false;
            m_fTime += Time.deltaTime * m_fDestruktionSpeed;
			if(clicked2) 
			{
				m_fTime = 1.01f;
				clicked2 = false;
			}
            if (m_fTime >= 1.0f)
            {
                m_fTime = 0;
                clicked = false;

				//UNDO PART 2
				undoBtnClick = false;
				// Pushes an undo entry at the next index.
				lastDeleted ++;
				// The card object is found by Swipe.current, which holds a card number, while
				// positions use Swipe.current2.
				help2 = GameObject.Find (Swipe.current.ToString());
                // The y rotation is stored as 0 when exactly 0 and as 180 otherwise.
                if (help2.transform.rotation.eulerAngles.y == 0 )
                {
                    deletedCardsFlips[lastDeleted] = 0;
                }
                else
                {
                    deletedCardsFlips[lastDeleted] = 180;
                }
                Destroy (help2);
                numOfDeletedCards ++;
				deletedCards[lastDeleted] = Swipe.current;
				deletedCardsPositions[lastDeleted] = Swipe.current2;
				// totalUp drops before Min is recomputed, so the strip is pulled inside the new
				// range.
				totalUp --;
                PlayerPrefs.SetInt("CardsUp", totalUp);
                PlayerPrefs.SetInt("PlayedAlready", 1);
				Min = (totalUp - 1)*-8 - 4;
				if(transform.position.x < Min) 
				{
                    transform.position = new Vector3(Min + 0.1f, 0, 0);
				}
				
				
				// Shifts the positions after current2 left by one, copying down to and including
				// the old last slot, totalUp+1.
				for(int i = Swipe.current2 + 1; i <= totalUp + 1; i ++) 
				{
					namesAr[i - 1] = namesAr[i];
				}
				PlayerPrefs.SetString("SaveNames", string.Join(" ", Array.ConvertAll(namesAr, n => n.ToString()), 1, totalUp));
				
				// If a card still follows, the new next card is built here and placed by the slide
				// code below.
				if(Swipe.current2 != totalUp && Swipe.current2 != totalUp + 1) 
				{
					clone = Instantiate(example, new Vector3(currX - 8, 0, 0), example.transform.rotation) as GameObject;
					clone.transform.parent = transform;
					clone.name = namesAr[Swipe.current2 + 1].ToString();
					SetMaterials();
				}
				deletedDone = true;
				
			}
			

            m_Mat.SetFloat("_Amount", m_fTime);
        }
		
        // Slides the card now at current2 to world x 0 at 10 units per second, keeping the next
        // card 8 units to its right. Dragging is re-enabled when the card reaches local
        // (current2-1)*8, the slot under the camera.
        if (deletedDone)
        {
			help3 = GameObject.Find(namesAr[Swipe.current2].ToString());
			help3.transform.position = Vector3.MoveTowards(help3.transform.position, new Vector3(0,0,0),10*Time.deltaTime);
			
             if(Swipe.current2 != totalUp && Swipe.current2 != totalUp + 1)
            {
                clone = GameObject.Find(namesAr[Swipe.current2 + 1].ToString());
                clone.transform.position = new Vector3(help3.transform.position.x + 8, 0, 0);
            }

            if (help3.transform.localPosition.x == (Swipe.current2 - 1) * 8)
            {
                allowed = true;
                deletedDone = false;
            }
        }
		
		
        x1 = -transform.position.x;
		
		fix2Fingers2 += Time.deltaTime;
		
        // On press and release, the cursor offset is recomputed and startPos reset, so speed
        // starts at zero and the strip doesn't jump.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
            startPos = transform.position.x;
        }
		if(Input.touchCount > 1) 
		{
			moveAllowed = false;
		}
		if(Input.touchCount == 0) 
		{
			moveAllowed = true;
		}
		
		// Dragging needs a single touch on Android or the mouse in the Windows editor, at least a
		// second after load, and no second finger during the current touch.
		if ((Application.platform == RuntimePlatform.Android && Input.GetMouseButton(0) && Input.touchCount == 1 && Time.timeSinceLevelLoad > 1 && moveAllowed) || (Input.GetMouseButton(0) && Time.timeSinceLevelLoad > 1 && Application.platform == RuntimePlatform.WindowsEditor && moveAllowed))
		{
			// On the first drag after load, the offset is recomputed and fix2Fingers2 restarts;
			// fix2Fingers is not set back to true in this class.
			if(fix2Fingers) 
			{
				fix2Fingers2 = 0;
				fix2Fingers = false;
                screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			}
            // speed is the strip's x change since the last frame and drives the glide after
            // release.
            speed = transform.position.x - startPos;
			startPos = transform.position.x;
            Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
            cursorPosition.y = transform.position.y;
            cursorPosition.z = transform.position.z;
            cursorPosition.x = Mathf.Clamp(cursorPosition.x, Min, Max);
            // The strip follows the cursor only after 0.15 s on fix2Fingers2, while allowed is set
            // and no CubeRotate is busy; speed and hasItMoved update regardless.
            if (allowed == true && Time.timeSinceLevelLoad > 1 && fix2Fingers2 > 0.15f && !CubeRotate.busy)
            {
                transform.position = cursorPosition;
            }
			hasItMoved = true;

		}
		else
        {
            stopVibrate = false;
            // Glide and snap run only when zoomed out: a field of view above 45 in portrait or
            // above 35 in landscape.
            if (((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && Camera.main.fieldOfView > 45 ||
                (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) && Camera.main.fieldOfView > 35) && !CubeRotate.busy)
            {
				if(Input.touchCount == 2) 
				{
					speed = 0;
				}
				// Below 0.1, the strip snaps to a multiple of 8 at 10 units per second: x1 10
				// (remainder 2) goes back to x -8, and x1 14 (remainder 6) goes on to x -16.
				if(Mathf.Abs(speed) < 0.1)
				{
					speed = 0;
                    if ((x1 % 8) > 0 && (x1 % 8) <= 4)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(-x1 + (x1 % 8), transform.position.y, transform.position.z), 10 * Time.deltaTime);

                    }
                    if ((x1 % 8) > 4 && (x1 % 8) < 8)
                    {
                        if (transform.position.x <= 288)
						{
							transform.position = Vector3.MoveTowards(transform.position, new Vector3(-x1 + (x1 % 8) - 8, transform.position.y, transform.position.z), 10 * Time.deltaTime);
						}
                    }
				}
				else if(!undoClicked)
				{
					print (speed);
					// Otherwise it glides: speed is clamped to ±4, moves the strip by speed*20
					// units per second and is divided by 1.03 each frame until it drops below 0.1.
					if(speed < -4) 
					{
						speed = -4;
					}
					else if(speed > 4) 
					{
						speed = 4;
					}
					transform.Translate(Time.deltaTime * speed*20,0,0);
					speed/=1.03f;
				}
				// A negative remainder means the strip is right of x 0, past the first card, so it
				// is pulled back to 0.
				if((x1 % 8) < 0)
				{
					transform.position = Vector3.MoveTowards(transform.position, new Vector3(0,transform.position.y,transform.position.z),10*Time.deltaTime);
					speed = 0;
				}
                // Past the last card, the strip is pulled to Min+4, the last card's x, at 20 units
                // per second.
                if (x1 > -Min)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(Min + 4, transform.position.y, transform.position.z), 20 * Time.deltaTime);
					speed = 0;
					print ("levo");
				}
                						
			}
		}
		
		// The spawn check runs after the strip has moved this frame.
		CheckForNewCard();
	}

    /// <summary>
    /// After Update has destroyed a duplicate card, reapplies the three cards' materials and clears
    /// the flag.
    /// </summary>
    void LateUpdate()
    {
		//ERROR FIXER
        if (error)
        {
            SetMaterials();
            error = false;
        }
    }
	
	public static bool doOnceInShake = true;
    
    /// <summary>
    /// Handles one step per frame: a higher position spawns on the right, a lower one on the left,
    /// and then the new position is stored.
    /// </summary>
    void CheckForNewCard()
    {		

            if (Swipe.current2 != currCurrent)
            {
                if (Swipe.current2 > currCurrent)
                {
                    SpawnRight();
                }
                if(Swipe.current2 < currCurrent)
                {
                    SpawnLeft();                   
                }
                currCurrent = Swipe.current2;
            }
		
    }
	
    /// <summary>
    /// Seconds since the first drag frame; reset only while fix2Fingers is set.
    /// </summary>
    float fix2Fingers2;
    bool fix2Fingers = true;
    /// <summary>
    /// Builds the next card at currX, named namesAr[current2+1], and destroys the card two places
    /// behind, which has left the window; positions 1 and 2 have no such card. At the last position
    /// there is nothing to build, only the card two behind to remove. Both spawn slots then move 8
    /// units right.
    /// </summary>
    private void SpawnRight()
    {

        if (Swipe.current2 < totalUp)
        {
            clone = Instantiate(example, new Vector3(currX, 0, 0), example.transform.rotation) as GameObject;
            clone.transform.parent = transform;
            clone.transform.localPosition = new Vector3(currX, 0, 0);
            clone.name = namesAr[Swipe.current2 + 1].ToString();
			SetMaterials();
            if (Swipe.current2 != 2 && Swipe.current2 != 1)
            {
                help2 = GameObject.Find(namesAr[Swipe.current2 - 2].ToString());
				
				Destroy (help2);
				
            }
        }
        else
        {
            help2 = GameObject.Find(namesAr[totalUp - 2].ToString());
			
            Destroy(help2);
			
        }
        currX += 8;
        currX2 += 8;
    }
    
    /// <summary>
    /// Mirror of SpawnRight: builds the card at current2-1 at currX2 and destroys the card two
    /// places ahead unless current2 is one of the last two positions. At position 1 it removes the
    /// card at position 3 instead.
    /// </summary>
    void SpawnLeft()
    {
        if(Swipe.current2 > 1) 
		{
		    clone = Instantiate(example, new Vector3(currX2, 0, 0), example.transform.rotation) as GameObject;
		    clone.transform.parent = transform;
		    clone.transform.localPosition = new Vector3(currX2, 0, 0);
		    clone.name = namesAr[Swipe.current2 - 1].ToString();
			SetMaterials();
			if(Swipe.current2 != totalUp && Swipe.current2 != totalUp - 1)
			{
				help2 = GameObject.Find(namesAr[Swipe.current2 + 2].ToString());
				
				Destroy (help2);

			}
		}
		else 
		{
			help2 = GameObject.Find(namesAr[3].ToString());
			
			Destroy (help2);
        }
        currX2 -= 8;
        currX -= 8;
    }
    
    
    /// <summary>
    /// Gives the previous, current and next cards their slot materials and sets each front and back
    /// quad's texture from the card's number. The previous card is skipped at position 1 and the
    /// next card at the last position; each card must already exist under its number's name.
    /// </summary>
    private void SetMaterials()
    {
        if (Swipe.current2 != 1)
        {
			help2 = GameObject.Find(namesAr[Swipe.current2 - 1].ToString());
			
			foreach (Transform child in help2.transform) 
			{
				if(child.gameObject.name == "QuadFront") 
				{
					child.renderer.material = mat1a;
					child.renderer.material.mainTexture = frontAr2[namesAr[Swipe.current2 - 1]];
				}
				if(child.gameObject.name == "QuadBack") 
				{
					child.renderer.material = mat1b;
					child.renderer.material.mainTexture = backAr2[namesAr[Swipe.current2 - 1]];
				}
			}
        }
		
		
        help2 = GameObject.Find(namesAr[Swipe.current2].ToString());
		
		foreach (Transform child in help2.transform) 
		{
			if(child.gameObject.name == "QuadFront") 
			{
				child.renderer.material = mat2a;
				child.renderer.material.mainTexture = frontAr2[namesAr[Swipe.current2]];
			}
			if(child.gameObject.name == "QuadBack") 
			{
				child.renderer.material = mat2b;
				child.renderer.material.mainTexture = backAr2[namesAr[Swipe.current2]];
			}
		}
		
        if (Swipe.current2 != totalUp)
        {
			help2 = GameObject.Find(namesAr[Swipe.current2 + 1].ToString());
			
			foreach (Transform child in help2.transform) 
			{
				if(child.gameObject.name == "QuadFront") 
				{
					child.renderer.material = mat3a;
					child.renderer.material.mainTexture = frontAr2[namesAr[Swipe.current2 + 1]];
				}
				if(child.gameObject.name == "QuadBack") 
				{
					child.renderer.material = mat3b;
					child.renderer.material.mainTexture = backAr2[namesAr[Swipe.current2 + 1]];
				}
			}
        }
    }
    
    /// <summary>
    /// Insertion sort in place on the integer parsed from each name's substring at f_index of
    /// length f_length, e.g. names starting "010", "002", "007" end up as 002, 007, 010. The same
    /// array is returned.
    /// </summary>
    Texture2D[] sortTexturesByNumber(Texture2D[] f_textures, int f_index, int f_length)
    {
        for (int i = 1; i < f_textures.Length; i++)
        {
            int j = i;

            while (j > 0)
            {
                string cardNumberA = f_textures[j - 1].name.Substring(f_index, f_length);
                string cardNumberB = f_textures[j].name.Substring(f_index, f_length);

                if (int.Parse(cardNumberA) > int.Parse(cardNumberB))
                {
                    Texture2D temp = f_textures[j - 1];
                    f_textures[j - 1] = f_textures[j];
                    f_textures[j] = temp;

                    j--;
                }
                else break;
            }
        }

        return f_textures;
    }

    /// <summary>
    /// Shuffles positions 1..totalUp in place by swapping each slot t with a random slot r from t
    /// to totalUp, since Random.Range's int upper bound is exclusive. A swap is skipped whenever
    /// either value is card 1, so card 1 keeps its position.
    /// </summary>
    void Reshuffle(int[] texts)
    {
        for (int t = 1; t < totalUp + 1; t++)
        {
            int tmp = texts[t];
            int r = UnityEngine.Random.Range(t, totalUp+1);
            if (texts[t] != 1 && texts[r] != 1)
            {
                texts[t] = texts[r];
                texts[r] = tmp;
            }
        }
    }
}
