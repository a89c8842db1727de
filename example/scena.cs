// The engine's part: the game scene, built in code and joined as the scene joins it. Art is left
// out: every object is a blank placeholder with the components the scripts use.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static references to the scene's key objects. zbuduj fills them and Program reads them; each
/// stays null until zbuduj has run.
/// </summary>
public static class scena {

    public static playGame menu;
    public static mainCharacterCtrl gracz;
    public static builderHUD bHUD;
    public static Camera kamera;
    public static ibotonCtrl iboton;
    public static jetpackCtrl jetpack;
    public static strzelaj strzal;
    public static GameObject rower;
    public static tworcaMechow mechy;
    public static Transform canvas;
    public static Transform minerals;
    public static Text[] inventory;

    /// <summary>
    /// Tag and parent are set while the object is still active, and SetActive comes last. An object
    /// made inactive here keeps any script added to it later asleep, because AddComponent wakes a
    /// script only when its object is active in the hierarchy.
    /// </summary>
    public static GameObject nowy(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        // worldPositionStays is false, so the local position stays zero and a new child sits
        // exactly on its parent; with a null parent it stays top-level at the origin.
        g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Makes a fresh object holding the one component and returns the component; the object is
    /// reached again through its gameObject or transform.
    /// </summary>
    public static T dodaj<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component
    {
        return nowy(name, parent, tag).AddComponent<T>();
    }

    /// <summary>
    /// The clip holds only a name. builderHUD.audioManager picks clips by comparing names, so these
    /// strings are what a sound request must match.
    /// </summary>
    public static AudioClip klip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Objects are made before anything that refers to them; for example, jetpackMesh is created
    /// with the player and used later by iboton and jetpack.
    /// </summary>
    public static void zbuduj()
    {
        EngineHost.NewScene();
        canvas = nowy("Canvas").transform;
        BoxCollider ziemia = dodaj<BoxCollider>("ground");
        ziemia.size = new Vector3(2000, 1, 2000);
        // A box 1 high centred at y -0.5 spans -1 to 0, so the ground's top is at y 0.
        ziemia.transform.position = new Vector3(0, -0.5f, 0);

        // the player
        GameObject p = nowy("main_character", null, "Player");
        // With height 5 and the default centre, the controller spans y 0 to 5, so the player
        // starts standing on the ground's top.
        p.transform.position = new Vector3(0, 2.5f, 0);
        p.AddComponent<CharacterController>().height = 5;
        // entryState is the state this animator returns to once any other state has played for
        // clipLength.
        p.AddComponent<Animator>().entryState = "idle_maincharacter";
        p.AddComponent<AudioSource>();
        gracz = p.AddComponent<mainCharacterCtrl>();
        gracz.enabled = false;
        gracz._speedMovement = 10;
        gracz.rotateSpeed = 90;
        gracz.auto_target = nowy("auto_target", p.transform, "auto_target").transform;
        GameObject bronie = nowy("bronie", p.transform);
        // Index 1 is the bazooka; the rocket muzzle lufa is later placed under bronie[1].
        gracz.bronie = new[] { nowy("pistolet", bronie.transform), nowy("bazooka", bronie.transform) };
        Transform info = nowy("minerals_info", p.transform).transform;
        foreach (string m in new[] { "wood", "leaves", "seed" }) nowy(m, info, "Untagged", false);
        // Starts hidden. It later becomes iboton.childOfJetpack and holds the jetpack's two
        // particle systems, lt and rt.
        GameObject jetpackMesh = nowy("jetpack_mesh", p.transform, "Untagged", false);
        gracz.endOfGame = klip("endOfGame");
        gracz.graczDostalClip = klip("graczDostal");

        // the HUD
        gracz.score = dodaj<Text>("score", canvas);
        gracz.exp = dodaj<Text>("exp", canvas);
        gracz.level = dodaj<Text>("level", canvas);
        // hpText and hpImg also carry tags of the same names, so they can be looked up by tag as
        // well as through gracz.
        gracz.hpGracza = dodaj<Text>("hpText", canvas, "hpText");
        gracz.hpGraczaImg = dodaj<Image>("hpImg", canvas, "hpImg");
        // The order is fixed: 0 summons, 1 jetpacks, 2 rockets. The same Text objects go to
        // iboton, jetpack and strzal, and Program prints them in this order.
        inventory = gracz.invetory = new[] { dodaj<Text>("iloscPrzyjazdu", canvas), dodaj<Text>("iloscJetpack", canvas), dodaj<Text>("iloscRakiet", canvas) };
        gracz.infoMineraly = nowy("infoMineraly", canvas, "Untagged", false);
        gracz.rodzajItemu = dodaj<Image>("rodzajItemu", gracz.infoMineraly.transform);
        gracz.iloscItemu = dodaj<Text>("iloscItemu", gracz.infoMineraly.transform);
        // The sprites carry only names, one each for rocket, jetpack and bike.
        gracz.imgItemu = new[] { new Sprite { name = "rakieta" }, new Sprite { name = "jetpack" }, new Sprite { name = "rower" } };
        gracz.levelUpAnim = dodaj<Animator>("levelUp", canvas);
        gracz.nagrodyImg = dodaj<Image>("nagrody", canvas);
        gracz.iloscNagrody = dodaj<Text>("iloscNagrody", canvas);
        gracz.aSourceLevelUp = dodaj<AudioSource>("levelUpSound", canvas);
        // Only tags distinguish these two objects, because no field here keeps a reference to
        // them.
        dodaj<Animator>("gameOver", canvas, "gameOver");
        nowy("wstepnyUI", canvas, "wstepnyUI");

        // game control and the inventory
        Transform inv = nowy("inventory", canvas, "inventory").transform;
        // The slots end up at the path inventory/left_side/minerals, and the crafting table sits
        // under inventory/right_side.
        minerals = nowy("minerals", nowy("left_side", inv).transform).transform;
        for (int i = 0; i < 6; i++) nowy("slot" + i, minerals).AddComponent<dropItem>();
        dodaj<dropItem>("stol", nowy("right_side", inv).transform).craft = true;
        foreach (string m in new[] { "seed", "leaves", "wood" })
        {
            // Each mineral is tagged with its own name. dragItem reads and writes its count in
            // PlayerPrefs under transform.tag, so the tag is the count's key.
            GameObject item = nowy(m, null, m);
            item.AddComponent<dragItem>().countText = dodaj<Text>("count", item.transform);
            EngineHost.MakeAsset(item);
            // The three minerals are registered as inventory/seed, inventory/leaves and
            // inventory/wood.
            EngineHost.Register("inventory/" + m, item);
        }
        // gameCtrl starts inactive, so admobReklamy.Awake does not run yet and
        // globalData.dataGlobal.admobAds stays unset until gameCtrl is activated. The AudioSource
        // is added first because builderHUD plays every sound through GetComponent<AudioSource>.
        GameObject gameCtrl = nowy("gameCtrl", null, "gameCtrl", false);
        gameCtrl.AddComponent<AudioSource>();
        bHUD = gameCtrl.AddComponent<builderHUD>();
        bHUD.inventory = inv;
        bHUD.walkClip = klip("walk");
        // These names are the ones a call to audioManager has to pass, for example "bicycleHit".
        bHUD.clips = new[] { klip("collectItem"), klip("bicycleBreak"), klip("bicycleWoodHit"), klip("bicycleHit") };
        gameCtrl.AddComponent<admobReklamy>();

        // cameras
        GameObject mainCam = nowy("Main Camera", null, "MainCamera", false);
        kamera = mainCam.AddComponent<Camera>();
        mainCam.AddComponent<Animator>();
        mainCam.AddComponent<SmoothFollow2>().target = p.transform;
        mainCam.AddComponent<przybizKamere>().camTarget = p.transform;
        GameObject camA = nowy("camA", null, "MainCamera");
        camA.AddComponent<Camera>();

        // the bike and its buttons
        rower = nowy("rower", null, "vehicle_two_wheels");
        // The bike stands 5 units to the player's side, outside the player's position at the
        // origin.
        rower.transform.position = new Vector3(5, 1, 0);
        rower.AddComponent<Rigidbody>();
        rower.AddComponent<NavMeshAgent>().speed = 15;
        rower.AddComponent<AudioSource>();
        BoxCollider zasieg = rower.AddComponent<BoxCollider>();
        zasieg.isTrigger = true;
        // The trigger is 4 wide and centred on the bike, so it covers x 3 to 7 and z -2 to 2.
        zasieg.size = new Vector3(4, 4, 4);
        Transform meshes = nowy("meshes", rower.transform).transform;
        // The front wheel mesh is nested under steer_mesh, so it follows that mesh's rotation.
        nowy("front_wheel_mesh", nowy("steer_mesh", meshes).transform);
        nowy("back_wheel_mesh", meshes);
        Transform kola = nowy("colliders", rower.transform).transform;
        dodaj<WheelCollider>("front_wheel", kola).transform.localPosition = new Vector3(0, -0.5f, 1);
        // The wheel colliders sit one unit ahead of and one behind the bike's centre, half a unit
        // down.
        dodaj<WheelCollider>("back_wheel", kola).transform.localPosition = new Vector3(0, -0.5f, -1);
        Transform effects = nowy("effects", rower.transform).transform;
        dodaj<Light>("redLight", effects).enabled = false;
        nowy("brakeEffect", effects, "Untagged", false).AddComponent<ParticleSystem>();
        nowy("brakeEffect_sand", effects, "Untagged", false).AddComponent<ParticleSystem>();
        nowy("bike_leci", rower.transform, "Untagged", false);
        enableComeIn wejscie = rower.AddComponent<enableComeIn>();
        // The come_in button starts hidden and is shared: the same object is given to vc.come_in
        // below.
        wejscie.come_in = nowy("come_in", canvas, "Untagged", false);
        wejscie.bHUD = bHUD;
        // vehicleController is put on the player, not on the bike, and starts disabled.
        vehicleController vc = p.AddComponent<vehicleController>();
        vc.enabled = false;
        vc.vehicleSpeed = 500;
        vc.characterAnim = p.GetComponent<Animator>();
        vc.bHUD = bHUD;
        vc.come_in = wejscie.come_in;
        vc.stop_btn = nowy("stop_btn", canvas, "Untagged", false);
        // Each button's script points back at vc, so both the stop and gas buttons act on the same
        // controller.
        vc.stop_btn.AddComponent<stopVehicle>().vc = vc;
        vc.gaz_btn = nowy("gaz_btn", canvas, "Untagged", false);
        vc.gaz_btn.AddComponent<gasVehicle>().vc = vc;

        // the command button and the jetpack
        GameObject iBoton = nowy("iBoton", canvas, "Untagged", false);
        iboton = iBoton.AddComponent<ibotonCtrl>();
        iboton.komendy = nowy("komendy", iBoton.transform, "Untagged", false).transform;
        iboton.btnKomendy = new[] { dodaj<Button>("komenda1", iboton.komendy), dodaj<Button>("komenda2", iboton.komendy) };
        // iboton's iBoton field is given the bike's transform, not this button.
        iboton.iBoton = rower.transform;
        iboton.gracz = p.transform;
        iboton.aSource = iBoton.AddComponent<AudioSource>();
        iboton.im = dodaj<Image>("jetpackImg", canvas);
        iboton.im.enabled = false;
        iboton.childOfJetpack = jetpackMesh;
        iboton.iloscPrzyjazduCount = inventory[0];
        iboton.jetPackGO = nowy("jetpack", canvas, "Untagged", false);
        jetpack = iboton.jetPackGO.AddComponent<jetpackCtrl>();
        jetpack.chC = p.GetComponent<CharacterController>();
        jetpack.postac = p.transform;
        jetpack.lt = dodaj<ParticleSystem>("lt", jetpackMesh.transform);
        jetpack.rt = dodaj<ParticleSystem>("rt", jetpackMesh.transform);
        jetpack.audio = iboton.jetPackGO.AddComponent<AudioSource>();
        // One Image serves as both jetpack.fill and iboton.paliwoJetpacka, so both see the same
        // fuel bar.
        jetpack.fill = iboton.paliwoJetpacka = dodaj<Image>("paliwo", iboton.jetPackGO.transform);
        jetpack.boton = iboton;
        jetpack.iloscJet = inventory[1];
        jetpack.cam = kamera;
        // This waits until now because iboton exists only from the command button section on.
        vc.iBooton = iboton;

        // the shoot button
        GameObject strzelajBtn = nowy("strzelaj", canvas, "Untagged", false);
        strzal = strzelajBtn.AddComponent<strzelaj>();
        // The only shot point is lufa, placed under bronie[1], the bazooka.
        strzal.punktyStrzalu = new[] { nowy("lufa", gracz.bronie[1].transform).transform };
        strzal.mainCharAnim = p.GetComponent<Animator>();
        strzal.iloscRakiet = inventory[2];
        strzal.animOdejmnij = dodaj<Animator>("odejmnij", canvas);
        strzal.animOutOfAmmo = dodaj<Animator>("noAmmo", canvas);
        strzal.pe = dodaj<ParticleSystem>("noAmmoEffect", strzelajBtn.transform);
        strzal.aSource = strzelajBtn.AddComponent<AudioSource>();
        strzal.mchctrl = gracz;
        GameObject rakieta = nowy("rakieta");
        EngineHost.MakeAsset(rakieta);
        // The rocket template is registered as amunicje/rakieta.
        EngineHost.Register("amunicje/rakieta", rakieta);

        // the title menu
        GameObject zadowolenie = nowy("poziomZadowolenia", canvas, "Untagged", false);
        // pasek is built with typeof(RectTransform) because the engine makes a RectTransform only
        // when that type is listed, and the cast needs one. It skips nowy, so its tag stays
        // Untagged.
        zadowolenie.AddComponent<poziomZadowolenia>().rt = (RectTransform)new GameObject("pasek", typeof(RectTransform)).transform;
        zadowolenie.GetComponent<poziomZadowolenia>().rt.SetParent(zadowolenie.transform);
        GameObject title = nowy("title", canvas);
        // menu holds the objects made inactive above, such as gameCtrl, mainCam, iBoton, Joystick,
        // strzelaj, celownik and poziomZadowolenia.
        menu = dodaj<playGame>("menu", canvas);
        menu.gameObject.AddComponent<Animator>();
        menu.title = title.AddComponent<Animator>();
        menu.mCh = gracz;
        menu.gameCtrl = gameCtrl;
        menu.mainCam = mainCam;
        menu.camA = camA;
        menu.iBoton = iBoton;
        menu.Joystick = nowy("Joystick", canvas, "Untagged", false);
        menu.strzelaj = strzelajBtn;
        menu.celownik = nowy("celownik", canvas, "Untagged", false);
        menu.poziomZadowolenia = zadowolenie;

        // traffic: street and pedestrian points, a car and a pedestrian
        for (int i = 0; i < 8; i++)
        {
            // There are eight directions 45 degrees apart. For i = 2, Euler(0, 90, 0) turns (0, 0,
            // 180) into (180, 0, 0), and the pedestrian point into (60, 0, 0).
            Quaternion kierunek = Quaternion.Euler(0, i * 45, 0);
            nowy("p_ulica" + i, null, "p_ulica").transform.position = kierunek * new Vector3(0, 0, 180);
            nowy("p_cywile" + i, null, "p_cywile").transform.position = kierunek * new Vector3(0, 0, 60);
        }
        GameObject auto = nowy("auto");
        auto.AddComponent<NavMeshAgent>().speed = 10;
        auto.AddComponent<samochod_ctrl>();
        EngineHost.MakeAsset(auto);
        // Both the car and the pedestrian lists hold a single template each.
        gracz.auta = new[] { auto };
        GameObject cywil = nowy("cywil");
        EngineHost.MakeAsset(cywil);
        gracz.cywile = new[] { cywil };

        // pickups on points ahead of the player
        tworzenieItemow itemy = dodaj<tworzenieItemow>("itemy");
        // Points form four columns by five rows. x = i % 4 * 6 - 6 gives -6, 0, 6 or 12, and z = 8
        // + i / 4 * 8 gives 8 to 40. For example, i = 5 gives (0, 1, 16).
        for (int i = 0; i < 20; i++) nowy("punkt" + i, itemy.transform).transform.position = new Vector3(i % 4 * 6 - 6, 1, 8 + i / 4 * 8);
        // The pickup order is rocket, jetpack, bike.
        itemy.items = new[] { pickup("item_rakieta"), pickup("item_jetpack"), pickup("item_rower") };

        // robots
        mechy = dodaj<tworcaMechow>("mechy");
        // There are six robot points 60 degrees apart, 80 units from the origin; for example, i =
        // 1 gives about (69.3, 0, 40).
        for (int i = 0; i < 6; i++) nowy("punkt" + i, mechy.transform).transform.position = Quaternion.Euler(0, i * 60, 0) * new Vector3(0, 0, 80);
        GameObject mech = nowy("mech");
        mechCtrl mc = mech.AddComponent<mechCtrl>();
        mc.anim = mech.AddComponent<Animator>();
        mc.anim.entryState = "mech_idle";
        mc.aSource = mech.AddComponent<AudioSource>();
        BoxCollider zasiegMecha = mech.AddComponent<BoxCollider>();
        zasiegMecha.isTrigger = true;
        // The trigger reaches 60 units each way on x and z and 10 up and down from the robot's
        // centre.
        zasiegMecha.size = new Vector3(120, 20, 120);
        // Index 0 is the idle signal and starts shown; index 1 is the attack signal and starts
        // hidden.
        mc.sygnal = new[] { nowy("sygnal_idle", mech.transform), nowy("sygnal_atak", mech.transform, "Untagged", false) };
        mc.rayLine = dodaj<LineRenderer>("ray", mech.transform);
        mc.rayLine.transform.localPosition = new Vector3(0, 4, 0);
        mc.rayLineTransform = mc.rayLine.transform;
        // The flame is made top-level rather than under the robot, and its znisz is given 2 in
        // czasDoZniszczenia.
        mc.plomienRobota = nowy("plomien");
        mc.plomienRobota.AddComponent<znisz>().czasDoZniszczenia = 2;
        EngineHost.MakeAsset(mc.plomienRobota);
        EngineHost.MakeAsset(mech);
        // mechy keeps the robot template; the points made above are children of mechy.
        mechy.mech = mech;
    }

    /// <summary>
    /// Builds one pickup template. It has a 2 by 2 by 2 trigger, adds 5 through ileDodacJednostek,
    /// and has two empty children, otoczka and obiekt.
    /// </summary>
    static GameObject pickup(string name)
    {
        GameObject item = nowy(name);
        zabierzObiekt z = item.AddComponent<zabierzObiekt>();
        z.aSource = item.AddComponent<AudioSource>();
        z.bc = item.AddComponent<BoxCollider>();
        z.bc.isTrigger = true;
        z.bc.size = new Vector3(2, 2, 2);
        z.ileDodacJednostek = 5;
        nowy("otoczka", item.transform);
        nowy("obiekt", item.transform);
        EngineHost.MakeAsset(item);
        return item;
    }
}
