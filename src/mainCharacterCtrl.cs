/*
 * Drives the player character and the play session around it. Awake resets the shared state in
 * globalData.dataGlobal. Start loads or seeds the saved score, exp, level, hp and item counts into
 * the HUD, and starts timed spawning of cars and civilians at tagged spawn points. FixedUpdate
 * turns and moves the character from the CnControls joystick, changing speed, animation and step
 * sound while the jetpack flag is set. The public methods grant exp, levels and items, write them
 * straight to PlayerPrefs, and run the end-of-game sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class mainCharacterCtrl : MonoBehaviour {
    
    /// <summary>
    /// Holds a CharacterController, which is moved with Move rather than by physics forces.
    /// </summary>
    CharacterController _rBody;
    Transform _myTransform;
    Animator _animator;
    public float _speedMovement;

    [Header("Zmienne od strzelania")]
    GameObject proxyPalmWhole; 
    GameObject proxyPalmParts;
    bool stopPalmFunc = false;
    bool cameIn = false;
    GameObject proxy;
    GameObject gameCtrl;
    builderHUD bHUD;




    int hitCount = 0;
    bool canhit = false;
    /// <summary>
	///Prędkośc obracania z kontrolera.
	/// </summary>

    public float rotateSpeed;


    /// <summary>
	///Minerały co wypadły z drzewa.
	/// </summary>
    [Header("Minerały")]
    GameObject palmMinerals;

    bool jump = false;
    /// <summary>
	///Siła skoku.
	/// </summary>
    public float jumpVelocity;

    public Button btnHit;

	RaycastHit hit;
    enemy e;
	#region komunikacja z innymi skryptami;
    public GameObject dodge;
    public GameObject objToMove;

    [Header("Spawn Auto")]
    public Transform ulica;

    [Header("Spawn Cywili")]
    public Transform cywilPkt;

    [Header("Target for Cars")]
    public Transform auto_target;
    /// <summary>
    /// Last spawn point used. Car and civilian spawning share it, so each spawner skips only the
    /// point most recently used by either of them.
    /// </summary>
    Vector3 wczesniejszy_pkt;

    [Header("Listy broni")]
    public GameObject[] bronie;
    [Header("Text od levelu hero")]
    public Text level;
    public Text exp;
    public Text score;
    [Header("Lista wozow")]
    public GameObject[] auta;
    [Header("Inventory")]
    public Text[] invetory;
    [Header("Lista Cywilow")]
    public GameObject[] cywile;

    [Header("Informacje o akcji")]
    public GameObject infoMineraly;
    public Image rodzajItemu;
    public Text iloscItemu;
    public Sprite[] imgItemu;
    public Animator levelUpAnim;
    public Image nagrodyImg;
    public Text iloscNagrody;
    [Header("Dzwiekowo")]
    public AudioSource aSourceLevelUp;
    public AudioClip endOfGame;
    public AudioClip graczDostalClip;

    [Header("Statusy o stanie gracza")]
    public Text hpGracza;
    public Image hpGraczaImg;
    #endregion

    /// <summary>
    /// Awake runs before any Start in the scene, so the car list is cleared before mechCtrl.Start
    /// adds itself. The counters start at zero on each scene load.
    /// </summary>
    void Awake () {
        globalData.dataGlobal.auta.Clear();
        globalData.dataGlobal.koniecGry = false;
        globalData.dataGlobal.graczGlowny = this.gameObject;
        globalData.dataGlobal.graczDostal = graczDostalClip;
        globalData.dataGlobal.graczAudio = transform.GetComponent<AudioSource>();
        globalData.dataGlobal.liczbaItemow = 0;
        globalData.dataGlobal.liczbaMechow = 0;
		globalData.dataGlobal.naMaszynie = false;
    }
	
	void Start () {
        // A missing score key means a first run, so all seven stats get defaults. Hp starts at
        // 100, the ceiling the HUD texts show.
        if (!PlayerPrefs.HasKey("score"))
        {
            PlayerPrefs.SetInt("score",0);
            PlayerPrefs.SetInt("exp",0);
            PlayerPrefs.SetInt("level",0);
            PlayerPrefs.SetInt("iloscPrzyjazdu",3);
            PlayerPrefs.SetInt("iloscJetpack",5);
            PlayerPrefs.SetInt("iloscRakiet",25);
            PlayerPrefs.SetInt("hpGracza",100);
        }
        score.text = PlayerPrefs.GetInt("score").ToString();
        exp.text = "EXP " + PlayerPrefs.GetInt("exp").ToString() + "/100";
        level.text = PlayerPrefs.GetInt("level").ToString();
        hpGracza.text = "HP" + PlayerPrefs.GetInt("hpGracza").ToString() + "/100";
        // Dividing by 100.0f keeps this a float division: hp 75 gives a fill of 0.75, where
        // integer division would give 0.
        hpGraczaImg.fillAmount = PlayerPrefs.GetInt("hpGracza")/100.0f;

        // Slot 0 shows iloscPrzyjazdu, slot 1 the jetpacks and slot 2 the rockets;
        // dodajIzapiszItemUI writes to the same slots.
        invetory[0].text = "x" + PlayerPrefs.GetInt("iloscPrzyjazdu").ToString();
        invetory[1].text = "x" + PlayerPrefs.GetInt("iloscJetpack").ToString();
        invetory[2].text = "x" + PlayerPrefs.GetInt("iloscRakiet").ToString();

        _rBody = GetComponent<CharacterController>();
		
		_myTransform = GetComponent<Transform>();
        _animator = GetComponent<Animator>();

        gameCtrl = GameObject.FindGameObjectWithTag("gameCtrl"); 
        bHUD = gameCtrl.GetComponent<builderHUD>();
        
        // Cars are tried after 1 s and then every 2 s, civilians after 0.5 s and then every 3 s.
        // The spawn point arrays below are filled before either first call.
        InvokeRepeating("tworzenieAut", 1f, 2f);
        InvokeRepeating("tworzenieCywili",0.5f, 3f);


        globalData.dataGlobal.p_ulica = GameObject.FindGameObjectsWithTag("p_ulica");
        globalData.dataGlobal.p_cywile = GameObject.FindGameObjectsWithTag("p_cywile");

        // bronie needs at least two entries.
        globalData.dataGlobal.bronDoWlaczenia = bronie[1];

    }
	
	void FixedUpdate () {
        // Both axes count toward the dead zone, but only Horizontal steers. Any stick push moves
        // the character along its own forward.
        Vector3 _movement = new Vector3(CnInputManager.GetAxis("Horizontal"),CnInputManager.GetAxis("Vertical"), 0); 
        // sqrMagnitude above 0.001 means a stick tilt above about 0.032. Movement also stops once
        // koniecGry is set.
        if (_movement.sqrMagnitude > 0.001f && !globalData.dataGlobal.koniecGry)
        {
            // The step sound repeats on bHUD, so it is started only when it isn't already
            // repeating there, and never while the jetpack is on.
            if (!bHUD.IsInvoking("walkAudioFunc"))
            {
                if (!globalData.dataGlobal.jetpack)
                {
                    bHUD.InvokeRepeating("walkAudioFunc",0f,0.4f);    
                }
                
            }
            // Turn rate is the axis value times rotateSpeed, in degrees per second. With axis 0.5
            // and rotateSpeed 100 that is 50 degrees a second, or one degree per 0.02 s step.
            _myTransform.Rotate(new Vector3(
		    0f,
		    _movement.x*rotateSpeed, 
		    0f)*
		    Time.fixedDeltaTime);
            
            if (!globalData.dataGlobal.jetpack)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this matches
                // fixedDeltaTime.
                _rBody.Move(transform.forward * _speedMovement * Time.deltaTime);    
            }else{
                // Jetpack speed is fixed at 30 units a second and ignores _speedMovement.
                _rBody.Move(transform.forward * 30.0f * Time.deltaTime);
            }
            
            if (!globalData.dataGlobal.jetpack)
            {
                if (_animator.GetBool("biegnie") != true)
                {
                    _animator.SetBool("biegnie",true);  
                }
                _animator.SetBool("jetpack",false);
            }else{
                // Zeroes the roll about Z while flying.
                transform.eulerAngles = new Vector3(transform.eulerAngles.x ,transform.eulerAngles.y,0);
                

                _animator.SetBool("jetpack",true);
                bHUD.CancelInvoke("walkAudioFunc");
            }   
        }else{
            // With no input, or after game over, the run animation drops and the steps stop.
            _animator.SetBool("biegnie",false);
            bHUD.CancelInvoke("walkAudioFunc");
        }
        
       
    }
    
	#region Strzelanie
	#region Tworzenie stuffu
    #region pojazdy
    void tworzenieAut () {
        // At most 10 cars exist at once, and one call spawns at most one car.
        if (globalData.dataGlobal.liczbaAut < 10)
        {
            for (var i0 = 0; i0 < globalData.dataGlobal.p_ulica.Length; i0++)
            {   
                // A point qualifies when it is more than 100 and under 250 units from auto_target
                // and is not the last point used. The first such point in array order wins.
                if (Vector3.Distance(auto_target.position,globalData.dataGlobal.p_ulica[i0].transform.position)>100f)
                {
                    if (wczesniejszy_pkt == globalData.dataGlobal.p_ulica[i0].transform.position){
                        continue;
                    }else{
                        if (Vector3.Distance(auto_target.position,globalData.dataGlobal.p_ulica[i0].transform.position)<250f) 
                        { 
                            ulica = globalData.dataGlobal.p_ulica[i0].transform;
                            wczesniejszy_pkt = globalData.dataGlobal.p_ulica[i0].transform.position;
                            // The car is added to globalData.dataGlobal.auta and counted in
                            // liczbaAut, which the cap above reads.
                            GameObject wlasnyPojazd = Instantiate(auta[Random.Range(0, auta.Length)], ulica.transform.position, ulica.transform.rotation) as GameObject;
                            globalData.dataGlobal.auta.Add(wlasnyPojazd);
                            globalData.dataGlobal.liczbaAut++;
                            return;
                        }
                    }
                    
                    
                    
                }
            }
        }
    }
    #endregion
    #region cywile
    void tworzenieCywili() {
        // Same scheme as for cars, but capped at 6 and measured from the player: a point must lie
        // between 30 and 120 units away.
        if (globalData.dataGlobal.liczbaCywili<6)
        {   
            for (var i2 = 0; i2 <  globalData.dataGlobal.p_cywile.Length; i2++)
            {
                if (Vector3.Distance(transform.position,globalData.dataGlobal.p_cywile[i2].transform.position)>30f)
                {
                    if (wczesniejszy_pkt == globalData.dataGlobal.p_cywile[i2].transform.position){
                        continue;
                    }else{
                        if (Vector3.Distance(transform.position,globalData.dataGlobal.p_cywile[i2].transform.position)<120f) 
                        { 
                            cywilPkt = globalData.dataGlobal.p_cywile[i2].transform;
                            wczesniejszy_pkt = globalData.dataGlobal.p_cywile[i2].transform.position;
                            Instantiate(cywile[Random.Range(0, cywile.Length)], cywilPkt.transform.position, cywilPkt.transform.rotation);
                            globalData.dataGlobal.liczbaCywili++;
                            return;
                        }
                    }
                    
                }
            }    
        }
        
    }
    #endregion
    #endregion
    #endregion
    #region lvl up i nagrody
    void levelUpAnimFunc()
    {
        // Shows the level-up reward for the current rodzajItemu with a count of 10. As a reward
        // call it only sets the picture and text and saves nothing.
        infoItemow(10,true);
        levelUpAnim.Play("anim_levelUp");
    }
    /// <summary>
    /// Adds 10 to the stored count for the current rodzajItemu and saves it. Any other rodzajItemu
    /// value adds nothing.
    /// </summary>
    public void dodajNagrode()
    {
        if (globalData.dataGlobal.rodzajItemu == "rakieta")
        {
            int ileDodanoRakiet = PlayerPrefs.GetInt("iloscRakiet")+10;
            dodajIzapiszItemUI("rakieta",ileDodanoRakiet);
        }else if (globalData.dataGlobal.rodzajItemu == "jetpack")
        {
            int ileDodanoJetpack = PlayerPrefs.GetInt("iloscJetpack")+10;
            dodajIzapiszItemUI("jetpack",ileDodanoJetpack);
        }else if (globalData.dataGlobal.rodzajItemu == "rower")
        {
            int ileDodanoPrzyjazdow = PlayerPrefs.GetInt("iloscPrzyjazdu")+10;
            dodajIzapiszItemUI("rower",ileDodanoPrzyjazdow);
        }
        
         
        

        
    }
    public void aktualnijExp()
    {
        // Random.Range with ints excludes 5, so each call adds 1 to 4 exp.
        int exp250 = PlayerPrefs.GetInt("exp")+Random.Range(1, 5);
        // Reaching 100 raises the level and resets exp to 0, dropping any excess: 98 plus 4 gives
        // one more level and exp 0. The score is written only in the else branch.
        if (exp250>=100)
        {
            exp.text = "EXP 0/100";
            int level250 = PlayerPrefs.GetInt("level")+1;
            level.text = level250.ToString();
            // The level-up popup waits 1 s, while the sound plays at once.
            Invoke("levelUpAnimFunc",1f);
            aSourceLevelUp.Play();
            PlayerPrefs.SetInt("level",level250);
            PlayerPrefs.SetInt("exp",0);
            
            PlayerPrefs.Save();
        }else{
            exp.text = "EXP " + exp250.ToString()+ "/100";
            PlayerPrefs.SetInt("exp",exp250);
            PlayerPrefs.SetInt("score",globalData.dataGlobal.wynik);
            PlayerPrefs.Save();
        }
    }

    

     /// <summary>
     /// A non-reward call adds ileDodac to the stored count, saves it, and shows the infoMineraly
     /// popup for 1 s. A reward call only fills nagrodyImg and iloscNagrody.
     /// </summary>
     public void infoItemow(int ileDodac,bool czyToNagroda)
    {
        string rodzajItemuTemp = globalData.dataGlobal.rodzajItemu;
        if (rodzajItemuTemp == "rakieta")
        {
            int ilosc = PlayerPrefs.GetInt("iloscRakiet")+ileDodac;
            if (czyToNagroda)
            {
                // imgItemu uses 0 for rakieta, 1 for jetpack and 2 for rower, the reverse of the
                // invetory text slots.
                nagrodyImg.sprite = imgItemu[0];
                iloscNagrody.text = "x" + ileDodac;
            }else{
                rodzajItemu.sprite = imgItemu[0];
                iloscItemu.text = "x" + ileDodac;
                dodajIzapiszItemUI(rodzajItemuTemp,ilosc);
            }
        }else if(rodzajItemuTemp == "jetpack")
        {
            int ilosc2 = PlayerPrefs.GetInt("iloscJetpack")+ileDodac;
            if (czyToNagroda)
            {
                nagrodyImg.sprite = imgItemu[1];
                iloscNagrody.text = "x" + ileDodac;
            }else{
                rodzajItemu.sprite = imgItemu[1];
                iloscItemu.text = "x" + ileDodac;
                dodajIzapiszItemUI(rodzajItemuTemp,ilosc2);
            }
        }else if(rodzajItemuTemp == "rower")
        {
            int ilosc3 = PlayerPrefs.GetInt("iloscPrzyjazdu")+ileDodac;
            if (czyToNagroda)
            {
                nagrodyImg.sprite = imgItemu[2];
                iloscNagrody.text = "x" + ileDodac;
            }else{
                rodzajItemu.sprite = imgItemu[2];
                iloscItemu.text = "x" + ileDodac;
                dodajIzapiszItemUI(rodzajItemuTemp,ilosc3);
            }
        }
        if(!czyToNagroda){
            infoMineraly.SetActive(true);
            Invoke("infoItemowCd",1);
        }        
    }
    /// <summary>
    /// Sets both the HUD slot and the saved count to ilosc rather than adding to them. An unknown
    /// name only triggers the save.
    /// </summary>
    public void dodajIzapiszItemUI(string jakiItem,int ilosc)
    {
        if (jakiItem == "rakieta")
        {
            invetory[2].text = "x"+ilosc.ToString();
            PlayerPrefs.SetInt("iloscRakiet",ilosc);
        }else if (jakiItem == "jetpack")
        {
            invetory[1].text = "x"+ilosc.ToString();
            PlayerPrefs.SetInt("iloscJetpack",ilosc);
        }else if (jakiItem == "rower")
        {
            invetory[0].text = "x"+ilosc.ToString();
            PlayerPrefs.SetInt("iloscPrzyjazdu",ilosc);
        }
        PlayerPrefs.Save();
    }

    public void infoItemowCd(){
        infoMineraly.SetActive(false);
    }
    #endregion
    #region zakonczenie gry i restart
    /// <summary>
    /// The end clip plays now, and load runs 8 s later.
    /// </summary>
    public void resetujScene()
    {
        Invoke("load",8f);

        AudioSource aSourceTemp = transform.GetComponent<AudioSource>();
        aSourceTemp.enabled = true;
        aSourceTemp.PlayOneShot(endOfGame,1f);
    }

    void load()
    {
        globalData.dataGlobal.admobAds.zniszczBanner();
        globalData.dataGlobal.admobAds.wlaczAdmobFullscreen();
    }
    #endregion
    #region gracz Trafiony
    /// <summary>
    /// mozeStrzelac becomes false 0.9 s after this call.
    /// </summary>
    public void juzMozeStrzelac()
    {
        Invoke("juzMozeStrzelacCd",0.9f);
    }
    void juzMozeStrzelacCd()
    {
        globalData.dataGlobal.mozeStrzelac = false;
    }
    #endregion
}
