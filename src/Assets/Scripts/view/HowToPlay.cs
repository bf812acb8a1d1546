/*
 * Runs a paged how-to-play screen. OnGUI draws back and next buttons plus the page for htpStep,
 * and each button press resets currentTime to 0 while Update keeps adding frame time to it, so
 * every page's animation replays from its start. Start sizes the two text styles from the screen
 * diagonal and copies ADS_ON from the GameManager-tagged object; when it is on, GUIShift lifts
 * bottom-anchored controls by a tenth of the screen height. Stepping back past page 0 or forward
 * past page 9 loads the "splash" scene. All images come from inspector-filled arrays by fixed
 * index, and texts is read at indices up to 29.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour {

    /// <summary>
    /// Current page. The buttons are the only thing that changes it, and the switch draws content
    /// for values 0 to 9.
    /// </summary>
    private int htpStep;
    /// <summary>
    /// Walk-cycle frame for page 1, cycling 0, 1, 2. It starts at 1 and is never reset, so it
    /// carries over between visits to the page.
    /// </summary>
    public int animState = 1;
    public Texture2D[] texts;
    public GUIStyle guitext;
	public GUIStyle guitext2;
    public GUIStyle gText;
    /// <summary>
    /// Public default, but Start overwrites it with the GameManager's value.
    /// </summary>
    public bool ADS_ON = false;
    /// <summary>
    /// Pixel offset subtracted from y positions so controls sit above the ad band. Screen.height /
    /// 10 is integer division, so 1080 gives 108 and 1366 gives 136.
    /// </summary>
    public int GUIShift = 0;

    /// <summary>
    /// Seconds since the current page was entered. It only goes back to 0 on a button press, so it
    /// keeps growing while a page stays open.
    /// </summary>
    public float currentTime;

    /// <summary>
    /// Digit sprites indexed by a value 0 to 9, used for the five-digit counter on page 6.
    /// </summary>
    public Texture2D[] scoreTexts;
    /// <summary>
    /// Digit sprites indexed 0 to 9, used for the two-digit readouts inside the texts[19] frame on
    /// pages 6 and 7.
    /// </summary>
    public Texture2D[] timerTexts;

	// Use this for initialization
	void Start () {
		// Font size follows the diagonal, so text scales with both dimensions. For 1920x1080,
		// sqrt(3686400 + 1166400) is about 2202.9, truncated to 2202, which gives guitext 45 and
		// guitext2 48.
		int diag = (int)Mathf.Sqrt(Mathf.Pow(Screen.height,2)+Mathf.Pow(Screen.width,2));
		Debug.Log (diag);
		guitext.fontSize = diag/48;
		guitext2.fontSize = diag/45;
        htpStep = 0;

        // Needs an object tagged GameManager carrying a GameManager component in the loaded
        // scenes; otherwise the chained call throws on null.
        ADS_ON = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().ADS_ON;
        if (ADS_ON) {
            GUIShift = Screen.height / 10;
        }
	}

    void Update() {
        // Uses frame time, so animations run at the same speed whatever the frame rate.
        currentTime += Time.deltaTime;
    }
	
	void OnGUI() {
        // Back button at bottom left. Its y is 0.98H minus its own 0.1H height, so its bottom edge
        // sits 2% above the screen bottom, or GUIShift higher when ads are on.
        if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.98f - Screen.height * 0.1f - GUIShift, Screen.width * 0.25f, Screen.height * 0.1f), texts[28],gText)) {
            currentTime = 0;
			htpStep--;
			// Going back from page 0 leaves the tutorial. The switch has no case for -1, so only
			// the buttons are drawn until the scene changes.
			if(htpStep < 0){Application.LoadLevel("splash");}
        }

        // Next button, mirrored at 0.73 of the width so its right edge lands at 0.98 of the width.
        if (GUI.Button(new Rect(Screen.width * 0.73f, Screen.height * 0.98f - Screen.height * 0.1f - GUIShift, Screen.width * 0.25f, Screen.height * 0.1f), texts[27],gText)) {
            currentTime = 0;
			htpStep++;
			// Page 10 has no case either. Pressing next on page 9 is the normal way out to splash.
			if(htpStep == 10){Application.LoadLevel("splash");}
        }
        
		// Cases are listed out of numeric order (2 comes after 5), which has no effect on a
		// switch.
		switch (htpStep){
        case 0:
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height / 2 - GUIShift, Screen.width * 0.8f, Screen.height / 2),"Western Gun is a dueling game where the player must win one-on-one gunfights " +
                    "against an endless number of opponents.",guitext);
                break;
		case 1:
                GUI.Label(new Rect(Screen.width*0.1f, Screen.height * 0.4f, Screen.width * 0.8f, Screen.height / 2), "Each round, your opponent will walk out and then a stare-down will begin.",guitext);
                // For 3 seconds a figure walks in from the left. Width w = H/8, and x = -w +
                // t*(W/2 + w/2)/3. At t=0, x = -w (just offscreen). At t=3, x = W/2 - w/2, which
                // is the same centred x as the standing figure drawn once the walk ends. W/2 is
                // integer division.
                if (currentTime < 3) {
                    // Fractional part of the elapsed seconds, in the range 0 to 1.
                    double capturedTime = currentTime - Mathf.Floor(currentTime);
                    // Advances one frame per call, only in the order 0, 1, 2, 0: to 2 after 2/3 s,
                    // to 0 when the fraction wraps below 1/3, to 1 after 1/3 s. Starting from
                    // state 1, the figure holds texts[7] until 2/3 s, shows texts[8], then
                    // texts[6] from the next whole second.
                    if (capturedTime > 2.0 / 3 && animState == 1) {
                        animState = 2;
                    } else if (capturedTime > 1.0 / 3 && animState == 0) {
                        animState = 1;
                    } else if (capturedTime < 1.0 / 3 && animState == 2) {
                        animState = 0;
                    }
                    if (animState == 2) {
                        GUI.DrawTexture(new Rect(-Screen.height * 0.5f / 4 + currentTime * ((Screen.width / 2) + (Screen.height * 0.5f / 4 / 2)) / 3, Screen.height * 0.65f, Screen.height * 0.5f / 4, Screen.height * 0.5f / 2), texts[8]);
                    }
                    else if (animState == 1) {
                        GUI.DrawTexture(new Rect(-Screen.height * 0.5f / 4 + currentTime * ((Screen.width / 2) + (Screen.height * 0.5f / 4 / 2)) / 3, Screen.height * 0.65f, Screen.height * 0.5f / 4, Screen.height * 0.5f / 2), texts[7]);
                    }
                    else {
                        GUI.DrawTexture(new Rect(-Screen.height * 0.5f / 4 + currentTime * ((Screen.width / 2) + (Screen.height * 0.5f / 4 / 2)) / 3, Screen.height * 0.65f, Screen.height * 0.5f / 4, Screen.height * 0.5f / 2), texts[6]);
                    }
                }
                else {
                    // After the walk, the standing texture texts[2] is drawn centred. Pages 2 and
                    // 3 use the same rect.
                    GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height * 0.5f / 4 / 2, Screen.height * 0.65f, Screen.height * 0.5f / 4, Screen.height * 0.5f / 2), texts[2]);
                }
                
			break;
		case 3:
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.38f, Screen.width * 0.8f, Screen.height * 0.2f), 
                    "Firing upon the opponent during the stare-down will not reward you. \n\nIt will instead give you a fault.",guitext);

                // Standing figure at the centre, H/8 wide and H/4 tall, with its top at 0.65H.
                GUI.DrawTexture (new Rect (Screen.width/2-Screen.height*0.5f/4/2, Screen.height*0.65f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[2]);

                // From 0.8 s on, shows the texts[29] banner high on screen and a small texts[0]
                // marker at 0.59H, just above the figure's top edge.
                if (currentTime > 0.8f) {
                    GUI.Label(new Rect(Screen.width/2-Screen.width*0.35f/2,Screen.height*0.2f, Screen.width*0.35f, Screen.height*0.14f),texts[29],gText);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height * 0.05f / 2, Screen.height * 0.59f, Screen.height*0.05f, Screen.height * 0.05f), texts[0],gText);
                }
                // && binds tighter than ||, so the first range groups correctly without
                // parentheses. texts[26] appears in three short windows: 0.4-0.6 s, 0.7-0.8 s and
                // 0.9-1.0 s.
                if (currentTime >= 0.4f && currentTime < 0.6f || (currentTime >= 0.7f && currentTime < 0.8f) || (currentTime >= 0.9f && currentTime < 1.0f)) {
                    GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.14f / 2, Screen.height * 0.68f, Screen.width * 0.14f, Screen.height * 0.14f), texts[26],gText);
                }
			break;
		case 4:
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.4f, Screen.width * 0.8f, Screen.height / 2),"Getting 3 faults in a single round will make you lose a life.",guitext);
                // Three texts[0] markers appear one by one at 0.33, 0.67 and 1.0 s, each 7.5% of
                // the width further right.
                if (currentTime > 0.33f) {
                    GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.25f, Screen.height * 0.05f, Screen.height * 0.05f), texts[0],gText);
                }
                if (currentTime > 0.67f) {
                    GUI.Label(new Rect(Screen.width * 0.225f, Screen.height * 0.25f, Screen.height * 0.05f, Screen.height * 0.05f), texts[0],gText);
                }
                if (currentTime > 1f) {
                    GUI.Label(new Rect(Screen.width * 0.30f, Screen.height * 0.25f, Screen.height * 0.05f, Screen.height * 0.05f), texts[0],gText);
                }
                // Row of texts[9], texts[10] and a final icon, centred near 5/8 of the width.
                // Screen.width*5/8 is integer math, so 1366 gives 6830/8 = 853.
                GUI.Label(new Rect(Screen.width * 5/8 - Screen.height * 0.08f - 0.02f*Screen.height, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[9],gText);
                GUI.Label(new Rect(Screen.width * 5/8 - Screen.height * 0.01f, Screen.height * 0.26f, Screen.height * 0.035f, Screen.height * 0.035f), texts[10],gText);
                // The last icon switches from texts[11] to texts[12] at 1.5 s.
                if (currentTime < 1.5f) {
                    GUI.Label(new Rect(Screen.width * 5/8 + Screen.height * 0.04f, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[11],gText);
                }
                else {
                    GUI.Label(new Rect(Screen.width * 5/8 + Screen.height * 0.04f, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[12],gText);
                }
			break;
		case 5:
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.4f, Screen.width * 0.8f, Screen.height / 2),"Lose all 3 lives and the game will end.",guitext);
                GUI.Label(new Rect(Screen.width*4/8 - Screen.height * 0.11f, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[9],gText);
                GUI.Label(new Rect(Screen.width*4/8 - Screen.height * 0.0225f, Screen.height * 0.26f, Screen.height * 0.035f, Screen.height * 0.035f), texts[10],gText);
                // Same three-icon row as page 4 but centred at half the width. The last icon steps
                // texts[12], texts[13], texts[14] at 0.5 s and 1 s.
                if (currentTime < 0.5f) {
                    GUI.Label(new Rect(Screen.width*4/8 + Screen.height * 0.03f, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[12],gText);
                }
                else if (currentTime < 1f) {
                    GUI.Label(new Rect(Screen.width*4/8 + Screen.height * 0.03f, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[13],gText);
                }
                else {
                    GUI.Label(new Rect(Screen.width * 4/8 + Screen.height * 0.03f, Screen.height * 0.24f, Screen.height * 0.08f, Screen.height * 0.08f), texts[14],gText);
                }
                // From 1.5 s a texts[15] bar spans 70% of the width under the row.
                if (currentTime > 1.5f) {
                    GUI.DrawTexture(new Rect(Screen.width * 0.15f, Screen.height * 0.55f, Screen.width * 0.7f, Screen.height * 0.08f), texts[15]);
                }
			break;
        case 2:
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.3f, Screen.width * 0.8f, Screen.height / 2), 
                    "After the stare-down, \"FIRE\" will appear on the screen and the clock tower will strike. " +
                    "\n\nThis is when you must fire upon the opponent. \n\nIf you shoot the opponent before he is able to shoot you, you will win that round.",guitext);
                // texts[1] banner stays at the top for the whole page.
                GUI.DrawTexture(new Rect(Screen.width/2-Screen.width*0.35f/2, Screen.height * 0.15f, Screen.width * 0.35f, Screen.height * 0.14f), texts[1]);
                // Standing figure for the first second.
                if (currentTime < 1) {
                    GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4/2, Screen.height*0.65f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[2]);
                }else if (currentTime < 1.5f) {
                    // Between 1 and 1.5 s, texts[22] rises by (t-1)*0.1H, up to 0.05H. texts[24]
                    // drops from 0.67H at t=1 (0.52 + 0.5*0.3) to 0.52H at t=1.5.
                    GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4/2, Screen.height*0.65f-(currentTime-1)*Screen.height*0.1f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[22]);
                    GUI.DrawTexture(new Rect(Screen.width/2-Screen.height * 0.11f / 2f, Screen.height * 0.52f + (1.5f - currentTime) * Screen.height * 0.3f, Screen.height * 0.11f, Screen.height * 0.11f), texts[24]);
                } else if (currentTime < 2.3f) {
                    // From 1.5 to 2.3 s both move down: texts[24] reaches 0.52 + 0.8*0.23 = 0.704H
                    // and texts[23] reaches 0.565 + 0.08 = 0.645H. That is close to the fixed 0.7H
                    // and 0.65H drawn afterwards, so the hand-off shows almost no jump.
                    GUI.DrawTexture(new Rect(Screen.width/2-Screen.height * 0.11f / 2f, Screen.height * 0.52f - (1.5f - currentTime) * Screen.height * 0.23f, Screen.height * 0.11f, Screen.height * 0.11f), texts[24]);
                    GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height * 0.5f / 4 / 2, Screen.height * 0.565f - (1.5f - currentTime) * Screen.height * 0.1f, Screen.height * 0.5f / 4, Screen.height * 0.5f / 2), texts[23]);
                } else {
                    GUI.DrawTexture(new Rect(Screen.width/2-Screen.height * 0.11f / 2f, Screen.height * 0.7f, Screen.height * 0.11f, Screen.height * 0.11f), texts[24]);
                    GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4/2, Screen.height*0.65f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[23]);
                }
                // texts[26] is shown in three windows during the first 1.4 s.
                if ((currentTime >= 0.7f && currentTime < 0.9f) || (currentTime >= 1.1f && currentTime < 1.2f) || (currentTime >= 1.3f && currentTime < 1.4f)) {
                    GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.14f / 2, Screen.height * 0.68f, Screen.width * 0.14f, Screen.height * 0.14f), texts[26],gText);
                }
			break;
		case 6:
                // The label's height shrinks by GUIShift, so with ads on the text box ends higher.
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.18f, Screen.width * 0.8f, Screen.height*0.55f-GUIShift),
					"Time is displayed in centiseconds in the bottom right corner of the screen. " +
					"\n\nYour score is calculated by the speed in which you defeat your opponents, the number of wins in a row, " +
                    "and the current level. \n\nTry to maximize your score and conquer the leaderboards!",guitext2);
                // Backdrop centred at a quarter of the width; the five digits below are laid out
                // across its 0.25H width.
                GUI.DrawTexture(new Rect(Screen.width*0.25f - Screen.height*0.125f,Screen.height * 0.79f-GUIShift,Screen.height*0.25f,Screen.height*0.07f), texts[3]);


                // Five digits of (int)(100*t), read from ten-thousands down to units, each 0.05H
                // apart. For t = 12.345, the count is 1234 and the digits show 0,1,2,3,4.
                GUI.Label(new Rect(Screen.width*0.25f - Screen.height*0.125f,Screen.height * 0.75f-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[((int)(100*currentTime))/10000],gText);
                GUI.Label(new Rect(Screen.width*0.25f - Screen.height*0.075f,Screen.height * 0.75f-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[((int)(100*currentTime))/1000%10],gText);
                GUI.Label(new Rect(Screen.width*0.25f - Screen.height*0.025f,Screen.height * 0.75f-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[((int)(100*currentTime))/100%10],gText);
                GUI.Label(new Rect(Screen.width*0.25f + Screen.height*0.025f,Screen.height * 0.75f-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[((int)(100*currentTime))/10%10],gText);
                GUI.Label(new Rect(Screen.width*0.25f + Screen.height*0.075f,Screen.height * 0.75f-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[((int)(100*currentTime))%10],gText);

                // texts[19] frame, H/8 square, centred at three quarters of the width. The next
                // two labels sit inside it at offsets H/120 and H/15.
                GUI.Label(new Rect(Screen.width*0.75f-(Screen.height)/16,Screen.height*0.75f-GUIShift,Screen.height/8,Screen.height/8), texts[19],gText);
                // Shows tenths, then hundredths, of currentTime, so only its fractional part. For
                // t = 12.345, (int)123.45 % 10 = 3 and (int)1234.5 % 10 = 4.
                GUI.Label(new Rect(Screen.width*0.75f-Screen.height/16+(Screen.height)/120f,Screen.height*0.75f+3f/80*Screen.height-GUIShift,Screen.height/20,Screen.height/20), timerTexts[(int)(currentTime*10)%10],gText);
                GUI.Label(new Rect(Screen.width*0.75f-Screen.height/16+(Screen.height)/15f,Screen.height*0.75f+3f/80*Screen.height-GUIShift,Screen.height/20,Screen.height/20), timerTexts[(int)(currentTime*100)%10],gText);
			break;
        case 7:
                GUI.Label(new Rect(Screen.width * 0.1f, (Screen.height-GUIShift) * 0.7f, Screen.width * 0.8f, (Screen.height - GUIShift) * 0.35f),
						"With each level, your opponents will gradually get quicker and quicker. \n\nSo be careful!",guitext);
                

                // Timeline constants: innerDuelTimer = 2.0, innerDuelTimer2 = 2 + 1.86 + 1 = 4.86,
                // innerDuelTimer3 = 4.86 + 0.56 + 1 = 6.42. The between values 0.93, 0.46 and 0.28
                // shrink each time and are also the frozen readouts below.
                float levelTimer = 0.5f;
                float innerDuelTimer = levelTimer*2 + 1;
                float betweenDuelTimer = 0.93f;

                float innerDuelTimer2 = innerDuelTimer + betweenDuelTimer*2 + 1;
                float betweenDuelTimer2 = 0.46f;

                float innerDuelTimer3 = innerDuelTimer2 + betweenDuelTimer2*2 + 1;
                float betweenDuelTimer3 = 0.28f;

                
                // texts[18] appears at 0.5 s and stays.
                if(currentTime > levelTimer){
                    GUI.DrawTexture(new Rect(Screen.width/3 - Screen.height*0.06f,Screen.height*0.17f,Screen.height*0.25f,Screen.height*0.07f),texts[18]);
                }
                // The icon beside texts[18] shows texts[13] from 1.0 to 3.43 s, then nothing until
                // 3.93 s.
                if(currentTime > levelTimer*2 && currentTime < innerDuelTimer+betweenDuelTimer+levelTimer){
                    GUI.DrawTexture(new Rect(Screen.width/3+Screen.height*0.2f,Screen.height*0.1755f,Screen.height*0.06f,Screen.height*0.06f),texts[13]);
                }
                // It shows texts[17] from 3.93 to 5.82 s.
                if(currentTime > innerDuelTimer+betweenDuelTimer+levelTimer*2 && currentTime < innerDuelTimer2+betweenDuelTimer2+levelTimer){
                    GUI.DrawTexture(new Rect(Screen.width/3+Screen.height*0.2f,Screen.height*0.1755f,Screen.height*0.06f,Screen.height*0.06f),texts[17]);
                }
                // After 6.32 s it shows the pair texts[13] and texts[12] side by side.
                if(currentTime > innerDuelTimer2+betweenDuelTimer2+levelTimer*2){
                    GUI.DrawTexture(new Rect(Screen.width/3+0.2f*Screen.height ,Screen.height*0.1755f,Screen.height*0.06f,Screen.height*0.06f),texts[13]);
                    GUI.DrawTexture(new Rect(Screen.width/3+0.26f*Screen.height ,Screen.height*0.1755f,Screen.height*0.06f,Screen.height*0.06f),texts[12]);
                }

                // First of three figures, with its left edge at W/2 - H/4. It draws texts[2] for
                // the first half of its window, texts[20] for the second half, and texts[21] once
                // the window ends.
                if (currentTime > innerDuelTimer){
                    if (currentTime < innerDuelTimer+betweenDuelTimer/2){
                        GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4*4/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[2]);
                    } else if (currentTime < innerDuelTimer+betweenDuelTimer){
                        GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4*4/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[20]);
                    } else {
                        GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4*4/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[21]);
                    }
                }
                // The frame is drawn always; the digits inside depend on time.
                GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 4 / 2, (Screen.height-GUIShift) * 0.56f, Screen.height/8, Screen.height/8), texts[19],gText);
                // Uses currentTime directly rather than subtracting innerDuelTimer. Because
                // innerDuelTimer is exactly 2.0, the digits still count 0.00 up to 0.93.
                if (currentTime >= innerDuelTimer && currentTime < innerDuelTimer+betweenDuelTimer){
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 4 / 2 + (Screen.height)/120f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[(int)(currentTime*10)%10],gText);
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 4 / 2 + (Screen.height)/15f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[(int)(currentTime*100)%10],gText);
                } else if (currentTime > innerDuelTimer+betweenDuelTimer){
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 4 / 2 + (Screen.height)/120f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[9],gText);
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 4 / 2 + (Screen.height)/15f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[3],gText);
                }
                
                
                // Second figure, with its left edge at W/2 - H/16 (centred). Its window starts at
                // 4.86 s.
                if (currentTime > innerDuelTimer2){
                    if (currentTime < innerDuelTimer2+betweenDuelTimer2/2){
                        GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4*1/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[2]);
                    } else if (currentTime < innerDuelTimer2+betweenDuelTimer2){
                        GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4*1/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[20]);
                    } else {
                        GUI.DrawTexture(new Rect(Screen.width/2-Screen.height*0.5f/4*1/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[21]);
                    }
                }
                GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 1 / 2, (Screen.height-GUIShift) * 0.56f, Screen.height/8, Screen.height/8), texts[19],gText);
                if (currentTime >= innerDuelTimer2 && currentTime < innerDuelTimer2+betweenDuelTimer2){
                    // Elapsed time is measured from innerDuelTimer2, so the digits start at 00.
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 1 / 2 + (Screen.height)/120f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[(int)((currentTime-innerDuelTimer2)*10)%10],gText);
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 1 / 2 + (Screen.height)/15f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[(int)((currentTime-innerDuelTimer2)*100)%10],gText);
                } else if (currentTime > innerDuelTimer2+betweenDuelTimer2){
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 1 / 2 + (Screen.height)/120f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[4],gText);
                    GUI.Label(new Rect(Screen.width/2 - Screen.height * 0.5f / 4 * 1 / 2 + (Screen.height)/15f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[6],gText);
                }
                
                
                // Third figure, with its left edge at W/2 + H/8, to the right of centre. Its
                // window starts at 6.42 s.
                if (currentTime > innerDuelTimer3){
                    if (currentTime < innerDuelTimer3+betweenDuelTimer3/2){
                        GUI.DrawTexture(new Rect(Screen.width/2+Screen.height*0.5f/4*2/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[2]);
                    } else if (currentTime < innerDuelTimer3+betweenDuelTimer3){
                        GUI.DrawTexture(new Rect(Screen.width/2+Screen.height*0.5f/4*2/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[20]);
                    } else {
                        GUI.DrawTexture(new Rect(Screen.width/2+Screen.height*0.5f/4*2/2, Screen.height*0.25f, Screen.height*0.5f/4, Screen.height*0.5f/2), texts[21]);
                    }
                }
                GUI.Label(new Rect(Screen.width/2 + Screen.height * 0.5f / 4 * 2 / 2, (Screen.height-GUIShift) * 0.56f, Screen.height/8, Screen.height/8), texts[19],gText);
                if (currentTime >= innerDuelTimer3 && currentTime < innerDuelTimer3+betweenDuelTimer3){
                    // Elapsed time is measured from innerDuelTimer3.
                    GUI.Label(new Rect(Screen.width/2 + Screen.height * 0.5f / 4 * 2 / 2 + (Screen.height)/120f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[(int)((currentTime-innerDuelTimer3)*10)%10],gText);
                    GUI.Label(new Rect(Screen.width/2 + Screen.height * 0.5f / 4 * 2 / 2 + (Screen.height)/15f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[(int)((currentTime-innerDuelTimer3)*100)%10],gText);
                } else if (currentTime > innerDuelTimer3+betweenDuelTimer3){
                    GUI.Label(new Rect(Screen.width/2 + Screen.height * 0.5f / 4 * 2 / 2 + (Screen.height)/120f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[2],gText);
                    GUI.Label(new Rect(Screen.width/2 + Screen.height * 0.5f / 4 * 2 / 2 + (Screen.height)/15f, (Screen.height-GUIShift) * 0.56f+3f/80*Screen.height, Screen.height/20, Screen.height/20), timerTexts[8],gText);
                }
                break;
		case 8:
                // Pages 8 and 9 are static text with no timing, placed at mid-height minus
                // GUIShift.
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height / 2 - GUIShift, Screen.width * 0.8f, Screen.height/2), "If you need to pause the game, touch the Menu or Back button on your android phone.",guitext);
			break;
		case 9:
                // Last page. Pressing next here sets htpStep to 10 and loads splash.
                GUI.Label(new Rect(Screen.width * 0.1f, Screen.height / 2 - GUIShift, Screen.width * 0.8f, Screen.height/2), "Y' all set, deputy? Time to Win!",guitext);
			break;
		}
	}
}
