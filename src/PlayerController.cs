/*
 * Controls the player character that clings to the left or right wall, jumps across when a tap is
 * released, and slides slowly down the wall when a tap is held. It also scores flies, loses lives
 * to bubbles and runs the pause and resume flow. Input is read in LateUpdate, wall and floor
 * contact in OnCollisionEnter2D, and pickups and hazards in OnTriggerEnter2D. Flies and bubbles
 * are spawned by Invoke timers that start on the first jump, or when the tap-and-hold prompt is
 * completed, and then reschedule themselves. PauseGame saves each pending timer's time left and
 * the player's velocity, and the countdown started by ResumeGame restores them through
 * ResumeInvoke and deFreezePlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set to this object in Awake; GenerateGreedyBubble reads the bubble list through it, so that
    /// list is this object's own BubblesList once Awake has run.
    /// </summary>
    public static PlayerController instance;

    /// <summary>
    /// Jump impulse passed to AddForce; x is multiplied by PlayerDirection, so a jump from the
    /// right wall (direction -1) pushes with (-600, 350).
    /// </summary>
    private Vector2 Force = new Vector2(600f, 350f);
    public GameObject ICE_BG;
    private Animator AnimController;
    public GoogleAnalyticsV3 googleAnalytics;

    public GameObject jumpParticles;
    public GameObject hotBuble_burst;
    public GameObject pauseBg;
    public GameObject GoldenPoints;
    public GameObject GreedyPoints;
    public GameObject GreedyBubble;
    public GameObject FreezeBubble;
    public GameObject LifeObject;
    public GameObject PointsObject;
    public GameObject leftWallFreeze;
    public GameObject rightWallFreeze;
    public GameObject countDown;
    public Sprite[] countDownSprite;
    public UILabel ScoreLabel; 
    public UILabel LifeLabel;
    public GameObject GoldenFly;
    public GameObject GreedyFlies;

    /// <summary>
    /// Each pair is a (min, max) spawn range, not a point: flies appear with x in [-1.5, 1.5] and y
    /// in [-1.5, 3.5].
    /// </summary>
    private Vector2 PointsPositionX = new Vector2(-1.5f, 1.5f);
    private Vector2 PointsPositionY = new Vector2(-1.5f, 3.5f);
    /// <summary>
    /// Velocity captured by PauseGame and put back by deFreezePlayer when the countdown ends.
    /// </summary>
    private Vector2 PlayerCurVelocity = Vector2.zero;
    private Vector2 VelocityOnTap;
    /// <summary>
    /// Bubbles that the freeze effect and its blinking act on; GenerateGreedyBubble appends to it
    /// and uses its last entry to space new bubbles. The blink and thaw loops skip entries whose
    /// objects have been destroyed.
    /// </summary>
    public List<GameObject> BubblesList;
    /// <summary>
    /// Spawn anchors; only indices 0 to 2 are picked, so the list needs at least three entries.
    /// </summary>
    public List<GameObject> BubbleStartPosition;
    /// <summary>
    /// Each position gets one greedy fly every time a greedy bubble is burst.
    /// </summary>
    public List<Vector2> GreedyPointsPposition;

    /// <summary>
    /// Time of the latest press in the lower 80% of the screen; the press counts as a hold once
    /// Time.time - StartTime reaches JumpTime.
    /// </summary>
    public float StartTime;
    /// <summary>
    /// For each spawner, GenerationTime is the delay last passed to Invoke and StartTime is when it
    /// was scheduled, so the time left at a pause is GenerationTime - (now - StartTime); ResumeTime
    /// holds that value until ResumeInvoke uses it.
    /// </summary>
    private float GreedyBubbleGenerationTime;
    private float FreezeBubbleGenerationTime;
    private float GoldenFlyGenerationTime;
    private float GreedyBubbleResumeTime;
    private float FreezeBubbleResumeTime;
    private float GoldenFlyResumeTime;
    private float GreedyBubbleStartTime;
    private float FreezeBubbleStartTime;
    private float GoldenFlyStartTime;
    /// <summary>
    /// Index of the next countdown sprite; resumeCountDown walks it from 0 to 4, so countDownSprite
    /// needs at least four sprites.
    /// </summary>
    public int countDownCounter;
    public float GamePauseTime;

    /// <summary>
    /// Scheduling times of the freeze and thaw timers, used to work out the time they have left
    /// when the game is paused.
    /// </summary>
    private float freezeStartTime;
    private float deFreeseStartTime;
    /// <summary>
    /// Presses counted while the tap-and-hold prompt is showing; once it passes 2, the slow-down
    /// starts without waiting for JumpTime. Set to -1 when the prompt is completed.
    /// </summary>
    private int TapCount = 0;
    private float resumeFreezeTime;
    private float resumeDeFreezeTime;

    /// <summary>
    /// 1 sends the next jump right (+x) and -1 sends it left; set by whichever wall was last
    /// touched.
    /// </summary>
    private int PlayerDirection = 1;
    private int POINTS_FOR_COINS = 1;

    /// <summary>
    /// Set when a normal fly is eaten; the next wall landing spawns one replacement and clears it,
    /// so at most one new fly appears per landing however many were eaten.
    /// </summary>
    private bool b_FlyCatched;
    public bool b_isGamePause = false;

    private bool b_isTapped;
    private bool b_startShrink;
    public bool b_isFreezed;
    public bool b_isGreedy;
    public bool b_isPlayerDied;
    private bool b_isGameResumed;
    private bool b_DefreezeDoor;
    /// <summary>
    /// True while the player clings to a wall; JumpPlayer clears it and wall contact sets it again.
    /// </summary>
    public bool b_playerOnPlatform = true;
    /// <summary>
    /// False from PauseGame until the countdown finishes. This keeps input, the thaw fade and
    /// golden fly spawning stopped even after Time.timeScale is back at 1.
    /// </summary>
    public bool resumeGameBoolean = true;
    /// <summary>
    /// Makes each press add to TapCount only once; cleared on a release at the wall.
    /// </summary>
    private bool b_tapCount = false;
    private bool b_isFirstTap = true;
    /// <summary>
    /// A jump needs this to be true. During the tutorial (TUTORIAL is 0) JumpPlayer clears it after
    /// each jump, so the next jump has to wait for a slow-down, which sets it again.
    /// </summary>
    private bool b_isSlowDown = true;

    public GameObject _tapToJump;
    public GameObject _tapAndHold;
    /// <summary>
    /// Seconds a press must be held before the slide slows: 0.5 while the tutorial runs, and 0.2
    /// again once the prompt is completed.
    /// </summary>
    private float JumpTime = 0.2f;
    /// <summary>
    /// Opacity used by the thaw fade; FreezeDoors resets it to 1 and Update lowers it.
    /// </summary>
    private float alpha = 1f;

    private void Awake()
    {
        // Counts a session each time this scene loads, and calls GameManager.ResetGameVariables
        // before the labels are first drawn.
        GameManager.SESSION_COUNT++;
        ThirdParties.i.GA_LogScreen("Play");
        pauseBg.gameObject.SetActive(false);
        instance = this;
        b_isGamePause = false;

        AnimController = GetComponent<Animator>();

        GameManager.ResetGameVariables();

        ScoreDisplay();
        LifeDisplay();
        Application.targetFrameRate = 300;

        SoundController._obj.musicNumber = 0;
        SoundController._obj.PlayBgMusic(true, SoundController._obj.musicNumber);
    }

    private void Start()
    {
        // Acts only when a banner exists: the banner is removed if banners are off during play, or
        // rebuilt if they are on during play but off elsewhere.
        if (ThirdParties.bannerView != null)
        {
            if (ThirdParties.i.isBannerActiveIngame == 0)
            {
                ThirdParties.i.DestroyBanner();
            }

            if (ThirdParties.i.isBannerActiveOutgame == 0 &&
                ThirdParties.i.isBannerActiveIngame == 1)
            {
                ThirdParties.i.DestroyBanner();
                ThirdParties.i.RequestBanner();
            }
        }

        
        if (PlayerPrefs.GetInt("FirstPlay") == 0)
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
        }
        // With the tutorial done (TUTORIAL is 1) the default 0.2 s hold applies; otherwise a 0.5 s
        // hold is needed.
        if (PlayerPrefs.GetInt("TUTORIAL") == 1)
        {
            b_isSlowDown = true;
        }else
        {
            JumpTime = 0.5f;
        }
        _tapToJump.SetActive(true);
        ThirdParties.i.FlurryEvents("Play");
        ThirdParties.i.GA_LogScreen("Play");

        // AudioListener.pause is global and outlives scene loads, so it is cleared here for this
        // scene's sound to play.
        AudioListener.pause = false;
    }

    private void Update()
    {
        if (b_isPlayerDied || b_isGamePause)
            return;
        // Thaw fade started by FreezeDoors. The walls and the ice background lose 0.02 alpha per
        // frame, so they are gone after about 50 frames and the fade then switches itself off.
        if (b_DefreezeDoor && resumeGameBoolean == true)
        {
            leftWallFreeze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            rightWallFreeze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            alpha -= 0.02f;
            ICE_BG.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            if (alpha <= 0.0f)
            {
                alpha = 0f;
                ICE_BG.SetActive(false);
                b_DefreezeDoor = false;
            }
        }
    }

    void LateUpdate()
    {
        if (b_isPlayerDied || b_isGamePause || resumeGameBoolean == false)
            return;

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // Presses in the top 20% of the screen neither start a hold nor, below, a jump.
            if (Input.mousePosition.y < Screen.height * 0.8)
            {
                StartTime = Time.time;
                b_isTapped = true;
            }
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            if (!b_isGameResumed)
            {
                if (b_playerOnPlatform && Input.mousePosition.y < Screen.height * 0.8)
                {
                    // The first release at a wall starts the spawn timers only when the tutorial
                    // is already done; otherwise SlowDownPlayer starts them once the tap-and-hold
                    // prompt is completed.
                    if(b_isFirstTap)
                    {
                        b_isFirstTap = false;
                        if(PlayerPrefs.GetInt("TUTORIAL") == 1)
                        {
                            // The int overloads of Random.Range exclude the max: the first freeze
                            // bubble comes after 10 to 14 s and the first golden fly after 15 to
                            // 24 s.
                            FreezeBubbleGenerationTime = Random.Range(10, 15);
                            Invoke("GenerateFreezeBubble", FreezeBubbleGenerationTime);
                            GoldenFlyGenerationTime = Random.Range(15, 25);

                            FreezeBubbleStartTime = Time.time;
                            GoldenFlyStartTime = Time.time;
                            Invoke("GenerateGoldenPoints", GoldenFlyGenerationTime);
                            GeneratePoints();
                            BubbleSpawner._obj.GenerateBubble_FUNC();
                        }
                    }
                    b_tapCount = false;
                    JumpPlayer();
                    
                }

                b_isTapped = false;
            }
            else
            {
                b_isTapped = false;
                b_isGameResumed = false;
            }
        }

        // Holding at a wall: b_startShrink lets the slow-down run only once until JumpPlayer
        // clears it.
        if (b_isTapped && b_playerOnPlatform && b_startShrink == false)
        {
            if ((Time.time - StartTime >= JumpTime) || TapCount > 2)
            {
                SlowDownPlayer();
            }
            // Counts this press once while the prompt shows. The check above runs first in the
            // frame, so the third press sets TapCount to 3 and the slow-down follows on the next
            // frame if the press is still held.
            if (_tapAndHold.activeSelf && b_tapCount == false)
            {
                if(_tapAndHold.activeSelf)
                {
                    TapCount++;
                    b_tapCount = true;
                }
            }
        }

        // While clinging, sideways drift is removed and the fall speed is capped at 6 units/s; a
        // velocity of (2, -9) becomes (0, -6).
        if (b_playerOnPlatform)
        {
            GetComponent<Rigidbody2D>().velocity
                = new Vector2(0, Mathf.Max(GetComponent<Rigidbody2D>().velocity.y, -6f));
        }
    }

    /// <summary>
    /// Turns a hold into a slow slide: near-zero gravity, a steady 1 unit/s descent and the Shrink
    /// animation. Does nothing before the first jump.
    /// </summary>
    private void SlowDownPlayer()
    {
        if (b_isFirstTap)
            return;

        GameManager.FLIES_WO_SLOW_DOWN = 0;
        b_startShrink = true;
        b_isSlowDown = true;
        ResetAllAnimations();
        AnimController.SetBool("Shrink", true);
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1f);
        transform.GetComponent<Rigidbody2D>().gravityScale = 0.01f;
        Debug.Log("TapCount  " + TapCount);
        // If the tap-and-hold prompt is showing, this hold completes the tutorial: the normal hold
        // time returns, the same spawners as a first jump start, and the prompt is hidden.
        if (_tapAndHold.activeSelf)
        {
            JumpTime = 0.2f;
            FreezeBubbleGenerationTime = Random.Range(10, 15);
            Invoke("GenerateFreezeBubble", FreezeBubbleGenerationTime);
            GoldenFlyGenerationTime = Random.Range(15, 25);
            Invoke("GenerateGoldenPoints", GoldenFlyGenerationTime);

            FreezeBubbleStartTime = Time.time;
            GoldenFlyStartTime = Time.time;
            GeneratePoints();
            BubbleSpawner._obj.GenerateBubble_FUNC();
            _tapAndHold.SetActive(false);
            TapCount = -1;
        }
    }

    private void JumpPlayer()
    {
        // A release that came from pressing the pause button is swallowed here: the flag is
        // cleared and no jump happens.
        if (GameManager.IS_PAUSE_BUTTON == false)
        {
            if (b_isSlowDown)
            {
                b_startShrink = false;
                b_playerOnPlatform = false;
                StartTime = -10f;
                transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
                ResetAllAnimations();
                transform.GetComponent<Rigidbody2D>().gravityScale = 1f;
                AnimController.SetBool("Jump", true);
                SoundController._obj.PlayJump(true);
                // Faces the sprite the way the jump will travel.
                if (PlayerDirection == 1)
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                if (!b_isFirstTap)
                {
                    _tapToJump.SetActive(false);
                }
                
                // From the left wall this pushes (600, 350); from the right wall, (-600, 350).
                transform.GetComponent<Rigidbody2D>()
                    .AddForce(new Vector2(Force.x * PlayerDirection, Force.y));    
                

                var tap = Instantiate(jumpParticles, transform.position, Quaternion.identity) as GameObject;
                // The particles are mirrored against the player's facing.
                tap.transform.localScale = new Vector3(-transform.localScale.x,1f,1f);
            }
            if(PlayerPrefs.GetInt("TUTORIAL") == 0)
            {
                b_isSlowDown = false;
            }
        }
        else
        {
            GameManager.IS_PAUSE_BUTTON = false;
        }
    }

    /// <summary>
    /// Started on wall landings during the tutorial. After 0.6 s the player is held still with zero
    /// gravity and the tap-and-hold prompt is shown; saving TUTORIAL as 1 stops later landings from
    /// starting it.
    /// </summary>
    IEnumerator ShowSlowDownPopUp()
    {
        yield return new WaitForSeconds(.6f);
        transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        _tapAndHold.SetActive(true);
        PlayerPrefs.SetInt("TUTORIAL",1);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.name == "Left" || col.transform.name == "Right")
        {
            // Touching a wall ends a jump, so the count of flies eaten in one jump restarts.
            GameManager.EAT_FLIES_IN_A_JUMP_COUNT = 0;
            // Landing on the left wall means the next jump goes right.
            if (col.transform.name == "Left")
            {
                PlayerDirection = 1;
            }
            if (col.transform.name == "Right")
            {
                PlayerDirection = -1;
            }
            b_playerOnPlatform = true;
            ResetAllAnimations();
            AnimController.SetBool("Idle", true);
            transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);

            if (b_FlyCatched)
            {
                b_FlyCatched = false;
                GeneratePoints();
            }
            if (PlayerPrefs.GetInt("TUTORIAL") == 0 && !b_isFirstTap)
            {
                StartCoroutine(ShowSlowDownPopUp());
            }
        }

        // Reaching the lower limit ends the game whatever lives are left.
        if (col.transform.name == "Y_LowerLimit")
        {
            SoundController._obj.PlayGameOver(true);
            StartCoroutine(ShowGameOver());
        }
    }

    void GeneratePoints()
    {
        float x = Random.Range(PointsPositionX.x, PointsPositionX.y);
        float y = Random.Range(PointsPositionY.x, PointsPositionY.y);
        Instantiate(PointsObject, new Vector3(x, y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// The pickup or hazard is chosen by name or tag. The checks are separate ifs, so an object
    /// matching more than one runs each of them.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (b_isPlayerDied)
            return;

        if (col.transform.name == "Sticky")
        {
            col.transform.GetComponent<StickyControloler>().b_isVisible = true;
            col.transform.GetComponent<StickyControloler>().alpha = 1;
        }

        if (col.transform.tag == "Points")
        {
            // The collider is switched off first, so the same fly cannot score again on a later
            // trigger while its burst animation plays.
            col.transform.GetComponent<Collider2D>().enabled = false;
            col.transform.GetComponent<PointsController>().RemovePoints();
            col.transform.GetComponent<Animator>().SetBool("burst", true);
            GameManager.GAME_SCORE += POINTS_FOR_COINS;
            ScoreDisplay();
            b_FlyCatched = true;
            SoundController._obj.PlayNormalFlyHit(true);
            GameManager.SetFliesCountAchievements(POINTS_FOR_COINS);
            GameManager.ACH_InAJumpFlies();
            GameManager.ACH_NoSlowDown();
        }

        if (col.transform.tag == "GreedyPoints")
        {
            col.transform.GetComponent<Collider2D>().enabled = false;
            col.transform.GetComponent<Animator>().SetBool("burst", true);
            col.transform.GetComponent<PointsController>().RemovePoints();
            GameManager.GAME_SCORE += POINTS_FOR_COINS;
            ScoreDisplay();
            GameManager.SetFliesCountAchievements(POINTS_FOR_COINS);
            GameManager.ACH_GreedyFlies();
            GameManager.ACH_InAJumpFlies();
            SoundController._obj.PlayGreedyFlyHit(true);
        }

        // A bubble costs one life unless the freeze is on, in which case it counts toward the ice
        // achievement instead; the game ends when lives reach exactly 0.
        if (col.transform.tag == "Bubbles")
        {
            col.transform.GetComponent<BubbleController>().RemoveBubble();
            col.transform.GetChild(0).gameObject.SetActive(false);
            col.transform.GetComponent<Animator>().SetBool("Burst", true);
            if (b_isFreezed == false)
            {
                GameManager.TOTAL_LIVES--;
                if (GameManager.TOTAL_LIVES == 0)
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    GetComponent<Rigidbody2D>().gravityScale = 0;
                    SoundController._obj.PlayGameOver(true);
                    StartCoroutine(ShowGameOver());
                }
            }

            if (b_isFreezed)
            {
                GameManager.ACH_SmashIceBallz();
            }
        }

        // Freeze timeline: hit at t, FreezeDoors runs at t + 3 and starts the fade and blinking,
        // and DeFreezeDoors ends the freeze at t + 4, so bubbles are harmless for 4 s.
        if (col.transform.tag == "Freeze")
        {
            col.transform.GetComponent<BubbleController>().RemoveBubble();
            col.transform.GetComponent<Animator>().SetBool("Burst", true);
            b_isFreezed = true;
            leftWallFreeze.gameObject.SetActive(true);
            rightWallFreeze.gameObject.SetActive(true);
            leftWallFreeze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            rightWallFreeze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            ICE_BG.SetActive(true);
            ICE_BG.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            GameManager.ACH_SmashFreezeBall();
            for (int i = 0; i < BubblesList.Count; i++)
            {
                BubblesList[i].transform.GetChild(0).gameObject.GetComponent<IceController>().SetIceActive();
            }

            SoundController._obj.PlayFreezeBubbleHit(true);
            Invoke("FreezeDoors", 3f);
            freezeStartTime = Time.time;
        }

        if (col.transform.tag == "Greedy")
        {
            col.transform.GetComponent<BubbleController>().RemoveBubble();
            col.transform.GetChild(0).gameObject.SetActive(false);
            col.transform.GetComponent<Animator>().SetBool("Burst", true);
            // Each burst greedy bubble resets the greedy fly count and fills every greedy position
            // with a fly.
            GameManager.EAT_GREEDY_FLY_COUNT = 0;
            GenerateGreedyPoints();
            SoundController._obj.PlayGreedyBubbleHit(true);
        }

        if (col.transform.tag == "Golden")
        {
            col.transform.GetComponent<Collider2D>().enabled = false;
            col.transform.GetComponent<Animator>().SetBool("burst", true);
            col.transform.GetComponent<PointsController>().RemovePoints();
            // A golden fly is worth five normal ones, so 5 points with POINTS_FOR_COINS at 1.
            GameManager.GAME_SCORE += POINTS_FOR_COINS * 5;
            ScoreDisplay();
            SoundController._obj.GoldenFlyEat(true);
            SoundController._obj.PlayGoldenFlyAppear(false);
            GameManager.SetFliesCountAchievements(POINTS_FOR_COINS * 5);
            GameManager.ACH_GoldenFlyCatch();
        }
        // Lives go up by one but not past 3; with 3 already, the pickup is still used up.
        if (col.transform.tag == "Life")
        {
            GameManager.TOTAL_LIVES++;
            if(GameManager.TOTAL_LIVES > 3)
            {
                GameManager.TOTAL_LIVES = 3;
            }
            LifeDisplay();
            col.transform.GetComponent<Collider2D>().enabled = false;
            col.transform.GetComponent<LifeController>().RemoveLife();
        }
    }

    /// <summary>
    /// Spawns one greedy fly at each stored position, in random order, under GreedyFlies so that
    /// pause and resume can reach them. Each picked index is removed from the copy, so no position
    /// is used twice.
    /// </summary>
    void GenerateGreedyPoints()
    {
        List<Vector2> tempPointsPosition = new List<Vector2>();
        for (int i = 0; i < GreedyPointsPposition.Count; i++)
        {
            tempPointsPosition.Add(GreedyPointsPposition[i]);
        }
        while (tempPointsPosition.Count > 0)
        {
            int RandomIndex = UnityEngine.Random.Range(0, tempPointsPosition.Count);
            var tempGreedy = Instantiate(GreedyPoints.gameObject, tempPointsPosition[RandomIndex], Quaternion.identity) as GameObject;

            tempGreedy.transform.parent = GreedyFlies.transform;
            tempPointsPosition.RemoveAt(RandomIndex);
        }
    }

    void ResetAllAnimations()
    {
        AnimController.SetBool("Jump", false);
        AnimController.SetBool("Idle", false);
        AnimController.SetBool("Shrink", false);
    }

    public void setGravityScale()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1f;
    }

    void LifeDisplay()
    {
    }

    /// <summary>
    /// Also keeps the best score: when the current score beats the saved one, it is saved and
    /// reported straight away, so the Best text in LifeLabel rises during play.
    /// </summary>
    void ScoreDisplay()
    {
        ScoreLabel.text = "Score : " + GameManager.GAME_SCORE;
        int h_score = PlayerPrefs.GetInt("HIGH_SCORE");

        if(GameManager.GAME_SCORE > h_score)
        {
            GameManager.HIGH_SCORE = GameManager.GAME_SCORE;
            PlayerPrefs.SetInt("HIGH_SCORE", GameManager.HIGH_SCORE);
            ThirdParties.i.ReportScoreFunc(GameManager.HIGH_SCORE);
        }
        LifeLabel.text = "Best : " + GameManager.HIGH_SCORE;
    }

    /// <summary>
    /// Runs 3 s after a freeze bubble is hit. It starts the thaw fade in Update, blinks the bubbles
    /// every 0.05 s and schedules the end of the freeze 1 s later.
    /// </summary>
    void FreezeDoors()
    {
        b_DefreezeDoor = true;
        alpha = 1f;
        Invoke("DeFreezeDoors", 1f);
        InvokeRepeating("BlinkFreezeBubble", 0f, 0.05f);
        deFreeseStartTime = Time.time;
    }

    /// <summary>
    /// Switches each bubble and its ice child between fully shown and fully hidden, based on the
    /// bubble's own current colour.
    /// </summary>
    void BlinkFreezeBubble()
    {
        for (int i = 0; i < BubblesList.Count; i++)
        {
            if (BubblesList[i] != null)
            {
                if (BubblesList[i].transform.GetComponent<SpriteRenderer>().color == new Color(1f, 1f, 1f, 0f))
                {
                    BubblesList[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    BubblesList[i].transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    BubblesList[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    BubblesList[i].transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Ends the freeze: bubbles cost lives again, blinking stops, and bubbles are left visible with
    /// their ice hidden.
    /// </summary>
    void DeFreezeDoors()
    {
        b_isFreezed = false;
        CancelInvoke("BlinkFreezeBubble");
        for (int i = 0; i < BubblesList.Count; i++)
        {
            if (BubblesList[i] != null)
            {
                BubblesList[i].transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                BubblesList[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
        }
        leftWallFreeze.gameObject.SetActive(false);
        rightWallFreeze.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reschedules itself every 15 to 24 s until the timer is cancelled; while paused or counting
    /// down it only skips the spawn. GoldenFly holds the newest golden fly, which is the one
    /// PauseGame and resumeCountDown reach.
    /// </summary>
    void GenerateGoldenPoints()
    {
        if (b_isGamePause == false && resumeGameBoolean)
        {
            float x = Random.Range(PointsPositionX.x, PointsPositionX.y);
            float y = Random.Range(PointsPositionY.x, PointsPositionY.y);
            SoundController._obj.PlayGoldenFlyAppear(true);
            GoldenFly = Instantiate(GoldenPoints, new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
        }
        GoldenFlyGenerationTime = Random.Range(15, 25);
        GoldenFlyStartTime = Time.time;
        Invoke("GenerateGoldenPoints", GoldenFlyGenerationTime);
    }

    /// <summary>
    /// Because this method is declared here, the parameterless CancelInvoke() call in PauseGame
    /// runs it instead of MonoBehaviour's. For each pending timer it saves the time left and
    /// cancels only that timer; timers that are not pending keep a saved value of 0.
    /// </summary>
    private void CancelInvoke()
    {
        if (IsInvoking("FreezeDoors"))
        {
            // A freeze bubble hit at 10 s and a pause at 11 s leave 2 s before FreezeDoors.
            resumeFreezeTime = 3f - (Time.time - freezeStartTime);
            CancelInvoke("FreezeDoors");
            for (int i = 0; i < BubblesList.Count; i++)
            {
                BubblesList[i].transform.GetChild(0).GetComponent<IceController>().CancelInvoke();
            }
        }

        if (IsInvoking("DeFreezeDoors"))
        {
            // Thaw running since 20 s and paused at 20.3 s leaves 0.7 s; the blinking is stopped
            // too and restarted on resume.
            resumeDeFreezeTime = 1f - (Time.time - deFreeseStartTime);
            CancelInvoke("DeFreezeDoors");
            CancelInvoke("BlinkFreezeBubble");
        }

        if (IsInvoking("GenerateGoldenPoints"))
        {
            // GoldenFlyStartTime and GoldenFlyGenerationTime are set every time the timer is
            // scheduled or resumed, or this value drifts. A delay of 20 s started at 5 s and
            // paused at 12 s leaves 13 s; resumed at 20 s and paused again at 21 s, 12 s.
            GoldenFlyResumeTime = GoldenFlyGenerationTime - (Time.time - GoldenFlyStartTime);
            Debug.Log("GoldenFlyResumeTime  :  " + GoldenFlyResumeTime);
            CancelInvoke("GenerateGoldenPoints");
        }

        if (IsInvoking("GenerateFreezeBubble"))
        {
            FreezeBubbleResumeTime = FreezeBubbleGenerationTime - (Time.time - FreezeBubbleStartTime);
            CancelInvoke("GenerateFreezeBubble");
            Debug.Log("FreezeBubbleResumeTime  :  " + FreezeBubbleResumeTime);
        }

        if (IsInvoking("GenerateGreedyBubble"))
        {
            GreedyBubbleResumeTime = GreedyBubbleGenerationTime - (Time.time - GreedyBubbleStartTime);
            CancelInvoke("GenerateGreedyBubble");
            Debug.Log("GreedyBubbleResumeTime  :  " + GreedyBubbleResumeTime);
        }

    }

    /// <summary>
    /// Restarts each timer that had time left and backdates its start time, so a second pause works
    /// out the right remainder.
    /// </summary>
    private void ResumeInvoke()
    {
        if (resumeDeFreezeTime > 0)
        {
            Invoke("DeFreezeDoors", resumeDeFreezeTime);
            // With 0.4 s left, the start is put 0.6 s in the past, so 1 - elapsed again gives 0.4.
            deFreeseStartTime = Time.time - (1f - resumeDeFreezeTime);
            InvokeRepeating("BlinkFreezeBubble", 0f, 0.05f);
        }

        if (resumeFreezeTime > 0)
        {
            Invoke("FreezeDoors", resumeFreezeTime);
            for (int i = 0; i < BubblesList.Count; i++)
            {
                BubblesList[i].transform.GetChild(0).GetComponent<IceController>().resumeInvoke(resumeFreezeTime);
            }
            // With 2 s left, the start is put 1 s in the past, so 3 - elapsed again gives 2.
            freezeStartTime = Time.time - (3f - resumeFreezeTime);
        }

        if (FreezeBubbleResumeTime > 0)
        {
            Invoke("GenerateFreezeBubble", FreezeBubbleResumeTime);
            FreezeBubbleStartTime = Time.time;
            FreezeBubbleGenerationTime = FreezeBubbleResumeTime;
        }

        if (GreedyBubbleResumeTime > 0)
        {
            Invoke("GenerateGreedyBubble", GreedyBubbleResumeTime);
            GreedyBubbleStartTime = Time.time;
            GreedyBubbleGenerationTime = GreedyBubbleResumeTime;
        }

        if (GoldenFlyResumeTime > 0)
        {
            Invoke("GenerateGoldenPoints", GoldenFlyResumeTime);
            GoldenFlyStartTime = Time.time;
            GoldenFlyGenerationTime = GoldenFlyResumeTime;
        }
        // Each time left is used once, so a later pause restarts only what was pending then.
        resumeFreezeTime = resumeDeFreezeTime = FreezeBubbleResumeTime = GreedyBubbleResumeTime = GoldenFlyResumeTime = 0f;
    }

    /// <summary>
    /// Picks one of the first three anchors and keeps new bubbles at least 3 units below the last
    /// listed one.
    /// </summary>
    void GenerateGreedyBubble()
    {
        
        int RandomIndex = UnityEngine.Random.Range(0, 3);
        Vector3 tempPos = BubbleStartPosition[RandomIndex].transform.position;

        int Count = instance.BubblesList.Count;
        if (Count > 0)
        {
            // Anchor y 10 with the last bubble at y 11: 11 <= 12, so the new bubble goes to y 8.
            if (instance.BubblesList[Count - 1].transform.position.y <= tempPos.y + 2f)
            {
                tempPos.y = instance.BubblesList[Count - 1].transform.position.y - 3f;
            }
        }
        var Bub = Instantiate(GreedyBubble, tempPos, Quaternion.identity) as GameObject;
        BubblesList.Add(Bub);
    }

    /// <summary>
    /// Spawns a freeze bubble 13 units above a random anchor, then schedules a greedy bubble in 5
    /// or 6 s and the next freeze bubble in 15 to 24 s, so each freeze bubble brings one greedy
    /// bubble. The freeze bubble is not added to BubblesList.
    /// </summary>
    private void GenerateFreezeBubble()
    {
        int RandomIndex = Random.Range(0, 3);
        float tempPosX = BubbleStartPosition[RandomIndex].transform.position.x;
        float tempPosY = BubbleStartPosition[RandomIndex].transform.position.y + 13f;
        Instantiate(FreezeBubble, new Vector3(tempPosX, tempPosY, 0f), Quaternion.identity);

        GreedyBubbleGenerationTime = Random.Range(5, 7);
        Invoke("GenerateGreedyBubble", GreedyBubbleGenerationTime);
        FreezeBubbleGenerationTime = Random.Range(15, 25);
        Invoke("GenerateFreezeBubble", FreezeBubbleGenerationTime);
        FreezeBubbleStartTime = Time.time;
        GreedyBubbleStartTime = Time.time;
    }

    /// <summary>
    /// Setting b_isPlayerDied stops input and trigger handling during the 1 s wait before the
    /// game-over scene loads.
    /// </summary>
    IEnumerator ShowGameOver()
    {
        int h_score = PlayerPrefs.GetInt("HIGH_SCORE");

        if (GameManager.GAME_SCORE > h_score)
        {
            GameManager.HIGH_SCORE = GameManager.GAME_SCORE;
            PlayerPrefs.SetInt("HIGH_SCORE", GameManager.HIGH_SCORE);
        }
        b_isPlayerDied = true;
        GameManager.SetDeadCount();
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().gravityScale = 0;

        yield return new WaitForSeconds(1f);

        SoundController._obj.StopAllSFX();
        SoundController._obj.PlayBgMusic(false, SoundController._obj.musicNumber);
        Application.LoadLevel("GameOverScene");
    }

    /// <summary>
    /// Spawns a life pickup only while under 3 lives; the y range uses the int overload, which
    /// gives -3 to 2.
    /// </summary>
    IEnumerator AddLife()
    {
        yield return new WaitForSeconds(0f);
        if (GameManager.TOTAL_LIVES < 3)
        {
            Instantiate(LifeObject, new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3, 3), 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Losing focus pauses audio, time and the game; regaining focus does nothing here, so play
    /// goes on only through ResumeGame.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            AudioListener.pause = true;
            Time.timeScale = 0f;
            PauseGame();
        }
    }

    /// <summary>
    /// Saves the timer remainders through this class's CancelInvoke, pauses the flies' own timers,
    /// stores the velocity and shows the pause screen, which needs at least four children.
    /// </summary>
    public void PauseGame()
    {
        CancelInvoke();
        if (GoldenFly)
        {
            GoldenFly.GetComponent<PointsController>().CancelInvokeOnPause();
        }
        if (GreedyFlies.transform.childCount > 0)
        {
            for (int i = 0; i < GreedyFlies.transform.childCount; i++)
            {
                if (GreedyFlies.transform.GetChild(i) != null)
                {
                    GreedyFlies.transform.GetChild(i).transform.GetComponent<PointsController>().CancelInvokeOnPause();
                }
            }
        }
        GamePauseTime = Time.time;
        AudioListener.pause = true;
        countDownCounter = 0;
        resumeGameBoolean = false;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        // Velocity is stored even when it is zero, so a resting frog stays at rest on resume.
        PlayerCurVelocity = GetComponent<Rigidbody2D>().velocity;
        if (GetComponent<Rigidbody2D>().velocity != Vector2.zero)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        pauseBg.gameObject.SetActive(true);
        pauseBg.GetComponent<UISprite>().enabled = true;
        pauseBg.transform.GetChild(0).gameObject.SetActive(true);
        pauseBg.transform.GetChild(1).gameObject.SetActive(true);
        pauseBg.transform.GetChild(2).gameObject.SetActive(true);
        pauseBg.transform.GetChild(3).gameObject.SetActive(true);
        Time.timeScale = 0f;
        b_isGamePause = true;
    }

    /// <summary>
    /// Gravity stays 0 while a tutorial prompt is on screen, matching how the prompts hold the
    /// player still.
    /// </summary>
    private void deFreezePlayer()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        if(_tapToJump.activeSelf || _tapAndHold.activeSelf)
        {
            GetComponent<Rigidbody2D>().gravityScale = 0f;
        }
        GetComponent<Rigidbody2D>().velocity = PlayerCurVelocity;
    }

    private void countDownInactive()
    {
        countDown.SetActive(false);
    }

    /// <summary>
    /// Called every second by ResumeGame. The calls at 0.1, 1.1, 2.1 and 3.1 s show sprites 0 to 3,
    /// and the call at 4.1 s sees the counter at 4, restores the player and timers, and stops its
    /// own repetition.
    /// </summary>
    public void resumeCountDown()
    {
        if (countDownCounter >= 4)
        {
            countDownInactive();
            deFreezePlayer();
            if (GoldenFly)
            {
                GoldenFly.GetComponent<PointsController>().ResumeInvoke();
            }
            if (GreedyFlies.transform.childCount > 0)
            {
                for (int i = 0; i < GreedyFlies.transform.childCount; i++)
                {
                    if (GreedyFlies.transform.GetChild(i) != null)
                    {
                        GreedyFlies.transform.GetChild(i).transform.GetComponent<PointsController>().ResumeInvoke();
                    }
                }
            }
            resumeGameBoolean = true;
            AudioListener.pause = false;
            countDownCounter = 0;
            ResumeInvoke();
            if (IsInvoking("resumeCountDown"))
            {
                CancelInvoke("resumeCountDown");
            }
        }
        else
        {
            countDown.SetActive(true);
            countDown.GetComponent<SpriteRenderer>().sprite = countDownSprite[countDownCounter];
            countDownCounter++;

        }

    }

    /// <summary>
    /// Time.timeScale returns to 1 at once so the countdown's Invoke can run, while
    /// resumeGameBoolean stays false until the countdown ends. Cancelling first keeps a second
    /// resume press from running two countdowns.
    /// </summary>
    public void ResumeGame()
    {
        pauseBg.gameObject.SetActive(false);
        Time.timeScale = 1f;
        b_isGamePause = false;
        b_isGameResumed = false;
        b_isTapped = false;
        countDownCounter = 0;
        countDown.GetComponent<SpriteRenderer>().sprite = countDownSprite[countDownCounter];
        CancelInvoke("resumeCountDown");
        InvokeRepeating("resumeCountDown", 0.1f, 1f);
    }
}
