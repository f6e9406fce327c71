/*
 * Keeps match state, player progress and options in one object that survives scene loads, and
 * relays that state between the host and its clients through RPCs on its own network view. A host
 * starts with iStartHost, which restores the persisted scores and the enhancer slot table and then
 * calls LoadLevel. LoadLevel's SetLeveler coroutine clears the scene, builds the level and its
 * decor, and fills every wave's count, health and armor in advance. It then broadcasts buffered
 * state RPCs such as SetIt, SetUpgradesS and SetImprov, and ends with SetLevelerC, which sets up
 * the camera on every peer. During play the SlowUpdate coroutine ticks once a second on the
 * server: it advances the timers, runs the acid counters, spawns the next wave from the tables and
 * ends the round through WinV on loss or victory. Enhancer parts sit in a 21-row table whose rows
 * 14 to 20 are summed into the Impro_ multipliers, and ECreaSlotsUpdate recomputes these on the
 * server and mirrors every row to clients.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;


/// <summary>
/// Awake keeps this component's object alive across scene loads, and the object's networkView
/// carries every RPC in the class; Awake also puts that view in group 1.
/// </summary>
[Serializable]
public class server : MonoBehaviour
{
    /// <summary>
    /// Address used by iConnect; Start replaces the default with the string stored under the
    /// PlayerPrefs key "10002", falling back to localhost when that key is absent.
    /// </summary>
    private string remoteIP = "localhost";

    /// <summary>
    /// Port for both Network.Connect in iConnect and Network.InitializeServer in iStartHost;
    /// iConnect overwrites it with the port of the host the player picked.
    /// </summary>
    private int remotePort = 10002;

    public string yourIP = string.Empty;

    public bool DeM;

    public string VersioN;

    /// <summary>
    /// Reset to 0 by LoadLevel together with Network.SetLevelPrefix(0).
    /// </summary>
    private int lastLevelPrefix;

    /// <summary>
    /// Kept on the server by OnPlayerConnected and OnPlayerDisconnected and pushed to every peer
    /// through the buffered TellPCount RPC, so later joiners also receive the current value.
    /// </summary>
    public int playerCount;

    /// <summary>
    /// Current level number, written by SetIt and WinV; SlowUpdate only ticks while it is above
    /// zero, and an Escape press while disconnected only leaves through iDisConnect when it is
    /// above zero.
    /// </summary>
    public int LEVEL;

    /// <summary>
    /// Copy of the level number from SetIt that WinV leaves alone; a client's Escape reopens the
    /// results sheet only while it is above zero.
    /// </summary>
    public int LEVELtemp;

    /// <summary>
    /// Number of objects named Targeter that SetLevelerC finds when a level loads; SetLeveler sets
    /// it back to zero before sending that RPC.
    /// </summary>
    public int TiDsum;

    public int gemPoly;

    public Transform targeT;

    public bool resT;

    /// <summary>
    /// Set by setPause; while true, SlowUpdate ends instead of scheduling its next tick, and the
    /// server's Escape resumes the game rather than opening the pause sheet.
    /// </summary>
    public bool gPause;

    public bool seeUpgr;

    public bool seeTri;

    /// <summary>
    /// While true, Update raises Time.timeScale every frame until it reaches Ffast and then
    /// broadcasts SetSlow(false) to end slow motion everywhere.
    /// </summary>
    public bool setSlow;

    public bool setFast;

    /// <summary>
    /// Target time scale: 1 normally and 3 after SetFast(true); SetSlow and the Update ramp both
    /// scale against it.
    /// </summary>
    public float Ffast = 1f;

    /// <summary>
    /// Era counter, raised in SlowUpdate once GTimeseconds reaches 1080 times the current era; it
    /// widens the WTYPE draw in SetLeveler, lengthens acid counters and strengthens dragonflies.
    /// </summary>
    public int GTimeEra = 1;

    /// <summary>
    /// Seconds of play, raised by one per SlowUpdate tick through SetUpdTimer on every peer and
    /// written to PlayerPrefs by SetLeveler.
    /// </summary>
    public int GTimeseconds = 1;

    /// <summary>
    /// Chat component on this same object, fetched in Awake; Update toggles and closes it and
    /// OnDisconnectedFromServer closes its log.
    /// </summary>
    public Chat CHato;

    /// <summary>
    /// Music volume read in Awake; SetLeveler applies it fully in a level and at 16 percent in the
    /// lobby level 0.
    /// </summary>
    public float MusVolume;

    public bool WDone;

    /// <summary>
    /// The thirteen B_up values are handled together: Start seeds them, iStartHost and SetUpgradesS
    /// overwrite them, and SetUpgradePrice adds to the one chosen by its index and then stores all
    /// thirteen on the server.
    /// </summary>
    public int B_up_1;

    public int B_up_2;

    public int B_up_3;

    public int B_up_4;

    public int B_up_5;

    public int B_up_6;

    public int B_up_7;

    public int B_up_8;

    public int B_up_9;

    public int B_up_10;

    public int B_up_11;

    public int B_up_12;

    public int B_up_13;

    public Texture2D tex;

    public string Lang = "en";

    /// <summary>
    /// Per-wave tables sized 512 in Awake and indexed by wave number from 1 up to WAVEm; SetLeveler
    /// draws this one and the model table at random, derives the others from them, and SlowUpdate
    /// reads entry WAVE at each spawn.
    /// </summary>
    public int[] ArrScenarUpdate;

    /// <summary>
    /// Creature model per wave, drawn in SetLeveler from a range based on SMapA at the level index.
    /// </summary>
    public int[] ArrScenarUpdateModel;

    /// <summary>
    /// Creature count, health, armor, type, model and WTYPE per wave, all written by SetLeveler's
    /// wave loop and copied into the spawner by SlowUpdate.
    /// </summary>
    public int[] ArrCount;

    public int[] ArrHEALTH;

    public int[] ArrARMOR;

    public int[] ArrType;

    public int[] ArrTypeModel;

    public int[] ArrWTYPE;

    /// <summary>
    /// Prefab names SlowUpdate may scatter when a wave spawns, picked uniformly by index, so
    /// D_bhzrd (three of five entries) comes up with a chance of 3 in 5.
    /// </summary>
    public string[] DecorL;

    /// <summary>
    /// Enhancer slot table of 21 rows of nine floats: index 0 is the part's power, with 0 marking
    /// an empty row; indexes 3, 5 and 7 hold up to three bonus types and 4, 6 and 8 their values.
    /// ECreaTri fills the first empty row, ECreaSlotsUpdate sums rows 14 to 20 into the Impro_
    /// multipliers, and TellPartSlotsArray overwrites rows on receiving peers.
    /// </summary>
    public Array partSlotsArray = new Array(new object[]
    {
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
        new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }
    });

    /// <summary>
    /// Working copy of the slot table that ECreaSlots refreshes and ECreaSlotsApply commits back;
    /// ECreaSlotsUpdate(false) reads this copy instead of the committed table.
    /// </summary>
    public Array partSlotsArrayTemp;

    /// <summary>
    /// Nineteen multipliers that start at 1 and rise by the values of bonus types 1 to 19 found in
    /// slots 14 to 20; the server recomputes them in ECreaSlotsUpdate and SetLeveler broadcasts
    /// them to everyone with SetImprov.
    /// </summary>
    public float Impro_dmx = 1f;

    public float Impro_tow = 1f;

    public float Impro_pol = 1f;

    public float Impro_evl = 1f;

    public float Impro_dba = 1f;

    public float Impro_sun = 1f;

    public float Impro_rep = 1f;

    public float Impro_amo = 1f;

    public float Impro_acr = 1f;

    public float Impro_acs = 1f;

    public float Impro_enb = 1f;

    public float Impro_dwr = 1f;

    public float Impro_dmu = 1f;

    public float Impro_dsn = 1f;

    public float Impro_dbi = 1f;

    public float Impro_dwo = 1f;

    public float Impro_dzo = 1f;

    public float Impro_swa = 1f;

    public float Impro_ens = 1f;

    /// <summary>
    /// Acid counters: while a counter is above zero, SlowUpdate broadcasts it and adds one each
    /// second until it passes its limit, then broadcasts 0; a wave with WTYPE 0 or 1 starts one of
    /// them at 1.
    /// </summary>
    public int AcidS;

    public int AcidR;

    /// <summary>
    /// Reset to 2 for each level and doubled each time a wave starts a counter, so the acid limit
    /// grows within a level; after two such waves it is 8.
    /// </summary>
    public int AcidShift = 2;

    public int playerId;

    public string PNAME;

    /// <summary>
    /// Level object network-instantiated by SetLeveler; WinV destroys it on the server, and Escape
    /// checks for the name L0(Clone) to do nothing in the lobby.
    /// </summary>
    public GameObject LVL;

    public GameObject CREATURE;

    /// <summary>
    /// Camera object that SetLevelerC recreates; SetBeac, the acid RPCs and createSht use it, and
    /// createSht returns early while it is missing.
    /// </summary>
    public GameObject pZx;

    /// <summary>
    /// Results sheet created by createSht; WinV moves it under the main camera before it destroys
    /// the GUI object.
    /// </summary>
    public GameObject statW;

    public GameObject[] LVLx;

    public string PostF;

    public GameObject helpObject;

    public GUIh helpObjectS;

    /// <summary>
    /// These counts arrive through SetGemLimits and are sent on to all peers in SetIt; Awake alone
    /// seeds cAvalQ, randomly from 1 to 6.
    /// </summary>
    public int cAvalR;

    public int cAvalG;

    public int cAvalB;

    public int cAvalY;

    public int cAvalC;

    public int cAvalP;

    public int cAvalW;

    public int cAvalN;

    public int cAvalO;

    public int cAvalM;

    public int cAvalL;

    public int cAvalS;

    public int cAvalE;

    public int cAvalQ;

    /// <summary>
    /// Loaded from PlayerPrefs in SetLeveler; values 2, 4, 7 or 9 make SetLevelerC show the GUIt
    /// panel in the lobby.
    /// </summary>
    public int lCompl = 1;

    /// <summary>
    /// Number of the last spawned wave; SlowUpdate stops spawning once it equals WAVEm, and
    /// EarlyComplete jumps it straight there.
    /// </summary>
    public int WAVE;

    public int WAVEm;

    /// <summary>
    /// Set by SetDifficulty and used as a health factor when SetLeveler fills the wave tables.
    /// </summary>
    public float DIFICULTYLEVEL = 1f;

    public int WAVETYPE;

    public int WAVETYPEMODEL;

    public int COUNT;

    /// <summary>
    /// Running count of live creatures: WaveN and CountN add to it and ToCOUNTX subtracts;
    /// SlowUpdate declares victory once it is at most zero on the last wave with no V_mob(Clone)
    /// left.
    /// </summary>
    public int COUNTX;

    public int WTYPE;

    /// <summary>
    /// Wave size factor from SetGemLimits that enters COUNT in SetLeveler; iStartHost sets it to 1.
    /// </summary>
    public float countX;

    public float dMx;

    public int MODE;

    public int MODEDIF;

    /// <summary>
    /// Result code of the last WinV call; SetLeveler resets it to 0, and the server's Escape only
    /// opens the pause sheet while it isn't 1.
    /// </summary>
    public int WON;

    public int WaveCalled;

    /// <summary>
    /// Spawn point chosen by SlowUpdate among objects tagged Maslyatnya, or this object when none
    /// are found.
    /// </summary>
    public GameObject Vb_sPos;

    public string[] DecorOB;

    /// <summary>
    /// Health and armor working values shared by SetLeveler's table loop and SlowUpdate's spawn
    /// step.
    /// </summary>
    public float HealF;

    public int ArmoF;

    /// <summary>
    /// Per-level values, 128 entries; SetLeveler uses the entry at the level index as the base of
    /// the creature-model range, so level numbers must stay below 128.
    /// </summary>
    public int[] SMapA;

    public bool[] SMapA2;

    public bool[] SMapA3;

    public bool[] SMapA6;

    public bool[] DecorOBlim;

    public int[] SMapAGems = new int[13];

    /// <summary>
    /// Three colour values set by SetGemLimits and SetDifficulty and reset to 120, 120 and 100 by
    /// OnLevelWasLoaded.
    /// </summary>
    public float bCr = 100f;

    public float bCg = 100f;

    public float bCb = 100f;

    public int[] ArrArchiev;

    public int[] ArrArchievSub;

    private Vector4 GradEColorC;

    public int clID;

    /// <summary>
    /// Seconds elapsed in the current level, advanced by SlowUpdate on the server and mirrored
    /// everywhere through SetUpdTimer.
    /// </summary>
    public int TIMER;

    /// <summary>
    /// Countdown to the next wave: a wave spawns on the tick where it is below zero, and that spawn
    /// resets it from b_SPAWNTIMER and WAVE.
    /// </summary>
    public int SPAWNTIMER;

    /// <summary>
    /// Base gap between waves, 16 by default and raised for levels 19, 61 and 62 in SetLeveler.
    /// </summary>
    private int b_SPAWNTIMER;

    public int SCORES_EPoly;

    public int SCORES_STATS;

    public int SCORES_WaveCalled;

    public int SCORES_Creeps;

    public int SCORES_Wins;

    public int SCORES_Looses;

    public int SCORES_LEVEL;

    public int SCORES_LEVELn;

    public int SCORES_LEVELr;

    public int SCORES_MOB;

    public int SCORES_MON;

    /// <summary>
    /// Snapshot of SCORES_MON taken by ECreaSlots and restored by ECreaSlotsApply when the edits
    /// are committed.
    /// </summary>
    public int SCORES_MONTEMP;

    public int SCORES_MONUP;

    /// <summary>
    /// SlowUpdate ends the round with WinV code 2 as soon as this goes below zero; SetUpd adds to
    /// it and SetLeveler sets it from OILtemp plus SCORES_MON.
    /// </summary>
    public int OIL;

    public int OILm;

    public int OILtemp;

    /// <summary>
    /// Set by SetValsCl and raised by SendEnergy, UpdateValsCl and the ToClOile call sent on every
    /// SlowUpdate tick.
    /// </summary>
    public int clOILe;

    public bool Towbuilded;

    public bool Basedac;

    public int HTowerP;

    public int HTowerP1;

    public int HTowerP2;

    public int HTowerP3;

    public int HTowerP4;

    public int HGemP;

    public int HGemC;

    public int HGemCac;

    /// <summary>
    /// Added to clOILe on every peer once per SlowUpdate tick; SetLeveler sends its starting value
    /// through SetIt.
    /// </summary>
    public int ExtraOil;

    public float ExtraArmor = 1f;

    public int ExtraBase = 1;

    public int DKondrac;

    public int DGrebesac;

    public int Barexplac;

    public int Atanac;

    public int Doggac;

    public int Generac;

    public int Dragoac;

    public int GWormac;

    public int SETVALS;

    /// <summary>
    /// Loaded in iStartHost; SetLevelerC removes PlaneCloud1 up to this number in the lobby, and
    /// SetLeveler scales the starting ExtraOil and ExtraArmor by it.
    /// </summary>
    public int gemTypeLim = 1;

    public int UGemR;

    public int UGemO;

    public int UGemY;

    public int UGemG;

    public int UGemC;

    public int UGemB;

    public int UGemP;

    public int UGemW;

    public int UGemU1;

    public int UGemU2;

    public int UGemU3;

    public int UGemU4;

    public int UGemU5;

    /// <summary>
    /// Copies of UGemU1 to UGemU4 that only SetUpgradesS writes.
    /// </summary>
    public int UGemU1t;

    public int UGemU2t;

    public int UGemU3t;

    public int UGemU4t;

    /// <summary>
    /// Options read from PlayerPrefsX in Awake; OPT_WMX drives Muson, and OPT_BFX skips
    /// master-server registration in iStartHost and unregistration in iDisConnect.
    /// </summary>
    public bool OPT_MOBH;

    public bool OPT_MOBL;

    public bool OPT_MOBD;

    public bool OPT_BFX;

    public bool OPT_PFX;

    public bool OPT_WFX;

    public bool OPT_WMX;

    public bool OPT_CAM;

    public bool OPT_C3D;

    private GameObject sText;

    private GUI_TEXT sTextS;

    private GameObject sSpawn;

    private En_Spawn sSpawnS;

    private GameObject B_conO;

    public AudioClip Rain;

    public AudioClip Lreached;

    public AudioClip note2;

    public AudioClip note3;

    public AudioClip note4;

    public AudioClip mov_fade2;

    public AudioClip mov_fade3;

    public AudioClip mov_fade4;

    public AudioClip era;

    /// <summary>
    /// Reciprocal of Time.smoothDeltaTime, refreshed each frame at the end of Update.
    /// </summary>
    public float FEPS;

    /// <summary>
    /// Read in Awake; Start runs DataReset while it is false and then stores true.
    /// </summary>
    public bool FLaunch;

    public server()
    {
        // Seeds the working copy so that TellPartSlotsArray and ECreaSlotsUpdate(false) find 21
        // rows before any ECreaSlots call has run.
        partSlotsArrayTemp = new Array((IEnumerable)partSlotsArray);
    }

    /// <summary>
    /// Runs once when the component is created: keeps the object alive, sizes every fixed table and
    /// reads the stored options and language.
    /// </summary>
    public virtual void Awake()
    {
        DeM = false;
        VersioN = "v1.04";
        // -1 is SleepTimeout.NeverSleep, so the screen stays on while the game runs.
        UnityEngine.Screen.sleepTimeout = -1;
        // LoadLevel, iDisConnect and Application.LoadLevel all change scenes while this object's
        // coroutines and RPC handlers are still needed, so it must survive those loads.
        DontDestroyOnLoad(this);
        // With this view in group 1, SetClearRPC's RemoveRPCsInGroup(1) also drops the RPCs this
        // object buffered.
        networkView.group = 1;
        // Wave tables hold 512 entries; SetLeveler and SlowUpdate index them by wave number, so
        // WAVEm must stay below 512.
        ArrScenarUpdate = new int[512];
        ArrScenarUpdateModel = new int[512];
        ArrCount = new int[512];
        ArrHEALTH = new int[512];
        ArrARMOR = new int[512];
        ArrType = new int[512];
        ArrTypeModel = new int[512];
        ArrWTYPE = new int[512];
        // Level-indexed tables hold 128 entries; DataReset and iStartHost later replace them with
        // fresh or stored arrays.
        SMapA = new int[128];
        SMapA2 = new bool[128];
        SMapA3 = new bool[128];
        SMapA6 = new bool[128];
        DecorOBlim = new bool[128];
        ArrArchiev = new int[40];
        ArrArchievSub = new int[40];
        DecorL = new string[5] { "D_puddle", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd2" };
        // Level 1 starts at 1, which SetLeveler turns into a model range starting at 0.
        SMapA[1] = 1;
        // Random.Range with int bounds excludes the upper one, giving 1 to 6.
        cAvalQ = UnityEngine.Random.Range(1, 7);
        OPT_MOBH = PlayerPrefsX.GetBool("OPT_MOBH", true);
        OPT_MOBL = PlayerPrefsX.GetBool("OPT_MOBL", false);
        OPT_MOBD = PlayerPrefsX.GetBool("OPT_MOBD", false);
        OPT_BFX = PlayerPrefsX.GetBool("OPT_BFX", false);
        OPT_PFX = PlayerPrefsX.GetBool("OPT_PFX", true);
        OPT_WFX = PlayerPrefsX.GetBool("OPT_WFX", false);
        OPT_WMX = PlayerPrefsX.GetBool("OPT_WMX", true);
        OPT_CAM = PlayerPrefsX.GetBool("OPT_CAM", false);
        OPT_C3D = PlayerPrefsX.GetBool("OPT_C3D", false);
        MusVolume = UnityEngine.PlayerPrefs.GetFloat("MusVolume", 0.72f);
        FLaunch = PlayerPrefsX.GetBool("FLaunch", false);
        Lang = UnityEngine.PlayerPrefs.GetString("Lang", "en");
        // A Russian system language overrides any stored language choice and is written back at
        // once, so it wins on every start.
        if (Application.systemLanguage.ToString() == "Russian")
        {
            Lang = "ru";
            UnityEngine.PlayerPrefs.SetString("Lang", Lang);
            UnityEngine.PlayerPrefs.Save();
        }

        // Cached here because Update and OnDisconnectedFromServer call it without looking it up.
        CHato = (Chat)GetComponent(typeof(Chat));
    }

    /// <summary>
    /// Sets per-session defaults, loads the remembered address, player name and rank, runs the
    /// reset on a first launch and then starts or stops the music.
    /// </summary>
    public virtual void Start()
    {
        MODE = 1;
        SCORES_MONUP = 0;
        SCORES_LEVELn = 200;
        B_up_1 = 1;
        B_up_2 = 1;
        B_up_3 = 1;
        B_up_4 = 1;
        B_up_5 = 1;
        B_up_6 = 1;
        B_up_7 = 1;
        B_up_8 = 1;
        // B_up_9 to B_up_13 start from larger values than the first eight; iStartHost later
        // replaces all thirteen from PlayerPrefs with a default of 1.
        B_up_9 = 160;
        B_up_10 = 180;
        B_up_11 = 210;
        B_up_12 = 60;
        B_up_13 = 10;
        // The remembered address is read from the PlayerPrefs key "10002", and localhost is used
        // when that key is absent.
        remoteIP = UnityEngine.PlayerPrefs.GetString("10002", "localhost");
        SCORES_LEVELr = UnityEngine.PlayerPrefs.GetInt("SCORES_LEVELr", 1);
        PNAME = UnityEngine.PlayerPrefs.GetString("PNAME", "Anonymous");
        // On a first launch every stored score, upgrade, map and slot value is reset before the
        // flag is set, so later starts skip DataReset while the stored flag stays true.
        if (!FLaunch)
        {
            DataReset();
            PlayerPrefsX.SetBool("FLaunch", true);
        }

        SlotsArray.SaveFirst(partSlotsArray);
        Muson();
    }

    /// <summary>
    /// Spawns a gem splash at X2 and copies the damage X1 and the three effect values X3, X5 and X6
    /// into it, while X4 drives the visual size and splash type. With an X4 of 15 it picks
    /// Part_gemRay for 2 seconds, leaves Barexpl false and scales the ring's start size by 15.
    /// </summary>
    [RPC]
    public virtual void CExplode(float X1, Vector3 X2, float X3, float X4, int X5, float X6)
    {
        GameObject splash = (GameObject)UnityEngine.Object.Instantiate(
            (GameObject)Resources.Load("GemSplash", typeof(GameObject)), X2, Quaternion.Euler(0f, 0f, 0f));
        GemSplash gemSplash = (GemSplash)splash.GetComponent(typeof(GemSplash));
        gemSplash.GEMdmg = X1;
        gemSplash.GradE_poiso = X3;
        gemSplash.GradE_spla = X4;
        gemSplash.GradE_armdecr = X5;
        gemSplash.GradE_freeze = X6;
        gemSplash.GEMc = new Vector3(1f, 1f, 0f);
        // Above 10 the larger ray plays for 2 seconds, otherwise the smaller Part_gemRay2 plays
        // for 1.5.
        if (!(X4 <= 10f))
        {
            Destroy(
                UnityEngine.Object.Instantiate((GameObject)Resources.Load("Part_gemRay", typeof(GameObject)), X2,
                    Quaternion.Euler(0f, 0f, 0f)), 2f);
        }
        else
        {
            Destroy(
                UnityEngine.Object.Instantiate((GameObject)Resources.Load("Part_gemRay2", typeof(GameObject)), X2,
                    Quaternion.Euler(0f, 0f, 0f)), 1.5f);
        }

        // Only values above 20 also set Barexpl on the splash.
        if (!(X4 <= 20f))
        {
            gemSplash.Barexpl = true;
        }

        GameObject ring = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Part_gemR", typeof(GameObject)),
            X2, Quaternion.Euler(0f, 0f, 0f));
        // Ring size scales linearly with X4, and the ring is removed after one second.
        ring.particleSystem.startSize *= X4;
        Destroy(ring, 1f);
    }

    /// <summary>
    /// With OPT_WMX set, enables both music children and their audio sources and starts playback
    /// through mus1's Plays coroutine; otherwise stops both and disables both.
    /// </summary>
    public virtual void Muson()
    {
        if (OPT_WMX)
        {
            ((mus)transform.FindChild("mus1").GetComponent(typeof(mus))).enabled = true;
            ((mus)transform.FindChild("mus2").GetComponent(typeof(mus))).enabled = true;
            ((AudioSource)transform.FindChild("mus1").GetComponent(typeof(AudioSource))).enabled = true;
            ((AudioSource)transform.FindChild("mus2").GetComponent(typeof(AudioSource))).enabled = true;
            // Only mus1's coroutine is started here.
            StartCoroutine_Auto(((mus)transform.FindChild("mus1").GetComponent(typeof(mus))).Plays());
        }
        else
        {
            ((mus)transform.FindChild("mus1").GetComponent(typeof(mus))).Stops();
            ((mus)transform.FindChild("mus1").GetComponent(typeof(mus))).enabled = false;
            ((AudioSource)transform.FindChild("mus1").GetComponent(typeof(AudioSource))).enabled = false;
            ((mus)transform.FindChild("mus2").GetComponent(typeof(mus))).Stops();
            ((mus)transform.FindChild("mus2").GetComponent(typeof(mus))).enabled = false;
            ((AudioSource)transform.FindChild("mus2").GetComponent(typeof(AudioSource))).enabled = false;
        }
    }

    /// <summary>
    /// Coroutine that shows an orange "try connect to" message with the address and port at 70
    /// percent of screen height, waits 0.3 seconds, then connects; a failure is reported later
    /// through OnFailedToConnect.
    /// </summary>
    public virtual IEnumerator iConnect(string IP, int PORT)
    {
        remoteIP = IP;
        remotePort = PORT;
        helpObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("GUIhB", typeof(GameObject)),
            transform.position, Quaternion.Euler(-90f, 0f, 0f));
        helpObject.transform.position =
            Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height * 0.7f, 10f));
        // The negative factor flips the text on all three axes while shrinking it to 75 percent.
        helpObject.transform.localScale = helpObject.transform.localScale * -0.75f;
        ((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text =
            (RuntimeServices.op_Addition(RuntimeServices.op_Addition(
                RuntimeServices.op_Addition("try connect to: ", remoteIP), " : "), remotePort));
        helpObject.renderer.material.color = new Vector4(1f, 0.7f, 0f, 1f);
        // The wait comes before Network.Connect, so the message is on screen first.
        yield return new WaitForSeconds(0.3f);
        Network.Connect(remoteIP, remotePort);
    }

    /// <summary>
    /// Toggles the host browser: if any connect button or its background exists, every one of them
    /// is destroyed; otherwise one button is built for each address of each host in the polled
    /// list.
    /// </summary>
    public virtual void iConnectMServ()
    {
        MasterServer.RequestHostList("MassloTD");
        HostData[] hostList = MasterServer.PollHostList();
        float column = 0f;
        float row = 0.054f;
        int buttonCount = 0;
        GameObject background = null;
        // A second call therefore closes the list that the first one opened.
        if ((bool)UnityEngine.GameObject.Find("B_Connect(Clone)") || (bool)UnityEngine.GameObject.Find("B_conObackgr(Clone)"))
        {
            int i = 0;
            GameObject[] allObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
            for (int count = allObjects.Length; i < count; i++)
            {
                if (allObjects[i].name == "B_Connect(Clone)" || allObjects[i].name == "B_conObackgr(Clone)")
                {
                    UnityEngine.Object.Destroy(allObjects[i]);
                }
            }
        }
        else
        {
            Vector3 origin = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.75f, 0.4f));
            int hostIndex = 0;
            HostData[] hosts = hostList;
            for (int hostCount = hosts.Length; hostIndex < hostCount; hostIndex++)
            {
                int ipIndex = 0;
                string[] ip = hosts[hostIndex].ip;
                for (int ipCount = ip.Length; ipIndex < ipCount; ipIndex++)
                {
                    // At 6, 12 and so on up to 60 buttons the row resets and the column moves
                    // right by 0.85, so columns hold six buttons each.
                    if (buttonCount == 6)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 12)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 18)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 24)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 30)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 36)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 42)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 48)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 54)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }
                    if (buttonCount == 60)
                    {
                        row = 0.054f;
                        column += 0.85f;
                    }

                    // Row advances before the button is placed, so the first button of each column
                    // sits at row 0.144.
                    row += 0.09f;
                    buttonCount++;
                    // The background is created only when none exists, in practice for the first
                    // button, and every button is parented to it.
                    if (!UnityEngine.GameObject.Find("B_conObackgr(Clone)"))
                    {
                        background = (GameObject)UnityEngine.Object.Instantiate(
                            (GameObject)Resources.Load("B_conObackgr", typeof(GameObject)),
                            new Vector3(1.66f, -0.625f, -0.457f), transform.rotation);
                    }

                    // Offset works out to column times 0.4 along +x and row times 0.4 along -z;
                    // the seventh button, with column 0.85 and row 0.144, lands at (+0.34, 0,
                    // -0.0576) from the origin.
                    GameObject connectButton = (GameObject)UnityEngine.Object.Instantiate(
                        (GameObject)Resources.Load("B_Connect", typeof(GameObject)),
                        origin - new Vector3(-column, 0f, row) * 0.4f,
                        transform.rotation);
                    connectButton.transform.parent = background.transform;
                    Buttons buttons = (Buttons)connectButton.GetComponent(typeof(Buttons));
                    // Each button keeps one address and its host's port, and its label shows game
                    // name, address and port separated by " _ ".
                    buttons.IP = ip[ipIndex];
                    buttons.PORT = hosts[hostIndex].port;
                    Transform label = connectButton.transform.Find("B_ConnectT");
                    TextMesh textMesh = (TextMesh)label.GetComponent(typeof(TextMesh));
                    textMesh.text =
                        (RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition(
                                    RuntimeServices.op_Addition(hosts[hostIndex].gameName.ToString(), " _ "),
                                    ip[ipIndex]), " _ "), hosts[hostIndex].port));
                }
            }
        }
    }

    /// <summary>
    /// Shows a red "Connection to masterserver failed." message in the same screen spot as
    /// iConnect's message.
    /// </summary>
    public virtual void OnFailedToConnectToMasterServer(NetworkConnectionError info)
    {
        helpObject = (GameObject)UnityEngine.Object.Instantiate(
            (GameObject)Resources.Load("GUIhB", typeof(GameObject)), transform.position,
            Quaternion.Euler(-45f, 0f, 0f));
        helpObject.transform.position =
            Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height * 0.7f, 10f));
        helpObject.transform.localScale = helpObject.transform.localScale * -0.65f;
        ((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = "Connection to masterserver failed.";
        helpObject.renderer.material.color = new Vector4(1f, 0.1f, 0f, 0.7f);
    }

    /// <summary>
    /// Shows a red "Connection failed." message in the same screen spot as iConnect's message.
    /// </summary>
    public virtual void OnFailedToConnect(NetworkConnectionError error)
    {
        helpObject = (GameObject)UnityEngine.Object.Instantiate(
            (GameObject)Resources.Load("GUIhB", typeof(GameObject)), transform.position,
            Quaternion.Euler(-45f, 0f, 0f));
        helpObject.transform.position =
            Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height * 0.7f, 10f));
        helpObject.transform.localScale = helpObject.transform.localScale * -0.65f;
        ((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = "Connection failed.";
        helpObject.renderer.material.color = new Vector4(1f, 0.1f, 0f, 0.7f);
    }

    /// <summary>
    /// Starts hosting for up to five connections, using NAT only when the machine lacks a public
    /// address, registers with the master server unless OPT_BFX is on, then loads the lobby and
    /// restores every stored score, upgrade, map and slot value.
    /// </summary>
    public virtual void iStartHost()
    {
        bool useNat = !Network.HavePublicAddress();
        Network.InitializeServer(5, remotePort, useNat);
        if (!OPT_BFX)
        {
            MasterServer.RegisterHost("MassloTD", PNAME, "_");
        }

        UnityEngine.PlayerPrefs.SetInt("remotePort", 10002);
        UnityEngine.PlayerPrefs.Save();
        // LoadLevel starts SetLeveler, which yields one frame before it reads SMapA and the
        // multipliers, so the values restored below are in place by then.
        LoadLevel(0);
        SCORES_MONUP = UnityEngine.PlayerPrefs.GetInt("SCORES_MONUP", 0);
        SCORES_MON = UnityEngine.PlayerPrefs.GetInt("SCORES_MON", 0);
        SCORES_STATS = UnityEngine.PlayerPrefs.GetInt("SCORES_STATS", 0);
        SCORES_WaveCalled = UnityEngine.PlayerPrefs.GetInt("SCORES_WaveCalled", 0);
        SCORES_Creeps = UnityEngine.PlayerPrefs.GetInt("SCORES_Creeps", 0);
        SCORES_Wins = UnityEngine.PlayerPrefs.GetInt("SCORES_Wins", 0);
        SCORES_Looses = UnityEngine.PlayerPrefs.GetInt("SCORES_Looses", 0);
        B_up_1 = UnityEngine.PlayerPrefs.GetInt("B_up_1", 1);
        B_up_2 = UnityEngine.PlayerPrefs.GetInt("B_up_2", 1);
        B_up_3 = UnityEngine.PlayerPrefs.GetInt("B_up_3", 1);
        B_up_4 = UnityEngine.PlayerPrefs.GetInt("B_up_4", 1);
        B_up_5 = UnityEngine.PlayerPrefs.GetInt("B_up_5", 1);
        B_up_6 = UnityEngine.PlayerPrefs.GetInt("B_up_6", 1);
        B_up_7 = UnityEngine.PlayerPrefs.GetInt("B_up_7", 1);
        B_up_8 = UnityEngine.PlayerPrefs.GetInt("B_up_8", 1);
        B_up_9 = UnityEngine.PlayerPrefs.GetInt("B_up_9", 1);
        B_up_10 = UnityEngine.PlayerPrefs.GetInt("B_up_10", 1);
        B_up_11 = UnityEngine.PlayerPrefs.GetInt("B_up_11", 1);
        B_up_12 = UnityEngine.PlayerPrefs.GetInt("B_up_12", 1);
        B_up_13 = UnityEngine.PlayerPrefs.GetInt("B_up_13", 1);
        GTimeseconds = UnityEngine.PlayerPrefs.GetInt("GTimeseconds", 1);
        GTimeEra = UnityEngine.PlayerPrefs.GetInt("GTimeEra", 1);
        seeUpgr = PlayerPrefsX.GetBool("seeUpgr", false);
        seeTri = PlayerPrefsX.GetBool("seeTri", false);
        WDone = PlayerPrefsX.GetBool("WDone", false);
        gemTypeLim = UnityEngine.PlayerPrefs.GetInt("gemTypeLim", 1);
        // These replace the arrays sized in Awake with the stored ones.
        SMapA = PlayerPrefsX.GetIntArray("SMapA");
        SMapA2 = PlayerPrefsX.GetBoolArray("SMapA2");
        SMapA3 = PlayerPrefsX.GetBoolArray("SMapA3");
        SMapA6 = PlayerPrefsX.GetBoolArray("SMapA6");
        SMapAGems = PlayerPrefsX.GetIntArray("SMapAGems");
        ArrArchiev = PlayerPrefsX.GetIntArray("ArrArchiev");
        ArrArchievSub = PlayerPrefsX.GetIntArray("ArrArchievSub");
        partSlotsArray = SlotsArray.Load();
        countX = 1f;
    }

    /// <summary>
    /// Loads scene 0 first, then disconnects with a 200 ms timeout, unregisters from the master
    /// server when hosting, and removes this object's network instance and its buffered RPCs.
    /// </summary>
    public virtual void iDisConnect()
    {
        Application.LoadLevel(0);
        // Network.Disconnect's argument is the timeout in milliseconds.
        Network.Disconnect(200);
        if (Network.isServer)
        {
            if (!OPT_BFX)
            {
                MasterServer.UnregisterHost();
            }
        }

        Network.Destroy(gameObject.networkView.viewID);
        Network.RemoveRPCs(gameObject.networkView.viewID);
    }

    /// <summary>
    /// Writes a new random part into the first empty row (power 0) of the committed table and, on
    /// the server, saves the table; with no empty row nothing changes. Power is X1 + 5·X2: X1 4 and
    /// X2 2 give 14, so index 0 becomes 14 to 26, index 2 becomes 2.42 or 3.42, and the first bonus
    /// value falls between 0.15 and 0.192.
    /// </summary>
    public virtual void ECreaTri(int X1, int X2)
    {
        int slotIndex = 0;
        int firstValue = 0;
        int power = X1 + X2 * 5;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(partSlotsArray);
        while (enumerator.MoveNext())
        {
            object enumeratorValue = enumerator.Current;
            if (!(enumeratorValue is Array)) enumeratorValue = RuntimeServices.Coerce(enumeratorValue, typeof (Array));
            Array slot = (Array) enumeratorValue;
            firstValue = RuntimeServices.UnboxInt32(slot[0]);
            UnityRuntimeServices.Update(enumerator, slot);
            if (firstValue == 0)
            {
                slot[0] = power + UnityEngine.Random.Range(0, 3 + X2 * 5);
                UnityRuntimeServices.Update(enumerator, slot);
                slot[1] = 0;
                UnityRuntimeServices.Update(enumerator, slot);
                slot[2] = 2 + power * 0.03f + UnityEngine.Random.Range(0, 2);
                UnityRuntimeServices.Update(enumerator, slot);
                // First bonus type is 0 to 18; type 0 matches no multiplier in ECreaSlotsUpdate.
                slot[3] = UnityEngine.Random.Range(0, 19);
                UnityRuntimeServices.Update(enumerator, slot);
                slot[4] = 0.01f + power * (0.009f + UnityEngine.Random.Range(0.001f, 0.004f));
                UnityRuntimeServices.Update(enumerator, slot);
                // A second bonus is added only above power 19 and a third only above 49, each with
                // types 0 to 19 and values that grow with power.
                if (power > 19)
                {
                    slot[5] = UnityEngine.Random.Range(0, 20);
                    UnityRuntimeServices.Update(enumerator, slot);
                    slot[6] = 0.01f + power * (0.009f + UnityEngine.Random.Range(0.002f, 0.004f));
                    UnityRuntimeServices.Update(enumerator, slot);
                }

                if (power > 49)
                {
                    slot[7] = UnityEngine.Random.Range(0, 20);
                    UnityRuntimeServices.Update(enumerator, slot);
                    slot[8] = 0.01f + power * (0.009f + UnityEngine.Random.Range(0.003f, 0.004f));
                    UnityRuntimeServices.Update(enumerator, slot);
                }

                // The loop breaks after filling one row, so each call adds at most one part.
                partSlotsArray[slotIndex] = slot;
                UnityRuntimeServices.Update(enumerator, slot);
                break;
            }

            slotIndex++;
        }

        // Clients change only their local table; the server alone saves it.
        if (Network.isServer)
        {
            SlotsArray.Save(partSlotsArray);
        }
    }

    /// <summary>
    /// Coroutine that waits two frames, recomputes and broadcasts the multipliers (server only),
    /// snapshots SCORES_MON and the committed table into their working copies, then puts a coloured
    /// part into each scene slot named E_enhancer_slot plus the row index whose power is above 0;
    /// power 14 gives Recolor(0.85).
    /// </summary>
    public virtual IEnumerator ECreaSlots(bool X1)
    {
        yield return null;
        yield return null;
        ECreaSlotsUpdate(X1);
        GameObject part = null;
        GameObject slotObject = null;
        int slotIndex = 0;
        SCORES_MONTEMP = SCORES_MON;
        // The working copy is rebuilt from the committed table each time, discarding earlier
        // uncommitted edits.
        partSlotsArrayTemp = new Array((IEnumerable)partSlotsArray);
        IEnumerator enumslots = UnityRuntimeServices.GetEnumerator(partSlotsArray);
        while (enumslots.MoveNext())
        {
            object enumslotValue = enumslots.Current;
            if (!(enumslotValue is Array)) enumslotValue = RuntimeServices.Coerce(enumslotValue, typeof (Array));
            Array slot = (Array) enumslotValue;
            int power = RuntimeServices.UnboxInt32(slot[0]);
            UnityRuntimeServices.Update(enumslots, slot);
            if (power > 0)
            {
                // Rows without a matching scene object get no part.
                slotObject = GameObject.Find(RuntimeServices.op_Addition("E_enhancer_slot", slotIndex.ToString()));
                if ((bool)slotObject)
                {
                    part = (GameObject)UnityEngine.Object.Instantiate(
                        (GameObject)Resources.Load("E_enhancer_part", typeof(GameObject)), slotObject.transform.position,
                        transform.rotation);
                    part.transform.parent = slotObject.transform;
                    E_enhancer_part eP = (E_enhancer_part)part.GetComponent(typeof(E_enhancer_part));
                    // Colour input grows by 0.05 per power point, starting at 0.2 for power 1.
                    eP.Recolor((power + 3) * 0.05f);
                    eP.curPos = slotIndex;
                }
            }

            ++slotIndex;
        }
    }

    /// <summary>
    /// Server only: rebuilds all nineteen multipliers from rows 14 to 20 of the committed table
    /// when useSaved is true, or of the working copy otherwise, then sends every row and SCORES_MON
    /// to the other peers and asks them to redraw. A row in slot 15 whose first bonus is type 11
    /// with value 0.15 leaves Impro_enb at 1.15, which SetLeveler uses to scale clOILe.
    /// </summary>
    public virtual void ECreaSlotsUpdate(bool useSaved)
    {
        if (!Network.isServer) return;
        {
            int type1;
            float value1;
            int type2;
            float value2;
            int type3;
            float value3;
            int slotIndex;
            Array slot = null;
            // Reset first, because the loop below only adds; without this, repeated calls would
            // keep stacking the same bonuses.
            Impro_dmx = 1f;
            Impro_tow = 1f;
            Impro_pol = 1f;
            Impro_evl = 1f;
            Impro_dba = 1f;
            Impro_sun = 1f;
            Impro_rep = 1f;
            Impro_amo = 1f;
            Impro_acr = 1f;
            Impro_acs = 1f;
            Impro_enb = 1f;
            Impro_dwr = 1f;
            Impro_dmu = 1f;
            Impro_dsn = 1f;
            Impro_dbi = 1f;
            Impro_dwo = 1f;
            Impro_dzo = 1f;
            Impro_swa = 1f;
            Impro_ens = 1f;
            // Only rows 14 to 20 count toward the multipliers; rows 0 to 13 are still sent to the
            // clients below.
            slotIndex = 14;
            for (; slotIndex < 21; slotIndex++)
            {
                // Each row is wrapped in a new Array before its values are read.
                if (useSaved)
                    slot = new Array((IEnumerable)partSlotsArray[slotIndex]);
                else
                    slot = new Array((IEnumerable)partSlotsArrayTemp[slotIndex]);
                type1 = RuntimeServices.UnboxInt32(slot[3]);
                type2 = RuntimeServices.UnboxInt32(slot[5]);
                type3 = RuntimeServices.UnboxInt32(slot[7]);
                value1 = RuntimeServices.UnboxSingle(slot[4]);
                value2 = RuntimeServices.UnboxSingle(slot[6]);
                value3 = RuntimeServices.UnboxSingle(slot[8]);
                // Each of a row's three bonuses is checked against every type, so two bonuses of
                // the same type in one row both add.
                if (type1 == 1) Impro_dmx = Impro_dmx + value1;
                if (type2 == 1) Impro_dmx = Impro_dmx + value2;
                if (type3 == 1) Impro_dmx = Impro_dmx + value3;
                if (type1 == 2) Impro_tow = Impro_tow + value1;
                if (type2 == 2) Impro_tow = Impro_tow + value2;
                if (type3 == 2) Impro_tow = Impro_tow + value3;
                if (type1 == 3) Impro_pol = Impro_pol + value1;
                if (type2 == 3) Impro_pol = Impro_pol + value2;
                if (type3 == 3) Impro_pol = Impro_pol + value3;
                if (type1 == 4) Impro_evl = Impro_evl + value1;
                if (type2 == 4) Impro_evl = Impro_evl + value2;
                if (type3 == 4) Impro_evl = Impro_evl + value3;
                if (type1 == 5) Impro_dba = Impro_dba + value1;
                if (type2 == 5) Impro_dba = Impro_dba + value2;
                if (type3 == 5) Impro_dba = Impro_dba + value3;
                if (type1 == 6) Impro_sun = Impro_sun + value1;
                if (type2 == 6) Impro_sun = Impro_sun + value2;
                if (type3 == 6) Impro_sun = Impro_sun + value3;
                if (type1 == 7) Impro_rep = Impro_rep + value1;
                if (type2 == 7) Impro_rep = Impro_rep + value2;
                if (type3 == 7) Impro_rep = Impro_rep + value3;
                if (type1 == 8) Impro_amo = Impro_amo + value1;
                if (type2 == 8) Impro_amo = Impro_amo + value2;
                if (type3 == 8) Impro_amo = Impro_amo + value3;
                if (type1 == 9) Impro_acr = Impro_acr + value1;
                if (type2 == 9) Impro_acr = Impro_acr + value2;
                if (type3 == 9) Impro_acr = Impro_acr + value3;
                if (type1 == 10) Impro_acs = Impro_acs + value1;
                if (type2 == 10) Impro_acs = Impro_acs + value2;
                if (type3 == 10) Impro_acs = Impro_acs + value3;
                if (type1 == 11) Impro_enb = Impro_enb + value1;
                if (type2 == 11) Impro_enb = Impro_enb + value2;
                if (type3 == 11) Impro_enb = Impro_enb + value3;
                if (type1 == 12) Impro_dwr = Impro_dwr + value1;
                if (type2 == 12) Impro_dwr = Impro_dwr + value2;
                if (type3 == 12) Impro_dwr = Impro_dwr + value3;
                if (type1 == 13) Impro_dmu = Impro_dmu + value1;
                if (type2 == 13) Impro_dmu = Impro_dmu + value2;
                if (type3 == 13) Impro_dmu = Impro_dmu + value3;
                if (type1 == 14) Impro_dsn = Impro_dsn + value1;
                if (type2 == 14) Impro_dsn = Impro_dsn + value2;
                if (type3 == 14) Impro_dsn = Impro_dsn + value3;
                if (type1 == 15) Impro_dbi = Impro_dbi + value1;
                if (type2 == 15) Impro_dbi = Impro_dbi + value2;
                if (type3 == 15) Impro_dbi = Impro_dbi + value3;
                if (type1 == 16) Impro_dwo = Impro_dwo + value1;
                if (type2 == 16) Impro_dwo = Impro_dwo + value2;
                if (type3 == 16) Impro_dwo = Impro_dwo + value3;
                if (type1 == 17) Impro_dzo = Impro_dzo + value1;
                if (type2 == 17) Impro_dzo = Impro_dzo + value2;
                if (type3 == 17) Impro_dzo = Impro_dzo + value3;
                if (type1 == 18) Impro_swa = Impro_swa + value1;
                if (type2 == 18) Impro_swa = Impro_swa + value2;
                if (type3 == 18) Impro_swa = Impro_swa + value3;
                if (type1 == 19) Impro_ens = Impro_ens + value1;
                if (type2 == 19) Impro_ens = Impro_ens + value2;
                if (type3 == 19) Impro_ens = Impro_ens + value3;
            }

            // All 21 rows go out as one RPC each, carrying useSaved so receivers know whether to
            // write their working copy too.
            slotIndex = 0;
            for (; slotIndex < 21; slotIndex++)
            {
                if (useSaved)
                {
                    object slotEntry = partSlotsArray[slotIndex];
                    if (!(slotEntry is Array)) slotEntry = RuntimeServices.Coerce(slotEntry, typeof(Array));
                    slot = (Array) slotEntry;
                }
                else
                {
                    object slotEntry = partSlotsArrayTemp[slotIndex];
                    if (!(slotEntry is Array)) slotEntry = RuntimeServices.Coerce(slotEntry, typeof(Array));
                    slot = (Array) slotEntry;
                }

                int value0 = RuntimeServices.UnboxInt32(slot[0]);
                int slotValue1 = RuntimeServices.UnboxInt32(slot[1]);
                int slotValue2 = RuntimeServices.UnboxInt32(slot[2]);
                int bonusType1 = RuntimeServices.UnboxInt32(slot[3]);
                float bonusValue1 = RuntimeServices.UnboxSingle(slot[4]);
                int bonusType2 = RuntimeServices.UnboxInt32(slot[5]);
                float bonusValue2 = RuntimeServices.UnboxSingle(slot[6]);
                int bonusType3 = RuntimeServices.UnboxInt32(slot[7]);
                float bonusValue3 = RuntimeServices.UnboxSingle(slot[8]);
                // Indexes 0 to 3, 5 and 7 are sent as ints and 4, 6 and 8 as floats, in the
                // parameter order TellPartSlotsArray expects, followed by the row index and the
                // balance.
                networkView.RPC("TellPartSlotsArray", RPCMode.Others, useSaved, value0, slotValue1, slotValue2, bonusType1, bonusValue1,
                    bonusType2, bonusValue2, bonusType3, bonusValue3, slotIndex, SCORES_MON);
            }

            // Sent after the row RPCs, so receivers redraw once every row has gone out.
            networkView.RPC("ECreaSlotsRest", RPCMode.Others);
        }
    }

    /// <summary>
    /// Receives one row from ECreaSlotsUpdate: X11 is the row index and X2 to X10 its nine values,
    /// written into the committed table and, when X1 is true, also into the working copy.
    /// SCORES_MON takes the sender's balance X12.
    /// </summary>
    [RPC]
    public virtual void TellPartSlotsArray(bool X1, int X2, int X3, int X4, int X5, float X6, int X7, float X8, int X9,
        float X10, int X11, int X12)
    {
        // The index must fall inside the committed table, and inside the working copy too when
        // that copy is written; otherwise the row and the balance are both ignored.
        if (X11 < 0 || X11 >= partSlotsArray.length || (X1 && X11 >= partSlotsArrayTemp.length))
        {
            return;
        }

        // Each table receives its own new array built from the same nine values.
        if (!X1)
        {
            partSlotsArray[X11] = new float[] { X2, X3, X4, X5, X6, X7, X8, X9, X10 };
        }
        else
        {
            partSlotsArray[X11] = new float[] { X2, X3, X4, X5, X6, X7, X8, X9, X10 };
            partSlotsArrayTemp[X11] = new float[] { X2, X3, X4, X5, X6, X7, X8, X9, X10 };
        }

        SCORES_MON = X12;
    }

    /// <summary>
    /// Redraws the slot display after a row broadcast: the server removes any GUI5 panel and
    /// rebuilds with ECreaSlots(true), while a client rebuilds with ECreaSlots(false) only when a
    /// GUI5 panel was open. Nothing is rebuilt without a GUI3 object, whose AlignTscr creates the
    /// panel.
    /// </summary>
    [RPC]
    public virtual void ECreaSlotsRest()
    {
        GameObject gui5 = GameObject.Find("GUI5(Clone)");
        if (Network.isServer && (bool)gui5) Destroy(gui5);
        GameObject gui3 = GameObject.Find("GUI3(Clone)");
        if ((bool)gui3)
        {
            AlignTscr alignTscr = (AlignTscr)gui3.GetComponent(typeof(AlignTscr));
            if (Network.isClient && (bool)gui5)
            {
                Destroy(gui5);
                StartCoroutine_Auto(alignTscr.CreatGui5());
                StartCoroutine_Auto(ECreaSlots(false));
            }

            if (Network.isServer)
            {
                StartCoroutine_Auto(alignTscr.CreatGui5());
                StartCoroutine_Auto(ECreaSlots(true));
            }
        }
    }

    /// <summary>
    /// Commits the edits: closes GUI5, replaces the committed table with the working copy, restores
    /// SCORES_MON from the snapshot ECreaSlots took and, on the server, saves both.
    /// </summary>
    [RPC]
    public virtual void ECreaSlotsApply()
    {
        GameObject gui5 = GameObject.Find("GUI5(Clone)");
        if ((bool)gui5)
        {
            Destroy(gui5);
        }

        partSlotsArray = new Array((IEnumerable)partSlotsArrayTemp);
        SCORES_MON = SCORES_MONTEMP;
        if (Network.isServer)
        {
            SlotsArray.Save(partSlotsArray);
            UnityEngine.PlayerPrefs.SetInt("SCORES_MON", SCORES_MON);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Lets a peer ask for a fresh broadcast of the committed table; ECreaSlotsUpdate does nothing
    /// unless this runs on the server.
    /// </summary>
    [RPC]
    public virtual void GetPartSlotsArray()
    {
        ECreaSlotsUpdate(true);
    }

    /// <summary>
    /// Handles per-frame input and time scale: Y toggles chat, Escape pauses or reopens results,
    /// and the slow-motion ramp runs here.
    /// </summary>
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            if (!CHato.showChat)
            {
                CHato.ShowChatWindow();
            }
            else
            {
                CHato.CloseChatWindow();
            }
        }

        // Escape always closes chat first and does nothing more in the lobby level L0.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CHato.CloseChatWindow();
            if ((bool)LVL && LVL.name == "L0(Clone)")
            {
                return;
            }

            // On the server, Escape while paused resumes every peer and closes every results
            // sheet; otherwise it closes the others' sheets and, if the round isn't won and
            // SPAWNTIMER is above zero, opens sheet code 4 everywhere and pauses all peers.
            if (Network.isServer)
            {
                if (gPause)
                {
                    networkView.RPC("setPause", RPCMode.AllBuffered, false);
                    networkView.RPC("DestrGuiv", RPCMode.All);
                    return;
                }
                else
                {
                    networkView.RPC("DestrGuiv", RPCMode.Others);
                    if (WON != 1 && SPAWNTIMER > 0)
                    {
                        networkView.RPC("WinV", RPCMode.All, 0, 4);
                        networkView.RPC("setPause", RPCMode.AllBuffered, true);
                    }
                }
            }
            else
            {
                // A client only acts locally: it closes an open sheet, or opens one with code 6
                // for the current level when LEVELtemp is above zero.
                GameObject guiV = GameObject.Find("GUIv(Clone)");
                if ((bool)guiV)
                {
                    Destroy(guiV);
                }
                else if (LEVELtemp > 0)
                {
                    WinV(LEVEL, 6);
                }
            }

            // Without a connection but inside a level, Escape leaves through iDisConnect.
            if (Network.peerType == NetworkPeerType.Disconnected && LEVEL > 0)
            {
                iDisConnect();
            }
        }

        // Time.deltaTime is itself scaled by timeScale, so the ramp starts slowly from the 0.064
        // set in SetSlow and quickens as it grows; reaching Ffast ends slow motion on every peer.
        if (setSlow)
        {
            if (!(Time.timeScale >= Ffast))
            {
                Time.timeScale += Time.timeScale * (Time.deltaTime * 3 * Ffast);
            }
            else
            {
                networkView.RPC("SetSlow", RPCMode.AllBuffered, false);
            }
        }
        else if (Time.timeScale != Ffast)
        {
            // Outside slow motion any difference from Ffast is applied at once, such as after
            // SetFast changes it.
            Time.timeScale = Ffast;
        }
        FEPS = 1f / Time.smoothDeltaTime;
    }

    /// <summary>
    /// Server bookkeeping: sends SetValsCl with 1 only to the new player and broadcasts the new
    /// count buffered so later joiners get it too.
    /// </summary>
    public virtual void OnPlayerConnected(NetworkPlayer player)
    {
        if (Network.isServer)
        {
            playerCount++;
            networkView.RPC("SetValsCl", player, 1);
            networkView.RPC("TellPCount", RPCMode.AllBuffered, playerCount);
        }
    }

    /// <summary>
    /// Removes the leaving player's group-0 buffered RPCs and network objects; the server then
    /// lowers and rebroadcasts the count.
    /// </summary>
    public virtual void OnPlayerDisconnected(NetworkPlayer player)
    {
        Network.RemoveRPCs(player, 0);
        Network.DestroyPlayerObjects(player);
        if (Network.isServer)
        {
            playerCount--;
            networkView.RPC("TellPCount", RPCMode.AllBuffered, playerCount);
        }
    }

    /// <summary>
    /// Closes the results sheet on the receiving peer.
    /// </summary>
    [RPC]
    public virtual void DestrGuiv()
    {
        Destroy(GameObject.Find("GUIv(Clone)"));
    }

    [RPC]
    public virtual void TellPCount(int X1)
    {
        playerCount = X1;
    }

    /// <summary>
    /// Places a beacon under the receiving peer's own mouse, half a unit beyond the camera's z,
    /// labelled "Beacon by: " plus X1; the label is parented to the beacon, so both disappear after
    /// 3 seconds.
    /// </summary>
    [RPC]
    public virtual void SetBeac(string X1)
    {
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, pZx.transform.position.z + 0.5f));
        GameObject beacon = (GameObject)UnityEngine.Object.Instantiate(
            (GameObject)Resources.Load("Targeter3", typeof(GameObject)), position, Quaternion.Euler(0f, 0f, 0f));
        helpObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("GUIhB", typeof(GameObject)),
            transform.position, Quaternion.Euler(0f, 0f, 0f));
        helpObject.transform.position = beacon.transform.position;
        helpObject.transform.parent = beacon.transform;
        helpObject.transform.localScale = helpObject.transform.localScale * 0.5f;
        ((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(
            "Beacon by: ", X1);
        if ((bool)beacon)
        {
            Destroy(beacon.gameObject, 3f);
        }
    }

    /// <summary>
    /// Adds X1 to clOILe and shows "X2 gave the X1 energy" at a quarter of screen height.
    /// </summary>
    [RPC]
    public virtual void SendEnergy(int X1, string X2)
    {
        clOILe = clOILe + X1;
        helpObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("GUIhB", typeof(GameObject)),
            transform.position, Quaternion.Euler(0f, 0f, 0f));
        helpObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 4, 12f));
        ((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text =
            RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(RuntimeServices.op_Addition(X2, " gave the "), X1), " energy");
    }

    [RPC]
    public virtual void SetValsCl(int X2)
    {
        clOILe = X2;
    }

    [RPC]
    public virtual void UpdateValsCl(int X1)
    {
        clOILe += X1;
    }

    /// <summary>
    /// Adds X1 to WaveCalled and plays note3 at 40 percent volume.
    /// </summary>
    [RPC]
    public virtual void WCalled(int X1)
    {
        WaveCalled += X1;
        audio.PlayOneShot(note3, 0.4f);
    }

    /// <summary>
    /// Lowers the live-creature count by X1; SlowUpdate's victory check reads the result.
    /// </summary>
    [RPC]
    public virtual void ToCOUNTX(int X1)
    {
        COUNTX -= X1;
    }

    [RPC]
    public virtual void ToClScores(int X1, int X2)
    {
        SCORES_EPoly += X1;
        SCORES_MOB += X2;
    }

    /// <summary>
    /// Adds X1 to SCORES_MON and stores it at once.
    /// </summary>
    [RPC]
    public virtual void ToClDollars(int X1)
    {
        SCORES_MON += X1;
        UnityEngine.PlayerPrefs.SetInt("SCORES_MON", SCORES_MON);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets SCORES_MON without storing it; SetUpgradePrice uses it to align every peer with the
    /// server.
    /// </summary>
    [RPC]
    public virtual void ToSCORES_MON(int X1)
    {
        SCORES_MON = X1;
    }

    /// <summary>
    /// Local call, not an RPC: subtracts a price from SCORES_MON and stores the new balance.
    /// </summary>
    public virtual void ToClDollarsBuy(int X1)
    {
        SCORES_MON -= X1;
        UnityEngine.PlayerPrefs.SetInt("SCORES_MON", SCORES_MON);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds the round's called waves, creeps and wins, recomputes the score as ceil(WaveCalled ×
    /// Wins × √Creeps ÷ (1 + Looses)) and stores all four; 10 waves, 2 wins, 100 creeps and 1 loss
    /// give ceil(10 × 2 × 10 ÷ 2) = 100.
    /// </summary>
    public virtual void ToClScoreStats(int X1, int X2, int X3, int X4)
    {
        SCORES_WaveCalled += X2;
        SCORES_Creeps += X3;
        SCORES_Wins += X4;
        SCORES_STATS =
            Mathf.CeilToInt(SCORES_WaveCalled * SCORES_Wins * Mathf.Sqrt(SCORES_Creeps) / (1 + SCORES_Looses));
        UnityEngine.PlayerPrefs.SetInt("SCORES_STATS", SCORES_STATS);
        UnityEngine.PlayerPrefs.SetInt("SCORES_WaveCalled", SCORES_WaveCalled);
        UnityEngine.PlayerPrefs.SetInt("SCORES_Creeps", SCORES_Creeps);
        UnityEngine.PlayerPrefs.SetInt("SCORES_Wins", SCORES_Wins);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Counts one loss; the next ToClScoreStats call divides by one plus this count.
    /// </summary>
    public virtual void ToClLoseStats(int X1)
    {
        SCORES_Looses++;
        UnityEngine.PlayerPrefs.SetInt("SCORES_Looses", SCORES_Looses);
    }

    /// <summary>
    /// Adds the thirteen deltas to the counters in the order R, G, B, Y, C, P, W, O and U1 to U5,
    /// which differs from the field order; only the server stores the new totals.
    /// </summary>
    [RPC]
    public virtual void SetUpgrades(int X1, int X2, int X3, int X4, int X5, int X6, int X7, int X8, int X9, int X10,
        int X11, int X12, int X13)
    {
        UGemR += X1;
        UGemG += X2;
        UGemB += X3;
        UGemY += X4;
        UGemC += X5;
        UGemP += X6;
        UGemW += X7;
        UGemO += X8;
        UGemU1 += X9;
        UGemU2 += X10;
        UGemU3 += X11;
        UGemU4 += X12;
        UGemU5 += X13;
        if (Network.isServer)
        {
            UnityEngine.PlayerPrefs.SetInt("UGemR", UGemR);
            UnityEngine.PlayerPrefs.SetInt("UGemG", UGemG);
            UnityEngine.PlayerPrefs.SetInt("UGemB", UGemB);
            UnityEngine.PlayerPrefs.SetInt("UGemY", UGemY);
            UnityEngine.PlayerPrefs.SetInt("UGemC", UGemC);
            UnityEngine.PlayerPrefs.SetInt("UGemP", UGemP);
            UnityEngine.PlayerPrefs.SetInt("UGemW", UGemW);
            UnityEngine.PlayerPrefs.SetInt("UGemO", UGemO);
            UnityEngine.PlayerPrefs.SetInt("UGemU1", UGemU1);
            UnityEngine.PlayerPrefs.SetInt("UGemU2", UGemU2);
            UnityEngine.PlayerPrefs.SetInt("UGemU3", UGemU3);
            UnityEngine.PlayerPrefs.SetInt("UGemU4", UGemU4);
            UnityEngine.PlayerPrefs.SetInt("UGemU5", UGemU5);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Absolute snapshot sent by SetLeveler: X1 to X8 go to the eight colour counters, X9 to X16 to
    /// B_up_1 to B_up_8, X17 to X20 to UGemU1 to UGemU4, X21 to X24 to B_up_9 to B_up_12, X25 to
    /// UGemU5 and X26 to B_up_13. Senders must keep this interleaved order.
    /// </summary>
    [RPC]
    public virtual void SetUpgradesS(int X1, int X2, int X3, int X4, int X5, int X6, int X7, int X8, int X9, int X10,
        int X11, int X12, int X13, int X14, int X15, int X16, int X17, int X18, int X19, int X20, int X21, int X22,
        int X23, int X24, int X25, int X26)
    {
        UGemR = X1;
        UGemG = X2;
        UGemB = X3;
        UGemY = X4;
        UGemC = X5;
        UGemP = X6;
        UGemW = X7;
        UGemO = X8;
        B_up_1 = X9;
        B_up_2 = X10;
        B_up_3 = X11;
        B_up_4 = X12;
        B_up_5 = X13;
        B_up_6 = X14;
        B_up_7 = X15;
        B_up_8 = X16;
        UGemU1 = X17;
        UGemU2 = X18;
        UGemU3 = X19;
        UGemU4 = X20;
        B_up_9 = X21;
        B_up_10 = X22;
        B_up_11 = X23;
        B_up_12 = X24;
        UGemU5 = X25;
        B_up_13 = X26;
        // The t copies mirror UGemU1 to UGemU4 as received here.
        UGemU1t = X17;
        UGemU2t = X18;
        UGemU3t = X19;
        UGemU4t = X20;
    }

    /// <summary>
    /// Adds X2 to the B_up field numbered X1, for X1 from 1 to 13; any other X1 changes no field.
    /// The server then stores all thirteen and rebroadcasts its SCORES_MON buffered, so every
    /// peer's balance matches the host's.
    /// </summary>
    [RPC]
    public virtual void SetUpgradePrice(int X1, int X2)
    {
        if (X1 == 1)
        {
            B_up_1 += X2;
        }

        if (X1 == 2)
        {
            B_up_2 += X2;
        }

        if (X1 == 3)
        {
            B_up_3 += X2;
        }

        if (X1 == 4)
        {
            B_up_4 += X2;
        }

        if (X1 == 5)
        {
            B_up_5 += X2;
        }

        if (X1 == 6)
        {
            B_up_6 += X2;
        }

        if (X1 == 7)
        {
            B_up_7 += X2;
        }

        if (X1 == 8)
        {
            B_up_8 += X2;
        }

        if (X1 == 9)
        {
            B_up_9 += X2;
        }

        if (X1 == 10)
        {
            B_up_10 += X2;
        }

        if (X1 == 11)
        {
            B_up_11 += X2;
        }

        if (X1 == 12)
        {
            B_up_12 += X2;
        }

        if (X1 == 13)
        {
            B_up_13 += X2;
        }

        // This branch runs on the server whatever X1 is.
        if (Network.isServer)
        {
            UnityEngine.PlayerPrefs.SetInt("B_up_1", B_up_1);
            UnityEngine.PlayerPrefs.SetInt("B_up_2", B_up_2);
            UnityEngine.PlayerPrefs.SetInt("B_up_3", B_up_3);
            UnityEngine.PlayerPrefs.SetInt("B_up_4", B_up_4);
            UnityEngine.PlayerPrefs.SetInt("B_up_5", B_up_5);
            UnityEngine.PlayerPrefs.SetInt("B_up_6", B_up_6);
            UnityEngine.PlayerPrefs.SetInt("B_up_7", B_up_7);
            UnityEngine.PlayerPrefs.SetInt("B_up_8", B_up_8);
            UnityEngine.PlayerPrefs.SetInt("B_up_9", B_up_9);
            UnityEngine.PlayerPrefs.SetInt("B_up_10", B_up_10);
            UnityEngine.PlayerPrefs.SetInt("B_up_11", B_up_11);
            UnityEngine.PlayerPrefs.SetInt("B_up_12", B_up_12);
            UnityEngine.PlayerPrefs.SetInt("B_up_13", B_up_13);
            networkView.RPC("ToSCORES_MON", RPCMode.AllBuffered, SCORES_MON);
        }
    }

    /// <summary>
    /// Adds X1 to clOILe; SlowUpdate sends ExtraOil through this every tick.
    /// </summary>
    [RPC]
    public virtual void ToClOile(int X1)
    {
        clOILe += X1;
    }

    /// <summary>
    /// Sets AcidS and passes it to the c component on child index 2 of the camera object;
    /// SlowUpdate sends the running value each second and 0 at the end.
    /// </summary>
    [RPC]
    public virtual void ToClAcidS(int X1)
    {
        AcidS = X1;
        ((c)pZx.transform.GetChild(2).gameObject.GetComponent(typeof(c))).Acid(X1);
    }

    /// <summary>
    /// Sets AcidR, passes it to the c component on child index 3 of the camera object and plays the
    /// Rain clip at 64 percent volume on each call.
    /// </summary>
    [RPC]
    public virtual void ToClAcidR(int X1)
    {
        AcidR = X1;
        ((c)pZx.transform.GetChild(3).gameObject.GetComponent(typeof(c))).Acid(X1);
        audio.PlayOneShot(Rain, 0.64f);
    }

    /// <summary>
    /// Unity calls this after every scene load; it reloads the stored scores, using the shown
    /// defaults for absent keys, and resets the colour values to 120, 120 and 100.
    /// </summary>
    public virtual void OnLevelWasLoaded()
    {
        SCORES_MON = UnityEngine.PlayerPrefs.GetInt("SCORES_MON", 0);
        SCORES_STATS = UnityEngine.PlayerPrefs.GetInt("SCORES_STATS", 0);
        SCORES_WaveCalled = UnityEngine.PlayerPrefs.GetInt("SCORES_WaveCalled", 0);
        SCORES_Creeps = UnityEngine.PlayerPrefs.GetInt("SCORES_Creeps", 0);
        SCORES_Wins = UnityEngine.PlayerPrefs.GetInt("SCORES_Wins", 0);
        SCORES_Looses = UnityEngine.PlayerPrefs.GetInt("SCORES_Looses", 0);
        SCORES_LEVEL = UnityEngine.PlayerPrefs.GetInt("SCORES_LEVEL", 1);
        SCORES_MONUP = UnityEngine.PlayerPrefs.GetInt("SCORES_MONUP", 30);
        SCORES_LEVELr = UnityEngine.PlayerPrefs.GetInt("SCORES_LEVELr", 1);
        bCr = 120f;
        bCg = 120f;
        bCb = 100f;
    }

    /// <summary>
    /// Restores a fresh profile: zeroes scores and counters, resets upgrade values, era and the map
    /// and achievement tables, writes a slot table whose only part sits in slot 0, and saves
    /// everything.
    /// </summary>
    public virtual void DataReset()
    {
        UnityEngine.PlayerPrefs.SetInt("SCORES_LEVEL", 1);
        UnityEngine.PlayerPrefs.SetInt("SCORES_LEVELr", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_STATS", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_WaveCalled", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_Creeps", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_Wins", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_Looses", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_MON", 0);
        UnityEngine.PlayerPrefs.SetInt("SCORES_MONUP", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemR", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemG", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemB", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemY", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemC", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemP", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemW", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemO", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemU1", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemU2", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemU3", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemU4", 0);
        UnityEngine.PlayerPrefs.SetInt("UGemU5", 0);
        UnityEngine.PlayerPrefs.SetInt("B_up_1", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_2", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_3", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_4", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_5", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_6", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_7", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_8", 1);
        UnityEngine.PlayerPrefs.SetInt("B_up_9", 120);
        UnityEngine.PlayerPrefs.SetInt("B_up_10", 180);
        UnityEngine.PlayerPrefs.SetInt("B_up_11", 90);
        UnityEngine.PlayerPrefs.SetInt("B_up_12", 60);
        UnityEngine.PlayerPrefs.SetInt("B_up_13", 10);
        UnityEngine.PlayerPrefs.SetInt("lCompl", 1);
        UnityEngine.PlayerPrefs.SetInt("GTimeseconds", 1);
        UnityEngine.PlayerPrefs.SetInt("GTimeEra", 1);
        UnityEngine.PlayerPrefs.SetFloat("PoWu", 1f);
        SMapA = new int[128];
        SMapA2 = new bool[128];
        SMapA3 = new bool[128];
        SMapA6 = new bool[128];
        SMapAGems = new int[13];
        DecorOBlim = new bool[128];
        ArrArchiev = new int[40];
        ArrArchievSub = new int[40];
        UnityEngine.PlayerPrefs.SetInt("gemTypeLim", 1);
        // Slot 0 holds a power-1 part with bonus type 1 at 0.06; since only rows 14 to 20 feed the
        // multipliers, it changes none of them while it stays in slot 0.
        partSlotsArray = new Array(new object[]
        {
            new float[] { 1, 0, 10, 1, 0.06f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }, new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f },
            new float[] { 0, 0, 0, 0, 0f, 0, 0f, 0, 0f }
        });
        SlotsArray.Save(partSlotsArray);
        PlayerPrefsX.SetBool("WDone", false);
        PlayerPrefsX.SetBool("seeUpgr", false);
        PlayerPrefsX.SetBool("seeTri", false);
        // Level 1 and levels 46 to 61 in steps of three start at 1; level 46 then draws models 0
        // to 3 in SetLeveler.
        SMapA[1] = 1;
        SMapA[46] = 1;
        SMapA[49] = 1;
        SMapA[52] = 1;
        SMapA[55] = 1;
        SMapA[58] = 1;
        SMapA[61] = 1;
        PlayerPrefsX.SetIntArray("SMapA", SMapA);
        PlayerPrefsX.SetBoolArray("SMapA2", SMapA2);
        PlayerPrefsX.SetBoolArray("SMapA3", SMapA3);
        PlayerPrefsX.SetBoolArray("SMapA6", SMapA6);
        PlayerPrefsX.SetBoolArray("DecorOBlim", DecorOBlim);
        PlayerPrefsX.SetIntArray("SMapAGems", SMapAGems);
        PlayerPrefsX.SetIntArray("ArrArchiev", ArrArchiev);
        PlayerPrefsX.SetIntArray("ArrArchievSub", ArrArchievSub);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets the network level prefix, loads scene 1, starts SetLeveler for the lobby (level 0)
    /// and sends every peer a buffered WinV with code 3 for level 0.
    /// </summary>
    public virtual void LoadLevel(int level)
    {
        lastLevelPrefix = 0;
        Network.SetLevelPrefix(0);
        Application.LoadLevel(1);
        StartCoroutine_Auto(SetLeveler(0));
        networkView.RPC("WinV", RPCMode.AllBuffered, 0, 3);
    }

    /// <summary>
    /// RPC coroutine that rebuilds the view on each peer: it swaps in a fresh Camera prefab, adds
    /// the map plane and counts Targeter objects in a level or removes the PlaneCloud objects in
    /// the lobby, then restarts SlowUpdate, starts the camera and adds the lobby hints.
    /// </summary>
    [RPC]
    public virtual IEnumerator SetLevelerC(int level)
    {
        // The old main camera is destroyed so that only the new one remains after this frame.
        pZx = GameObject.FindWithTag("MainCamera");
        if ((bool)pZx)
        {
            Destroy(pZx);
        }

        pZx = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Camera", typeof(GameObject)),
            new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 180f, 0f));
        // In a level, every GameObject named Targeter adds one to TiDsum.
        if (level > 0)
        {
            UnityEngine.Object.Instantiate((GameObject)Resources.Load("Maplane", typeof(GameObject)),
                new Vector3(0f, 0f, -0.48f), Quaternion.Euler(0f, 0f, 0f));
            int i = 0;
            GameObject[] allObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
            for (int count = allObjects.Length; i < count; i++)
            {
                if (allObjects[i].name == "Targeter")
                {
                    TiDsum++;
                }
            }
        }
        else
        {
            // PlaneCloud1 up to PlaneCloudN, with N equal to gemTypeLim, are removed where they
            // exist; gemTypeLim 3 checks three names.
            int cloudIndex = 1;
            while (cloudIndex <= gemTypeLim)
            {
                GameObject cloud = GameObject.Find(RuntimeServices.op_Addition("PlaneCloud", cloudIndex));
                if ((bool)cloud)
                {
                    UnityEngine.Object.Destroy(cloud);
                }

                cloudIndex++;
            }
        }

        // Has effect only on the server, which then re-sends every slot row.
        ECreaSlotsUpdate(true);
        // SlowUpdate is started by name so StopCoroutine can reach it; stopping first leaves a
        // single chain running.
        StopCoroutine("SlowUpdate");
        StartCoroutine("SlowUpdate");
        // Clients wait one frame before the camera starts.
        if (Network.isClient)
        {
            yield return null;
        }
        StartCoroutine_Auto(((MainCamera) pZx.GetComponent(typeof (MainCamera))).DoStart());
        if (level == 0 && (bool)GameObject.Find("L0(Clone)"))
        {
            // The GUIt panel appears only in the lobby, and only for the listed lCompl values or
            // once WDone is set.
            if (lCompl == 2 || lCompl == 4 || lCompl == 7 || lCompl == 9 || WDone)
            {
                GameObject GUIt = (GameObject)UnityEngine.Object.Instantiate(
                    (GameObject)Resources.Load("GUIt", typeof(GameObject)),
                    Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f,
                        pZx.transform.position.z - 3f)), transform.rotation);
                GUIt.transform.parent = pZx.transform;
            }
        }

        yield return null;
        // One frame later, h_plus markers are added above B_gui3_1 and B_gui3_2 for the set flags
        // when those buttons exist.
        if (seeUpgr)
        {
            GameObject btn1 = GameObject.Find("B_gui3_1");
            if ((bool)btn1)
            {
                GameObject hp1 = null;
                hp1 = (GameObject)UnityEngine.Object.Instantiate(
                    (GameObject)Resources.Load("h_plus", typeof(GameObject)),
                    btn1.transform.position + new Vector3(0f, 0.08f, 0.001f),
                    Quaternion.Euler(90f, 0f, 0f));
                hp1.transform.parent = btn1.transform;
                hp1.name = "h_plus1";
            }
        }

        if (seeTri)
        {
            GameObject btn2 = GameObject.Find("B_gui3_2");
            if ((bool)btn2)
            {
                GameObject hp2 = null;
                hp2 = (GameObject)UnityEngine.Object.Instantiate(
                    (GameObject)Resources.Load("h_plus", typeof(GameObject)),
                    btn2.transform.position + new Vector3(0f, 0.08f, 0.001f),
                    Quaternion.Euler(90f, 0f, 0f));
                hp2.transform.parent = btn2.transform;
                hp2.name = "h_plus2";
            }
        }
    }

    /// <summary>
    /// Server coroutine that builds a level: clears buffered RPCs in the lobby and non-Netw objects
    /// on every peer, loads stored upgrades, fills the wave tables, spawns the level and its decor,
    /// sets resources and timers, broadcasts the full state buffered so late joiners replay it, and
    /// ends with SetLevelerC.
    /// </summary>
    public virtual IEnumerator SetLeveler(int level)
    {
        // For level 0 the buffered RPCs of groups 0 and 1 are dropped first, so the buffered
        // SetClear and state RPCs below replace the previous level's buffer.
        SetClearRPC(level);
        yield return null;
        // Every peer, including later joiners, clears its scene before the new state arrives.
        networkView.RPC("SetClear", RPCMode.AllBuffered);
        // Counters default to 1 when absent, while DataReset writes 0 for each of them.
        UGemR = UnityEngine.PlayerPrefs.GetInt("UGemR", 1);
        UGemO = UnityEngine.PlayerPrefs.GetInt("UGemO", 1);
        UGemY = UnityEngine.PlayerPrefs.GetInt("UGemY", 1);
        UGemG = UnityEngine.PlayerPrefs.GetInt("UGemG", 1);
        UGemC = UnityEngine.PlayerPrefs.GetInt("UGemC", 1);
        UGemB = UnityEngine.PlayerPrefs.GetInt("UGemB", 1);
        UGemP = UnityEngine.PlayerPrefs.GetInt("UGemP", 1);
        UGemW = UnityEngine.PlayerPrefs.GetInt("UGemW", 1);
        UGemU1 = UnityEngine.PlayerPrefs.GetInt("UGemU1", 1);
        UGemU2 = UnityEngine.PlayerPrefs.GetInt("UGemU2", 1);
        UGemU3 = UnityEngine.PlayerPrefs.GetInt("UGemU3", 1);
        UGemU4 = UnityEngine.PlayerPrefs.GetInt("UGemU4", 1);
        UGemU5 = UnityEngine.PlayerPrefs.GetInt("UGemU5", 1);
        lCompl = UnityEngine.PlayerPrefs.GetInt("lCompl", 1);
        // Model range for the level runs from SMapA[level] - 1 up to round(SMapA[level] +
        // 0.09·level) - 1, capped at 8, with the top excluded; level 10 with SMapA 3 gives 2 up to
        // round(3.9) - 1 = 3, so every wave uses model 2.
        int seedIn = Mathf.RoundToInt(SMapA[level]) - 1;
        int seedTo;
        seedTo = Mathf.RoundToInt(SMapA[level] + level * 0.09f) - 1;
        if (seedTo > 8)
        {
            seedTo = 8;
        }

        int i = 0;
        while (i < 512)
        {
            // Wave types run from 1 to 7 + MODEDIF, so types of 10 or more, which make
            // single-creature waves below, appear only when MODEDIF is at least 3.
            ArrScenarUpdate[i] = UnityEngine.Random.Range(1, 8 + MODEDIF);
            ArrScenarUpdateModel[i] = UnityEngine.Random.Range(seedIn, seedTo);
            i++;
        }

        // A level above 0 uses the prefab named L plus the number; level 0 uses the lobby prefab.
        if (level > 0)
        {
            // Network-instantiated in group 0 so every peer receives it.
            LVL = (GameObject)Network.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("L", level).ToString()
                , typeof(GameObject)), new Vector3(0f, 0f, -0.46f), Quaternion.Euler(0f, 0f, 0f), 0);
            // Sent unbuffered to All, so only peers connected now get the map texture whitened.
            networkView.RPC("SetClearTex", RPCMode.All, LVL.name);
            // Decor per level: only the listed levels set a list, and each entry is spawned once,
            // so a repeated name means more of that creature.
            if (level == 2)
            {
                DecorOB = new string[16]
                {
                    "D_home", "D_tree2", "D_tree3", "D_tree2", "D_stone2", "D_stone3", "D_tree2", "D_tree2", "D_tree3",
                    "D_tree3", "D_tree3", "D_tree2", "D_tree3", "D_tree1", "D_tree2", "D_tree3"
                };
            }

            if (level == 3)
            {
                DecorOB = new string[10]
                    { "D_stone3", "D_tree2", "D_tree2", "D_tree2", "D_tree3", "D_tree3", "D_tree3", "D_tree1", "D_tree2", "D_tree3" };
            }

            if (level == 4)
            {
                DecorOB = new string[7] { "D_home", "D_rast1", "D_rast2", "D_rast3", "D_stone4", "D_stone5", "D_stone6" };
            }

            if (level == 5)
            {
                DecorOB = new string[5] { "D_tree2", "D_stone1", "D_stone2", "D_stone3", "D_stone4" };
            }

            if (level == 6)
            {
                DecorOB = new string[10]
                    { "D_decor14", "D_tree1", "D_stone5", "D_stone7", "D_stone8", "D_stone9", "D_home", "D_decor14", "D_rast2", "D_rast3" };
            }

            if (level == 7)
            {
                DecorOB = new string[6] { "D_home", "D_bhzrd", "D_tree2", "D_tree2", "D_tree2", "D_tree3" };
            }

            if (level == 8)
            {
                DecorOB = new string[4] { "D_tree2", "D_tree1", "D_rast7", "D_rast4" };
            }

            if (level == 9)
            {
                DecorOB = new string[12]
                {
                    "D_bhzrd", "D_tree2", "D_tree3", "D_tree2", "D_tree3", "D_tree3", "D_tree2", "D_tree3", "D_tree2", "D_tree2",
                    "D_tree3", "D_tree3"
                };
            }

            if (level == 10)
            {
                DecorOB = new string[3] { "D_tree1", "D_tree1", "D_tree1" };
            }

            if (level == 11)
            {
                DecorOB = new string[3] { "D_tree1", "D_tree2", "D_tree2" };
            }

            if (level == 12)
            {
                DecorOB = new string[3] { "D_tree1", "D_tree2", "D_tree3" };
            }

            if (level == 13)
            {
                DecorOB = new string[9]
                    { "D_tree2", "D_tree2", "D_tree3", "D_rast4", "D_stone4", "D_stone6", "D_stone8", "D_stone9", "D_stone3" };
            }

            if (level == 14)
            {
                DecorOB = new string[8]
                {
                    "D_tree2", "D_tree1", "D_rast7", "D_stone1", "D_stone2", "D_stone3", "D_stone4", "D_stone5"
                };
            }

            if (level == 15)
            {
                DecorOB = new string[8]
                {
                    "D_tree3", "D_bhzrd", "D_bhzrd", "D_stone5", "D_stone6", "D_stone7", "D_stone8", "D_stone9"
                };
            }

            if (level == 16)
            {
                DecorOB = new string[2] { "D_tree1", "D_tomb2" };
            }

            if (level == 17)
            {
                DecorOB = new string[3] { "D_tree2", "D_tree2", "D_tree1" };
            }

            if (level == 18)
            {
                DecorOB = new string[3] { "D_bhzrd2", "D_bhzrd", "D_build12" };
            }

            if (level == 21)
            {
                DecorOB = new string[7] { "D_bhzrd2", "D_bhzrd", "D_bhzrd2", "D_bhzrd", "D_bhzrd2", "D_bhzrd", "D_bhzrd" };
            }

            if (level == 23)
            {
                DecorOB = new string[12]
                {
                    "D_stone2", "D_stone3", "D_stone4", "D_stone5", "D_stone6", "D_stone7", "D_stone8", "D_stone9",
                    "D_stone10", "D_stone11", "D_stone12", "D_stone13"
                };
            }

            if (level == 24)
            {
                DecorOB = new string[4] { "D_stone7", "D_stone8", "D_stone9", "D_stone10" };
            }

            if (level == 26)
            {
                DecorOB = new string[16]
                {
                    "D_tree3", "D_tree3", "D_tree3", "D_stone5", "D_stone6", "D_stone7", "D_stone8", "D_stone9", "D_tree2",
                    "D_rast1", "D_rast2", "D_rast3", "D_rast4", "D_rast5", "D_rast6", "D_rast7"
                };
            }

            if (level == 28)
            {
                DecorOB = new string[1] { "D_tree2" };
            }

            if (level == 33)
            {
                DecorOB = new string[]
                {
                    "D_bhzrd2", "D_bhzrd2", "D_bhzrd2", "D_bhzrd2", "D_bhzrd2", "D_bhzrd2", "D_bhzrd", "D_bhzrd", "D_bhzrd",
                    "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd",
                    "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd", "D_bhzrd"
                };
            }

            if (level == 39)
            {
                DecorOB = new string[3] { "D_bhzrd", "D_bhzrd", "D_bhzrd" };
            }

            if (level == 40)
            {
                DecorOB = new string[13]
                {
                    "D_stone4", "D_tree1", "D_stone2", "D_stone6", "D_stone7", "D_stone8", "D_stone9", "D_stone9", "D_stone9",
                    "D_stone10", "D_stone11", "D_stone11", "D_stone3"
                };
            }

            if (level == 41)
            {
                DecorOB = new string[11]
                    { "D_stone3", "D_stone3", "D_stone3", "D_stone3", "D_stone3", "D_stone3", "D_stone3", "D_stone3", "D_stone10", "D_stone10", "D_stone3" };
            }

            if (level == 42)
            {
                DecorOB = new string[14]
                {
                    "D_stone3", "D_tree3", "D_stone3", "D_stone2", "D_stone3", "D_stone3", "D_stone4", "D_stone3", "D_tree1",
                    "D_tree1", "D_stone3", "D_tree1", "D_stone3", "D_stone3"
                };
            }

            if (level == 43)
            {
                DecorOB = new string[14]
                {
                    "D_tree2", "D_tree3", "D_stone3", "D_stone2", "D_stone3", "D_tree2", "D_stone1", "D_tree1", "D_tree1",
                    "D_stone2", "D_tree3", "D_stone11", "D_stone12", "D_stone13"
                };
            }

            if (level == 44)
            {
                DecorOB = new string[9]
                    { "D_tree2", "D_tree3", "D_tree2", "D_stone2", "D_stone3", "D_tree2", "D_stone3", "D_stone14", "D_stone3" };
            }

            transform.FindChild("mus1").audio.volume = MusVolume;
            transform.FindChild("mus2").audio.volume = MusVolume;
            int decorIndex = 0;
            string[] decor = DecorOB;
            for (int decorCount = decor.Length; decorIndex < decorCount; decorIndex++)
            {
                // Each decor creature lands at a random point with x and y from -5 to 5, at z
                // -0.48, with a random whole-degree spin.
                CREATURE = (GameObject)Network.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("Creatures/", decor[decorIndex])
                    , typeof(GameObject)), new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), -0.48f),
                    Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360)), 0);
            }

            // Emptied so the next level spawns no decor unless it sets its own list.
            DecorOB = new string[0];
            DecorOBlim = PlayerPrefsX.GetBoolArray("DecorOBlim");
        }
        else
        {
            // The lobby ends slow motion and plays music at 16 percent of MusVolume.
            LVL = (GameObject)Network.Instantiate((GameObject)Resources.Load("L0", typeof(GameObject)), new Vector3(0f, 0f, 1.24f),
                Quaternion.Euler(0f, 0f, 0f), 0);
            networkView.RPC("SetSlow", RPCMode.All, false);
            transform.FindChild("mus1").audio.volume = 0.16f * MusVolume;
            transform.FindChild("mus2").audio.volume = 0.16f * MusVolume;
        }

        UnityEngine.PlayerPrefs.SetInt("GTimeseconds", GTimeseconds);
        UnityEngine.PlayerPrefs.SetInt("GTimeEra", GTimeEra);
        // OIL adds the balance to OILtemp, and clOILe takes back just the OILtemp part scaled by
        // Impro_enb and truncated: OILtemp 200 with Impro_enb 1.15 gives 230.
        OIL = OILtemp + SCORES_MON;
        clOILe = (int) ((OIL - SCORES_MON) * Impro_enb);
        // A higher Impro_tow lowers this value: 1.25 gives (int)(100 / 1.25) = 80.
        HTowerP = (int) (100 / Impro_tow);
        HTowerP1 = 800;
        HTowerP2 = 800;
        HTowerP3 = 800;
        HTowerP4 = 100;
        HGemP = 100;
        HGemC = 100;
        TIMER = 0;
        // The first spawn comes after 30 ticks, 60 on level 1; later gaps come from b_SPAWNTIMER
        // in SlowUpdate.
        SPAWNTIMER = 30;
        if (level == 1)
        {
            SPAWNTIMER *= 2;
        }

        // Level 19 triples the base to 48, level 61 doubles it to 32 and level 62 raises it to
        // 1600, which makes SlowUpdate's gap (int)(1600 × 0.36) = 576 ticks plus a small WAVE
        // term.
        b_SPAWNTIMER = 16;
        if (level == 19)
        {
            b_SPAWNTIMER *= 3;
        }

        if (level == 61)
        {
            b_SPAWNTIMER *= 2;
        }

        if (level == 62)
        {
            b_SPAWNTIMER *= 100;
        }

        AcidShift = 2;
        WAVE = 0;
        Towbuilded = false;
        HGemCac = 0;
        DKondrac = 0;
        DGrebesac = 0;
        Barexplac = 0;
        Atanac = 0;
        Doggac = 0;
        Generac = 0;
        TiDsum = 0;
        Dragoac = 0;
        GWormac = 0;
        Basedac = false;
        // All state goes out buffered so peers joining mid-level replay it in order.
        networkView.RPC("SetValsCl", RPCMode.AllBuffered, clOILe);
        // SetIt's 26th value, ceil(gemTypeLim·Impro_sun²), becomes ExtraOil and its 27th,
        // gemTypeLim·0.72·Impro_amo, ExtraArmor; gemTypeLim 3 with Impro_sun 1.1 gives ceil(3.63)
        // = 4. The 19th to 23rd values reset the score, acid, wave-called, count and timer fields
        // on receipt.
        networkView.RPC("SetIt", RPCMode.AllBuffered, OIL, OIL, WAVE, DIFICULTYLEVEL, WAVETYPE, WAVEm, COUNT, level,
            cAvalR, cAvalG, cAvalB, cAvalY, cAvalC, cAvalP, cAvalW, HTowerP, HGemP, HGemC, 0, 0f, 0, 0, 0, 0, 0, Mathf.CeilToInt(gemTypeLim * (Impro_sun * Impro_sun)),
            gemTypeLim * 0.72f * Impro_amo, SCORES_MON, 1, HTowerP1, HTowerP2, HTowerP3, HTowerP4, WAVETYPEMODEL, gemTypeLim,
            lCompl, cAvalN, cAvalO, cAvalM, GTimeseconds, GTimeEra, cAvalL, cAvalS, cAvalE);
        // Argument order must match SetUpgradesS's interleaved layout.
        networkView.RPC("SetUpgradesS", RPCMode.AllBuffered, UGemR, UGemG, UGemB, UGemY, UGemC, UGemP, UGemW, UGemO, B_up_1, B_up_2, B_up_3, B_up_4, B_up_5,
            B_up_6, B_up_7, B_up_8, UGemU1, UGemU2, UGemU3, UGemU4, B_up_9, B_up_10, B_up_11, B_up_12, UGemU5, B_up_13);
        networkView.RPC("SetFast", RPCMode.AllBuffered, false);
        networkView.RPC("SetImprov", RPCMode.AllBuffered, Impro_dmx, Impro_tow, Impro_pol, Impro_evl, Impro_dba, Impro_sun,
            Impro_rep, Impro_amo, Impro_acr, Impro_acs, Impro_enb, Impro_dwr, Impro_dmu, Impro_dsn, Impro_dbi, Impro_dwo, Impro_dzo, Impro_swa, Impro_ens);
        // Fills waves 1 to WAVEm; the tables are complete before SetLevelerC restarts SlowUpdate.
        int wave = 1;
        while (wave <= WAVEm)
        {
            float healthFactor = 1f;
            WAVETYPE = ArrScenarUpdate[wave];
            WAVETYPEMODEL = ArrScenarUpdateModel[wave];
            // WTYPE runs from 0 to 9 + GTimeEra; 0 and 1 make a single weak creature here and
            // start an acid counter in SlowUpdate, while anything higher makes a normal wave.
            WTYPE = UnityEngine.Random.Range(0, 10 + GTimeEra);
            if (WTYPE > 1)
            {
                if (WAVETYPE < 10)
                {
                    // wave / WAVETYPE is integer division: wave 7, type 3, countX 1 and model 2
                    // give 2 + 2 = 4.
                    COUNT = Mathf.CeilToInt(wave / WAVETYPE * countX / 1 + WAVETYPEMODEL);
                }
                else
                {
                    COUNT = 1;
                }

                if (COUNT == 0)
                {
                    COUNT = 1;
                }

                // Types below 4 get half as many again, truncated (4 becomes 6), with health
                // scaled by 0.6 / Impro_swa.
                if (WAVETYPE < 4)
                {
                    COUNT = (int) (COUNT * 1.5f);
                    healthFactor = 0.6f / Impro_swa;
                }

                if (WAVETYPE == 7)
                {
                    healthFactor = 2f;
                }

                if (WAVETYPE == 9)
                {
                    healthFactor = 2f;
                }

                if (WAVETYPE == 10)
                {
                    healthFactor = 3f;
                }

                // Continuing the example with LEVEL 10, difficulty 1 and Impro_swa 1: ceil(0.6 ×
                // 5.208 × 0.669) = 3.
                HealF = Mathf.CeilToInt(healthFactor * (wave * (WAVETYPE * 0.248f)) * (LEVEL * 0.084f * (DIFICULTYLEVEL * 0.796f)));
                // Same example: ceil(√2.1 raised to 0.78) = ceil(1.335) = 2 armor.
                ArmoF = Mathf.CeilToInt(Mathf.Pow(Mathf.Sqrt(wave * WAVETYPE * 0.1f), WAVETYPE * 0.26f));
            }
            else
            {
                // Single-creature branch: type and model 1, no armor, and a tenth of the health
                // value left by the previous wave.
                COUNT = 1;
                ArmoF = 0;
                WAVETYPE = 1;
                WAVETYPEMODEL = 1;
                HealF *= 0.1f;
            }

            ArrWTYPE[wave] = WTYPE;
            ArrCount[wave] = COUNT;
            ArrARMOR[wave] = ArmoF;
            ArrType[wave] = WAVETYPE;
            ArrTypeModel[wave] = WAVETYPEMODEL;
            // The model raises health: 3 with model 2 gives (int)(3 + 3 × 2 × 1.26) = 10.
            ArrHEALTH[wave] = (int) (HealF + HealF * WAVETYPEMODEL * 1.26f);
            wave++;
        }

        // Clears the previous result before the camera step so the new round isn't treated as won.
        WON = 0;
        COUNT = 1;
        networkView.RPC("SetLevelerC", RPCMode.AllBuffered, LEVEL);
    }

    /// <summary>
    /// Receives the nineteen multipliers in declaration order, as sent by SetLeveler.
    /// </summary>
    [RPC]
    public virtual void SetImprov(float X1, float X2, float X3, float X4, float X5, float X6, float X7, float X8,
        float X9, float X10, float X11, float X12, float X13, float X14, float X15, float X16, float X17, float X18,
        float X19)
    {
        Impro_dmx = X1;
        Impro_tow = X2;
        Impro_pol = X3;
        Impro_evl = X4;
        Impro_dba = X5;
        Impro_sun = X6;
        Impro_rep = X7;
        Impro_amo = X8;
        Impro_acr = X9;
        Impro_acs = X10;
        Impro_enb = X11;
        Impro_dwr = X12;
        Impro_dmu = X13;
        Impro_dsn = X14;
        Impro_dbi = X15;
        Impro_dwo = X16;
        Impro_dzo = X17;
        Impro_swa = X18;
        Impro_ens = X19;
    }

    /// <summary>
    /// Paints a 768 by 768 pixel area of the named object's main texture white and uploads it with
    /// Apply; the named object must exist and its texture must be readable.
    /// </summary>
    [RPC]
    public virtual void SetClearTex(string X1)
    {
        GameObject levelObject = GameObject.Find(X1);
        tex = (Texture2D)levelObject.renderer.material.mainTexture;
        for (int i = 0; i < 768; i++)
        {
            for (int j = 0; j < 768; j++)
            {
                tex.SetPixel(j, i, Color.white);
            }
        }

        tex.Apply();
    }

    /// <summary>
    /// Only level 0 clears; dropping groups 0 and 1 also removes this object's buffered RPCs.
    /// </summary>
    [RPC]
    public virtual void SetClearRPC(int X1)
    {
        if (X1 == 0)
        {
            print("rpc data cleared ");
            Network.RemoveRPCsInGroup(0);
            Network.RemoveRPCsInGroup(1);
        }
    }

    /// <summary>
    /// Clears the scene on each peer: every object not tagged Netw is destroyed, and the server
    /// removes networked ones with their buffered RPCs; clients then add a Camera_fix object.
    /// </summary>
    [RPC]
    public virtual void SetClear()
    {
        int i = 0;
        GameObject[] allObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        for (int count = allObjects.Length; i < count; i++)
        {
            if (!(allObjects[i].tag == "Netw"))
            {
                if (Network.isServer)
                {
                    if ((bool)(NetworkView)allObjects[i].GetComponent(typeof(NetworkView)))
                    {
                        Network.Destroy(allObjects[i]);
                        Network.RemoveRPCs(allObjects[i].networkView.viewID);
                    }
                    else
                    {
                        Destroy(allObjects[i]);
                    }
                }
                else
                {
                    Destroy(allObjects[i]);
                }
            }
        }

        if (Network.isClient)
        {
            UnityEngine.Object.Instantiate((GameObject)Resources.Load("Camera_fix", typeof(GameObject)), transform.position,
                transform.rotation);
        }
    }

    /// <summary>
    /// Closes the chat log and logs the reason; on a client it also shows result code 5.
    /// </summary>
    public virtual void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        CHato.LOGCLOSE();
        if (Network.isServer)
            Debug.Log("Local server connection disconnected");
        else
        {
            if (info == NetworkDisconnection.LostConnection)
                Debug.Log("Lost connection to the server");
            else
                Debug.Log("Successfully diconnected from the server");

            networkView.RPC("WinV", RPCMode.All, 0, 5);
        }
    }

    /// <summary>
    /// Maps a family X1 (0 to 7 or 10) and a tier X2 from 1 to 10 to a display name; any other pair
    /// returns null.
    /// </summary>
    public virtual string GetTypename(int X1, int X2)
    {
        string result = null;
        if (X1 == 0)
        {
            if (X2 == 1)
            {
                result = "Gymnopy";
            }

            if (X2 == 2)
            {
                result = "Galerina";
            }

            if (X2 == 3)
            {
                result = "Lepiota";
            }

            if (X2 == 4)
            {
                result = "Entoloma";
            }

            if (X2 == 5)
            {
                result = "Luteus";
            }

            if (X2 == 6)
            {
                result = "Cortinary";
            }

            if (X2 == 7)
            {
                result = "Gyromitra";
            }

            if (X2 == 8)
            {
                result = "Milkmushr";
            }

            if (X2 == 9)
            {
                result = "Chantere";
            }

            if (X2 == 10)
            {
                result = "Muscaria";
            }
        }

        if (X1 == 1)
        {
            if (X2 == 1)
            {
                result = "Rotifer";
            }

            if (X2 == 2)
            {
                result = "Mollus";
            }

            if (X2 == 3)
            {
                result = "Sepia";
            }

            if (X2 == 4)
            {
                result = "Scallop";
            }

            if (X2 == 5)
            {
                result = "Truncatul";
            }

            if (X2 == 6)
            {
                result = "Sponger";
            }

            if (X2 == 7)
            {
                result = "Priapul";
            }

            if (X2 == 8)
            {
                result = "Eiseny";
            }

            if (X2 == 9)
            {
                result = "Leech";
            }

            if (X2 == 10)
            {
                result = "Urechis";
            }
        }

        if (X1 == 2)
        {
            if (X2 == 1)
            {
                result = "Larva";
            }

            if (X2 == 2)
            {
                result = "Needle";
            }

            if (X2 == 3)
            {
                result = "Shrimp";
            }

            if (X2 == 4)
            {
                result = "Slug";
            }

            if (X2 == 5)
            {
                result = "Cleahelena";
            }

            if (X2 == 6)
            {
                result = "Fulica";
            }

            if (X2 == 7)
            {
                result = "Physidae";
            }

            if (X2 == 8)
            {
                result = "Applsnail";
            }

            if (X2 == 9)
            {
                result = "Marginata";
            }

            if (X2 == 10)
            {
                result = "Helix";
            }
        }

        if (X1 == 3)
        {
            if (X2 == 1)
            {
                result = "Echinoc";
            }

            if (X2 == 2)
            {
                result = "Cercaria";
            }

            if (X2 == 3)
            {
                result = "Nematod";
            }

            if (X2 == 4)
            {
                result = "Turbellar";
            }

            if (X2 == 5)
            {
                result = "Hetopter";
            }

            if (X2 == 6)
            {
                result = "Onymorph";
            }

            if (X2 == 7)
            {
                result = "Gyrocot";
            }

            if (X2 == 8)
            {
                result = "Flat";
            }

            if (X2 == 9)
            {
                result = "Cestoid";
            }

            if (X2 == 10)
            {
                result = "Digenea";
            }
        }

        if (X1 == 4)
        {
            if (X2 == 1)
            {
                result = "Saprophy";
            }

            if (X2 == 2)
            {
                result = "Yeast";
            }

            if (X2 == 3)
            {
                result = "Phthora";
            }

            if (X2 == 4)
            {
                result = "Ergot";
            }

            if (X2 == 5)
            {
                result = "Penicill";
            }

            if (X2 == 6)
            {
                result = "Polypore";
            }

            if (X2 == 7)
            {
                result = "Syzygit";
            }

            if (X2 == 8)
            {
                result = "Pholiota";
            }

            if (X2 == 9)
            {
                result = "Fuligo";
            }

            if (X2 == 10)
            {
                result = "Mycosis";
            }
        }

        if (X1 == 5)
        {
            if (X2 == 1)
            {
                result = "Chicky";
            }

            if (X2 == 2)
            {
                result = "Sparrow";
            }

            if (X2 == 3)
            {
                result = "Chicken";
            }

            if (X2 == 4)
            {
                result = "Canary";
            }

            if (X2 == 5)
            {
                result = "Pigeon";
            }

            if (X2 == 6)
            {
                result = "Pecker";
            }

            if (X2 == 7)
            {
                result = "Hen";
            }

            if (X2 == 8)
            {
                result = "Parrot";
            }

            if (X2 == 9)
            {
                result = "Cock";
            }

            if (X2 == 10)
            {
                result = "Owl";
            }
        }

        if (X1 == 6)
        {
            if (X2 == 1)
            {
                result = "Puppy";
            }

            if (X2 == 2)
            {
                result = "Shawarma";
            }

            if (X2 == 3)
            {
                result = "Chihua";
            }

            if (X2 == 4)
            {
                result = "Barking";
            }

            if (X2 == 5)
            {
                result = "Mongrel";
            }

            if (X2 == 6)
            {
                result = "Huskie";
            }

            if (X2 == 7)
            {
                result = "Wolf";
            }

            if (X2 == 8)
            {
                result = "Toothy";
            }

            if (X2 == 9)
            {
                result = "Mad";
            }

            if (X2 == 10)
            {
                result = "N.E.";
            }
        }

        if (X1 == 7)
        {
            if (X2 == 1)
            {
                result = "Skinny";
            }

            if (X2 == 2)
            {
                result = "Skin";
            }

            if (X2 == 3)
            {
                result = "Infective";
            }

            if (X2 == 4)
            {
                result = "Ghoul";
            }

            if (X2 == 5)
            {
                result = "Undead";
            }

            if (X2 == 6)
            {
                result = "Butcher";
            }

            if (X2 == 7)
            {
                result = "Sinner";
            }

            if (X2 == 8)
            {
                result = "Freak";
            }

            if (X2 == 9)
            {
                result = "Suillus";
            }

            if (X2 == 10)
            {
                result = "Masonory";
            }
        }

        if (X1 == 10)
        {
            if (X2 == 1)
            {
                result = "Dragonfly XS";
            }

            if (X2 == 2)
            {
                result = "Dragonfly S";
            }

            if (X2 == 3)
            {
                result = "Dragonfly E";
            }

            if (X2 == 4)
            {
                result = "Dragonfly X";
            }

            if (X2 == 5)
            {
                result = "Dragonfly XX";
            }

            if (X2 == 6)
            {
                result = "Dragonfly XL";
            }

            if (X2 == 7)
            {
                result = "Dragonfly XXL";
            }

            if (X2 == 8)
            {
                result = "Dragonfly";
            }

            if (X2 == 9)
            {
                result = "Dragonfly";
            }

            if (X2 == 10)
            {
                result = "Dragonfly";
            }
        }

        return result;
    }

    /// <summary>
    /// Jumps to the last wave: SPAWNTIMER becomes X1 and both WAVEm and WAVE become X2, so
    /// SlowUpdate spawns nothing more and waits for the remaining creatures.
    /// </summary>
    [RPC]
    public virtual void EarlyComplete(int X1, int X2)
    {
        SPAWNTIMER = X1;
        WAVEm = X2;
        WAVE = WAVEm;
    }

    /// <summary>
    /// One-second tick driven by the server. Each run schedules the next before doing its work, so
    /// the chain goes on until the level is 0, the game is paused or StopCoroutine ends it. On the
    /// server it advances timers, pays ExtraOil, runs the acid counters, spawns the next wave,
    /// raises the era and checks for loss or victory.
    /// </summary>
    public virtual IEnumerator SlowUpdate()
    {
        if (LEVEL > 0 && gPause != true)
        {
            yield return new WaitForSeconds(1f);
            // Started by name so setPause, SetLevelerC and the end checks below can stop it.
            StartCoroutine("SlowUpdate");
            // Clients keep the chain running but only the server does the work.
            if (Network.isServer)
            {
                TIMER++;
                SPAWNTIMER--;
                networkView.RPC("ToClOile", RPCMode.All, ExtraOil);
                if (AcidR > 0)
                {
                    networkView.RPC("ToClAcidR", RPCMode.All, AcidR);
                    AcidR += 1;
                    // A counter ends once it exceeds 18 + AcidShift + 2·GTimeEra; with AcidShift 4
                    // and era 1 that is once it passes 24. The final 0 is buffered so joiners see
                    // the effect off.
                    if (AcidR > 18 + AcidShift + GTimeEra * 2)
                    {
                        networkView.RPC("ToClAcidR", RPCMode.AllBuffered, 0);
                    }
                }

                if (AcidS > 0)
                {
                    networkView.RPC("ToClAcidS", RPCMode.All, AcidS);
                    AcidS += 1;
                    // This counter's limit is two higher than AcidR's.
                    if (AcidS > 20 + AcidShift + GTimeEra * 2)
                    {
                        networkView.RPC("ToClAcidS", RPCMode.AllBuffered, 0);
                    }
                }

                // A wave spawns once SPAWNTIMER is below zero and waves remain.
                if (SPAWNTIMER < 0 && WAVE != WAVEm)
                {
                    // Spawn point is chosen at random among objects tagged Maslyatnya.
                    GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("Maslyatnya");
                    if (spawnPoints.Length > 0)
                    {
                        Vb_sPos = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
                    }
                    else
                    {
                        Vb_sPos = gameObject;
                    }

                    if (Vb_sPos == null)
                    {
                        Vb_sPos = spawnPoints[0];
                    }

                    En_Spawn En_SpawnS = (En_Spawn)Vb_sPos.GetComponent(typeof(En_Spawn));
                    sSpawn = (GameObject)Network.Instantiate((GameObject)Resources.Load("V_spawn", typeof(GameObject)),
                        Vb_sPos.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
                    if ((bool)sSpawn)
                    {
                        // Chance of a dragonfly is 1 in (80 - LEVEL): 1 in 70 on level 10.
                        if (UnityEngine.Random.Range(0, 80 - LEVEL) == 0)
                        {
                            SpawnDragonfly(sSpawn, 1);
                        }

                        // One wave in nine on average also scatters a creature from DecorL.
                        if (UnityEngine.Random.Range(0, 9) == 0)
                        {
                            Network.Instantiate(
                                (GameObject)Resources.Load(RuntimeServices.op_Addition("Creatures/",
                                        DecorL[UnityEngine.Random.Range(0, DecorL.Length)]),
                                    typeof(GameObject)),
                                new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), -0.48f),
                                Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360)), 0);
                        }

                        sSpawnS = (En_Spawn)sSpawn.GetComponent(typeof(En_Spawn));
                        sSpawnS.TiD = En_SpawnS.TiD;
                        // Next gap uses WAVE before it rises: base 16 and WAVE 5 give (int)(5.76 +
                        // 0.3) = 6 ticks.
                        SPAWNTIMER = (int) (b_SPAWNTIMER * 0.36f + WAVE * 0.06f);
                        WAVE++;
                        GameObject waveObject = GameObject.Find("B_wave");
                        B_wave bwScript;
                        if ((bool)waveObject)
                        {
                            bwScript = (B_wave)waveObject.GetComponent(typeof(B_wave));
                        }
                        else
                        {
                            bwScript = null;
                        }

                        if (bwScript != null)
                        {
                            // Each wave speeds up the B_wave object by 0.004.
                            bwScript.spd += 0.004f;
                        }
                        COUNT = ArrCount[WAVE];
                        HealF = ArrHEALTH[WAVE];
                        ArmoF = ArrARMOR[WAVE];
                        WAVETYPE = ArrType[WAVE];
                        WAVETYPEMODEL = ArrTypeModel[WAVE];
                        WTYPE = ArrWTYPE[WAVE];
                        // WTYPE 0 starts the AcidR counter and 1 the AcidS counter, each doubling
                        // AcidShift.
                        if (WTYPE == 0)
                        {
                            AcidR = 1;
                            AcidShift = AcidShift + AcidShift;
                        }

                        if (WTYPE == 1)
                        {
                            AcidS = 1;
                            AcidShift = AcidShift + AcidShift;
                        }

                        sSpawnS.sCount = COUNT;
                        sSpawnS.HEALTH = HealF;
                        sSpawnS.ARMOR = ArmoF;
                        sSpawnS.Type = WAVETYPE;
                        sSpawnS.TypeModel = WAVETYPEMODEL;
                        sSpawnS.Level = WAVE;
                        // Spawn delay is 0.04 × type × a random 2 to 11, so type 3 gives 0.24 to
                        // 1.32.
                        sSpawnS.sDelay = 0.04f * (WAVETYPE * UnityEngine.Random.Range(2, 12));
                        // WaveN adds COUNT to COUNTX on every peer.
                        networkView.RPC("WaveN", RPCMode.All, WAVE, WAVETYPE, COUNT, WAVETYPEMODEL);
                        StartCoroutine_Auto(sSpawnS.CloneSelf());
                    }

                    int waveIndex = 1;
                    while (waveIndex <= WAVE)
                    {
                        GameObject waveMarker = GameObject.Find(RuntimeServices.op_Addition("B_wave", WAVE));
                        if ((bool)waveMarker)
                        {
                            B_wave2 waveMarkerS = (B_wave2)waveMarker.GetComponent(typeof(B_wave2));
                            waveMarkerS.TakeIt();
                            break;
                        }

                        waveIndex++;
                    }
                }

                // Pushes the timers to every peer, whose handler also adds one second to
                // GTimeseconds.
                networkView.RPC("SetUpdTimer", RPCMode.All, TIMER, WAVE, SPAWNTIMER, COUNTX, 1);
                // Era threshold is 1080 seconds times the current era: 1080 for era 1, 2160 for
                // era 2.
                if (GTimeseconds >= (GTimeEra + GTimeEra + GTimeEra) * 360)
                {
                    GTimeEra++;
                    networkView.RPC("SetGlobalTime", RPCMode.All, GTimeseconds, GTimeEra);
                }

                // Loss: a negative OIL ends the round with code 2, stops the tick and resets
                // speed.
                if (OIL < 0)
                {
                    networkView.RPC("WinV", RPCMode.AllBuffered, 0, 2);
                    StopCoroutine("SlowUpdate");
                    networkView.RPC("SetFast", RPCMode.All, false);
                    networkView.RPC("SetSlow", RPCMode.All, false);
                }

                // Victory needs the last wave spawned, the live count at zero or below and no
                // V_mob(Clone) left; it waits 2 seconds before sending result code 1.
                if (WAVE == WAVEm && COUNTX <= 0)
                {
                    GameObject mob = GameObject.Find("V_mob(Clone)");
                    if (!mob)
                    {
                        networkView.RPC("SetFast", RPCMode.All, false);
                        networkView.RPC("SetSlow", RPCMode.All, false);
                        yield return new WaitForSeconds(2f);
                        networkView.RPC("WinV", RPCMode.AllBuffered, 0, 1);
                        StopCoroutine("SlowUpdate");
                    }
                }
            }
        }

    }

    /// <summary>
    /// Network-instantiates X2 dragonflies at X1's position, each with a random size from 1 to 7;
    /// stats scale with size, WAVE and GTimeEra. Size 2 in era 1 sends 86 as the first value and
    /// 1.75 / 0.8 = 2.1875 as the last.
    /// </summary>
    public virtual void SpawnDragonfly(GameObject X1, int X2)
    {
        for (int i = 0; i < X2; i++)
        {
            GameObject dragonfly = (GameObject)Network.Instantiate(
                (GameObject)Resources.Load("V_mobDrago", typeof(GameObject)), X1.transform.position, transform.rotation,
                0);
            int size = UnityEngine.Random.Range(1, 8);
            // Each dragonfly also adds one to COUNTX everywhere, buffered, so the victory check
            // waits for it.
            dragonfly.networkView.RPC("STARTE", RPCMode.All, (42f + GTimeEra * GTimeEra) * size, 3 * size + WAVE, size, 0f, WAVE,
                72 * size + WAVE * GTimeEra, 1, 10, 1.75f / (size * 0.4f));
            networkView.RPC("CountN", RPCMode.AllBuffered, 1);
        }
    }

    /// <summary>
    /// Adopts the server's seconds and era and plays the era effect and sound.
    /// </summary>
    [RPC]
    public virtual void SetGlobalTime(int X1, int X2)
    {
        GTimeseconds = X1;
        GTimeEra = X2;
        UnityEngine.Object.Instantiate((GameObject)Resources.Load("Part_gemE", typeof(GameObject)),
                new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
        audio.PlayOneShot(era, 1);
    }

    /// <summary>
    /// Announces a spawned wave on every peer, adds its size to COUNTX and plays mov_fade2 for
    /// types below 10 or mov_fade3 otherwise.
    /// </summary>
    [RPC]
    public virtual void WaveN(int X2, int X3, int X4, int X5)
    {
        WAVE = X2;
        WAVETYPE = X3;
        COUNT = X4;
        WAVETYPEMODEL = X5;
        COUNTX += X4;
        if (WAVETYPE < 10)
        {
            audio.PlayOneShot(mov_fade2, 1);
        }
        else
        {
            audio.PlayOneShot(mov_fade3, 1);
        }
    }

    /// <summary>
    /// Adds to the live count; SpawnDragonfly sends one per dragonfly.
    /// </summary>
    [RPC]
    public virtual void CountN(int X1)
    {
        COUNTX += X1;
    }

    /// <summary>
    /// Shows a results sheet for code X2; the codes sent in this class are 1 on victory, 2 on loss,
    /// 3 from LoadLevel, 4 from the server's Escape, 5 on disconnect and 6 from a client's Escape.
    /// </summary>
    [RPC]
    public virtual void WinV(int X1, int X2)
    {
        // Code 4 only records WON and opens the sheet; every other code first sets LEVEL to X1 and
        // WON, has the server unpause everyone and replaces any open sheet.
        if (X2 != 4)
        {
            LEVEL = X1;
            WON = X2;
            if (Network.isServer)
            {
                networkView.RPC("setPause", RPCMode.AllBuffered, false);
            }

            Destroy(GameObject.Find("GUIv(Clone)"));
            createSht();
            // Code 6 removes only B_vR and stops there; code 2 removes only B_vR2; every other
            // code removes both.
            if (WON == 6)
            {
                Destroy(GameObject.Find("B_vR"));
            }
            else
            {
                if (WON != 2)
                {
                    Destroy(GameObject.Find("B_vR"));
                }

                if (WON == 5)
                {
                    Destroy(GameObject.Find("B_vR"));
                    Destroy(GameObject.Find("B_vR2"));
                }
                else
                {
                    Destroy(GameObject.Find("B_vR2"));
                }

                // Except for code 6, the server then explodes every GeM-tagged gem with fixed
                // arguments and removes the level object with its buffered RPCs.
                if (Network.isServer)
                {
                    int i = 0;
                    GameObject[] gems = GameObject.FindGameObjectsWithTag("GeM");
                    for (int count = gems.Length; i < count; i++)
                    {
                        gems[i].networkView.RPC("Explode", RPCMode.All, 1f, 1f, 1f, 1f, false, 1f,
                            gems[i].transform.position);
                    }

                    if ((bool)LVL)
                    {
                        Network.Destroy(LVL);
                        Network.RemoveRPCs(LVL.gameObject.networkView.viewID);
                    }
                }

                // Reparenting first keeps the sheet alive, since destroying the GUI object below
                // also destroys its children.
                if ((bool)statW)
                {
                    statW.transform.parent = Camera.main.gameObject.transform;
                }

                Destroy(GameObject.Find("GUI"));
            }
        }
        else if (X2 == 4)
        {
            WON = X2;
            createSht();
        }
    }

    /// <summary>
    /// Creates the GUIv results sheet under the GUI child of the camera object; in orthographic
    /// view it is scaled by MainCamera.OrSize and its gui_texto2 child is moved to z 0. Without a
    /// camera object nothing is created.
    /// </summary>
    public virtual void createSht()
    {
        if (!pZx)
        {
            return;
        }

        statW = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("GUIv", typeof(GameObject)),
            new Vector3(0f, 0f, 10f), transform.rotation);
        if (Camera.main.orthographic)
        {
            statW.transform.localScale *= MainCamera.OrSize;
            Vector3 textPosition = statW.transform.FindChild("gui_texto2").transform.localPosition;
            textPosition.z = 0;
            statW.transform.FindChild("gui_texto2").transform.localPosition = textPosition;
        }

        statW.transform.parent = pZx.transform.FindChild("GUI").transform;
    }

    /// <summary>
    /// Pausing stops the tick; resuming on the server applies one tick of TIMER and SPAWNTIMER at
    /// once and restarts it, while clients only record the flag.
    /// </summary>
    [RPC]
    public virtual void setPause(bool X1)
    {
        gPause = X1;
        if (gPause)
        {
            StopCoroutine("SlowUpdate");
        }
        else if (Network.isServer)
        {
            TIMER++;
            SPAWNTIMER--;
            networkView.RPC("SetUpdTimer", RPCMode.Server, TIMER, WAVE, SPAWNTIMER, COUNTX, 1);
            StartCoroutine("SlowUpdate");
        }
    }

    /// <summary>
    /// Entering slow motion drops the time scale to 6.4 percent of Ffast with a sound, unless it is
    /// already at or below 90 percent of Ffast; leaving restores Ffast, and Update ramps it back
    /// while the flag stays set.
    /// </summary>
    [RPC]
    public virtual void SetSlow(bool X1)
    {
        setSlow = X1;
        if (!X1)
        {
            Time.timeScale = 1f * Ffast;
        }
        else if (!(Time.timeScale <= 0.9f * Ffast))
        {
            Time.timeScale = 0.064f * Ffast;
            audio.PlayOneShot(mov_fade4, 1);
        }
    }

    /// <summary>
    /// Chooses the target time scale, 3 when set and 1 otherwise; Update applies it on the next
    /// frame.
    /// </summary>
    [RPC]
    public virtual void SetFast(bool X1)
    {
        setFast = X1;
        if (!X1)
        {
            Ffast = 1f;
        }
        else
        {
            Ffast = 3f;
        }
    }

    /// <summary>
    /// Removes a network object and its buffered RPCs by view ID.
    /// </summary>
    [RPC]
    public virtual void DestroyBuffered(NetworkViewID theID)
    {
        Network.Destroy(theID);
        Network.RemoveRPCs(theID);
    }

    /// <summary>
    /// Adds X1 to OIL, playing note2 for gains and note4 for zero or losses.
    /// </summary>
    [RPC]
    public virtual void SetUpd(int X1)
    {
        if (X1 > 0)
        {
            AudioSource.PlayClipAtPoint(note2, transform.position);
        }
        else
        {
            AudioSource.PlayClipAtPoint(note4, transform.position);
        }

        OIL += X1;
    }

    /// <summary>
    /// Applies the full level state from SetLeveler in positional order and then, on the server,
    /// rebuilds and rebroadcasts the multipliers. X20 feeds SCORES_MOB and both acid counters, so
    /// the 0 that SetLeveler sends clears all three.
    /// </summary>
    [RPC]
    public virtual void SetIt(int X1, int X2, int X3, float X4, int X5, int X6, int X7, int X8, int X9, int X10,
        int X11, int X12, int X13, int X14, int X15, int X16, int X17, int X18, int X19, float X20, int X21, int X22,
        int X23, int X24, int X25, int X26, float X27, int X28, int X29, int X30, int X31, int X32, int X33, int X34,
        int X35, int X36, int X37, int X38, int X39, int X40, int X41, int X42, int X43, int X44)
    {
        System.GC.Collect();
        OIL = X1;
        OILm = X2;
        WAVE = X3;
        DIFICULTYLEVEL = X4;
        WAVETYPE = X5;
        WAVEm = X6;
        COUNT = X7;
        LEVEL = X8;
        LEVELtemp = X8;
        cAvalR = X9;
        cAvalG = X10;
        cAvalB = X11;
        cAvalY = X12;
        cAvalC = X13;
        cAvalP = X14;
        cAvalW = X15;
        HTowerP = X16;
        HGemP = X17;
        HGemC = X18;
        SCORES_EPoly = X19;
        SCORES_MOB = (int) X20;
        WaveCalled = X21;
        COUNTX = X22;
        // Set one below X23, so the first SlowUpdate tick brings it to X23.
        TIMER = X23 - 1;
        ExtraOil = X26;
        ExtraArmor = X27;
        SCORES_MON = X28;
        ExtraBase = X29;
        HTowerP1 = X30;
        HTowerP2 = X31;
        HTowerP3 = X32;
        HTowerP4 = X33;
        WAVETYPEMODEL = X34;
        gemTypeLim = X35;
        lCompl = X36;
        AcidS = (int) X20;
        AcidR = (int) X20;
        cAvalN = X37;
        cAvalO = X38;
        cAvalM = X39;
        cAvalL = X42;
        cAvalS = X43;
        cAvalE = X44;
        GTimeseconds = X40;
        GTimeEra = X41;
        // Has effect only on the server.
        ECreaSlotsUpdate(true);
    }

    [RPC]
    public virtual void SetExtraBase(int X1)
    {
        ExtraBase += X1;
    }

    [RPC]
    public virtual void SetExtraOil(int X1)
    {
        ExtraOil += X1;
    }

    [RPC]
    public virtual void SetExtraArmor(float X1)
    {
        ExtraArmor += X1;
    }

    /// <summary>
    /// Mirrors the server tick on every peer, server included.
    /// </summary>
    [RPC]
    public virtual void SetUpdTimer(int X1, int X2, int X3, int X4, int X5)
    {
        TIMER = X1;
        WAVE = X2;
        SPAWNTIMER = X3;
        COUNTX = X4;
        // X5 is added rather than set, so each tick advances GTimeseconds by one everywhere.
        GTimeseconds += X5;
    }

    /// <summary>
    /// Sets level inputs before a level is built: X8 becomes WAVEm, X9 both OIL and OILtemp
    /// (SetLeveler later derives OIL and clOILe from OILtemp), X11 the wave size factor countX, and
    /// gemPoly returns to 0.
    /// </summary>
    [RPC]
    public virtual void SetGemLimits(int X1, int X2, int X3, int X4, int X5, int X6, int X7, int X8, int X9, float X10,
        float X11, float X13, float X14, float X15, int X16, int X17, int X18, int X19, int X20, int X21)
    {
        gemPoly = 0;
        cAvalR = X1;
        cAvalG = X2;
        cAvalB = X3;
        cAvalY = X4;
        cAvalC = X5;
        cAvalP = X6;
        cAvalW = X7;
        WAVEm = X8;
        OIL = X9;
        OILtemp = X9;
        dMx = X10;
        countX = X11;
        bCr = X13;
        bCg = X14;
        bCb = X15;
        cAvalN = X16;
        cAvalO = X17;
        cAvalM = X18;
        cAvalL = X19;
        cAvalS = X20;
        cAvalE = X21;
    }

    /// <summary>
    /// X1 feeds wave health in SetLeveler, X3 widens the wave-type range, and X4 to X6 set the
    /// colour values.
    /// </summary>
    [RPC]
    public virtual void SetDifficulty(float X1, float X2, int X3, float X4, float X5, float X6)
    {
        DIFICULTYLEVEL = X1;
        MODEDIF = X3;
        bCr = X4;
        bCg = X5;
        bCb = X6;
    }

    public virtual void SetLevel(int X1)
    {
        LEVEL = X1;
    }

    [RPC]
    public virtual void SetMode(int X1)
    {
        MODE = X1;
    }

    /// <summary>
    /// Records the flag that makes SetLevelerC add an h_plus marker to B_gui3_1; only the server
    /// stores it.
    /// </summary>
    [RPC]
    public virtual void SeeUpgr(bool X1)
    {
        seeUpgr = X1;
        if (Network.isServer)
        {
            PlayerPrefsX.SetBool("seeUpgr", seeUpgr);
        }
    }

    /// <summary>
    /// Records the flag that makes SetLevelerC add an h_plus marker to B_gui3_2; only the server
    /// stores it.
    /// </summary>
    [RPC]
    public virtual void SeeTri(bool X1)
    {
        seeTri = X1;
        if (Network.isServer)
        {
            PlayerPrefsX.SetBool("seeTri", seeTri);
        }
    }
}
