/*
 * Drives the player's movement, shooting, pickups, experience, hit points, camera and satisfaction
 * bar through the engine clock and the CnInputManager axes. Each test starts from gra.graj, so it
 * sees the first-run stats unless a hook before the first frame overrides them. Those stats are 25
 * rockets, 5 jetpacks, 3 arrivals and 100 hp. State shared with the game is read from PlayerPrefs
 * and from dataGlobal's static fields.
 */
using CnControls;
using UnityEngine;
using Xunit;
using dataGlobal = globalData.dataGlobal;
using Object = UnityEngine.Object;

public class playerTests {

    static int suma()
    {
        // Sums the three pickup counters, so a test can check a pickup's units without knowing
        // which kind it was.
        return PlayerPrefs.GetInt("iloscRakiet") + PlayerPrefs.GetInt("iloscJetpack") + PlayerPrefs.GetInt("iloscPrzyjazdu");
    }

    [Fact]
    public void stick_turnsAndMovesThePlayer_withFootsteps_30WithTheJetpack_andNoInputOrGameOverStopsHim()
    {
        gra.graj();
        Transform p = scena.gracz.transform;
        AudioSource kroki = scena.bHUD.GetComponent<AudioSource>();
        CnInputManager.SetAxis("Horizontal", 1);
        CnInputManager.SetAxis("Vertical", 1);
        EngineHost.Run(1);
        // Axes of (1, 1) leave the player facing 90 degrees. One second of running moves him 6 to
        // 10 units from the start and plays three footsteps.
        Assert.Equal(90, p.eulerAngles.y, 0);
        Assert.InRange(Vector3.Distance(p.position, new Vector3(0, 2.5f, 0)), 6, 10.01f);
        Assert.True(p.GetComponent<Animator>().GetBool("biegnie"));
        Assert.Equal(3, kroki.playCount);

        CnInputManager.SetAxis("Horizontal", 0);
        CnInputManager.SetAxis("Vertical", 0);
        Vector3 stoi = p.position;
        EngineHost.Run(1);
        // With both axes at zero, the position, the running flag and the footstep count all stay
        // as they were.
        Assert.Equal(stoi, p.position);
        Assert.False(p.GetComponent<Animator>().GetBool("biegnie"));
        Assert.Equal(3, kroki.playCount);

        CnInputManager.SetAxis("Vertical", 1);
        dataGlobal.jetpack = true;
        EngineHost.Run(0.5f);
        // The jetpack flag raises ground speed: 0.5 s covers 15 units, or 30 per second. Setting
        // koniecGry then stops all movement.
        Assert.Equal(15, Vector3.Distance(stoi, p.position), 1);
        stoi = p.position;
        dataGlobal.koniecGry = true;
        EngineHost.Run(0.5f);
        Assert.Equal(stoi, p.position);
    }

    [Fact]
    public void shoot_firesARocketAtTheMuzzle_countsDown_andCoolsDown()
    {
        gra.graj();
        strzelaj s = scena.strzal;
        s.strzelanie();
        // The rocket clone appears at the first muzzle point, and the count drops from 25 to 24.
        Assert.Equal(s.punktyStrzalu[0].position, GameObject.Find("rakieta(Clone)").transform.position);
        Assert.Equal("x24", s.iloscRakiet.text);
        Assert.True(s.mainCharAnim.GetBool("strzela"));
        Assert.True(s.animOdejmnij.GetCurrentAnimatorStateInfo(0).IsName("anim_odejmnijRakiete"));
        // An immediate second shot is blocked by the cooldown. After 0.92 s a shot fires again,
        // leaving 23.
        s.strzelanie();
        Assert.Equal(24, PlayerPrefs.GetInt("iloscRakiet"));
        EngineHost.Run(0.92f);
        s.strzelanie();
        Assert.Equal(23, PlayerPrefs.GetInt("iloscRakiet"));
    }

    [Fact]
    public void shoot_withNoRocketsLeft_showsOutOfAmmo()
    {
        gra.graj(() => { PlayerPrefs.SetInt("score", 0); PlayerPrefs.SetInt("iloscRakiet", 0); });
        scena.strzal.strzelanie();
        // With no rockets, no clone is made. The out-of-ammo animation, particle effect and one
        // sound play instead.
        Assert.Null(GameObject.Find("rakieta(Clone)"));
        Assert.True(scena.strzal.animOutOfAmmo.GetCurrentAnimatorStateInfo(0).IsName("anim_noAmmo"));
        Assert.True(scena.strzal.pe.isPlaying);
        Assert.Equal(1, scena.strzal.aSource.playCount);
    }

    [Fact]
    public void pickups_spawnOnFreePoints_upTo15_andWalkingIntoOneAddsItsUnits()
    {
        gra.graj();
        // 11.1 s of play spawns three pickups, each alone on its spawn point.
        EngineHost.Run(11.1f);
        zabierzObiekt[] itemy = Object.FindObjectsOfType<zabierzObiekt>();
        Assert.Equal(3, itemy.Length);
        Assert.All(itemy, i => Assert.Equal(1, i.transform.parent.childCount));
        Transform punkt = itemy[0].transform.parent;
        int przed = suma();
        // Walking onto a pickup adds 5 units to one counter and shows infoMineraly for about a
        // second. The spawn point then empties, and liczbaItemow drops from 3 to 2.
        gra.naMiejsce(itemy[0].transform.position);
        Assert.Equal(przed + 5, suma());
        Assert.True(scena.gracz.infoMineraly.activeSelf);
        EngineHost.Run(1.1f);
        Assert.False(scena.gracz.infoMineraly.activeSelf);
        Assert.Equal(0, punkt.childCount);
        Assert.Equal(2, dataGlobal.liczbaItemow);

        // With liczbaItemow forced to 15, nothing new spawns in 5 s, so only the two remaining
        // pickups exist.
        dataGlobal.liczbaItemow = 15;
        EngineHost.Run(5);
        Assert.Equal(2, Object.FindObjectsOfType<zabierzObiekt>().Length);
    }

    [Fact]
    public void itemKind_isTheFirstKnownKeywordOfTheName_rakietaFirst()
    {
        // ustawRodzajItemu rewrites rodzajItemu in place. rakieta wins even when it comes after
        // jetpack, and jetpack beats rower. A name with no known keyword is kept as is.
        string[] nazwy = { "item_jetpack_rakieta(Clone)", "item_rower_jetpack", "item_rower(Clone)", "kamien" };
        string[] rodzaje = new string[4];
        for (int i = 0; i < 4; i++)
        {
            dataGlobal.rodzajItemu = nazwy[i];
            dataGlobal.ustawRodzajItemu();
            rodzaje[i] = dataGlobal.rodzajItemu;
        }
        Assert.Equal(new[] { "rakieta", "jetpack", "rower", "kamien" }, rodzaje);
    }

    [Fact]
    public void exp_at100_levelsUp_theRewardShowsASecondLater_andDodajNagrodeAddsIt()
    {
        gra.graj();
        mainCharacterCtrl g = scena.gracz;
        // Exp 99 plus at least one point reaches 100. The level goes from 0 to 1, exp resets to 0
        // and one level-up sound plays.
        PlayerPrefs.SetInt("exp", 99);
        g.aktualnijExp();
        Assert.Equal("1", g.level.text);
        Assert.Equal("EXP 0/100", g.exp.text);
        Assert.Equal(0, PlayerPrefs.GetInt("exp"));
        Assert.Equal(1, g.aSourceLevelUp.playCount);
        // A second later the reward panel shows x10 with the second item sprite. dodajNagrode then
        // adds those 10 to iloscJetpack, taking it from 5 to 15.
        EngineHost.Run(1.1f);
        Assert.Equal("x10", g.iloscNagrody.text);
        Assert.Same(g.imgItemu[1], g.nagrodyImg.sprite);
        Assert.True(g.levelUpAnim.GetCurrentAnimatorStateInfo(0).IsName("anim_levelUp"));
        g.dodajNagrode();
        Assert.Equal(15, PlayerPrefs.GetInt("iloscJetpack"));
        Assert.Equal("x15", g.invetory[1].text);
    }

    [Fact]
    public void exp_below100_addsOneToFour_withoutALevelUp()
    {
        gra.graj();
        PlayerPrefs.SetInt("exp", 95);
        scena.gracz.aktualnijExp();
        // From 95, an addition of 1 to 4 lands between 96 and 99, below the level-up point, so the
        // level stays 0.
        Assert.InRange(PlayerPrefs.GetInt("exp"), 96, 99);
        Assert.Equal("EXP " + PlayerPrefs.GetInt("exp") + "/100", scena.gracz.exp.text);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void hit_lowersHpOnTheBarAndText_withTheHitSound()
    {
        gra.graj();
        // hpGracza(30) subtracts 30 from 100. The result shows as 70 in the text and 0.7 on the
        // bar, with one hit sound.
        dataGlobal.hpGracza(30);
        Assert.Equal(70, PlayerPrefs.GetInt("hpGracza"));
        Assert.Equal("HP70/100", scena.gracz.hpGracza.text);
        Assert.Equal(0.7f, scena.gracz.hpGraczaImg.fillAmount, 3);
        Assert.Equal(1, scena.gracz.GetComponent<AudioSource>().playCount);
    }

    [Fact]
    public void hpAtZero_endsTheGame_storesFullHp_andLaterSwapsTheBannerForAFullscreenAd()
    {
        gra.graj();
        dataGlobal.admobAds.wlaczAdmobBanner();
        GameObject wstepny = GameObject.FindGameObjectWithTag("wstepnyUI");
        PlayerPrefs.SetInt("hpGracza", 5);
        // Damage of 9 on 5 hp goes below zero. The text shows HP 0/100, the stored hp resets to
        // 100, the game-over and camera-end animations start, and the player's AudioSource has
        // played twice.
        dataGlobal.hpGracza(9);
        Assert.True(dataGlobal.koniecGry);
        Assert.Equal("HP 0/100", scena.gracz.hpGracza.text);
        Assert.Equal(100, PlayerPrefs.GetInt("hpGracza"));
        Assert.True(GameObject.FindGameObjectWithTag("gameOver").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("anim_gameOver"));
        Assert.False(wstepny.activeSelf);
        Assert.True(Camera.main.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("anim_camEnd"));
        Assert.Equal(2, scena.gracz.GetComponent<AudioSource>().playCount);
        // The banner is still up at 7.9 s and is replaced by a fullscreen ad by 8.1 s.
        EngineHost.Run(7.9f);
        Assert.DoesNotContain(EngineHost.log, l => l.Contains("removed"));
        EngineHost.Run(0.2f);
        Assert.Contains(EngineHost.log, l => l.Contains("banner") && l.Contains("removed"));
        Assert.Contains(EngineHost.log, l => l.Contains("fullscreen") && l.Contains("shown"));
    }

    [Fact]
    public void camera_follows8Behind_or3WhenSomethingIsBehindThePlayerOrAboveTheCamera()
    {
        gra.graj();
        SmoothFollow2 sm = scena.kamera.GetComponent<SmoothFollow2>();
        EngineHost.Run(0.5f);
        // With nothing nearby, the camera sits 8 behind and 3 above the player at (0, 2.5, 0),
        // which is (0, 5.5, -8).
        Assert.Equal(8, sm.distance);
        Assert.True(Vector3.Distance(new Vector3(0, 5.5f, -8), scena.kamera.transform.position) < 0.01f);
        // A wall 5 units behind the player shortens the distance to 3. After the wall is
        // destroyed, a collider 5 units above the camera keeps it at 3.
        BoxCollider sciana = gra.dodaj<BoxCollider>("sciana", new Vector3(0, 2.5f, -5));
        EngineHost.Run(0.2f);
        Assert.Equal(3, sm.distance);
        Object.Destroy(sciana.gameObject);
        gra.dodaj<BoxCollider>("dach", scena.kamera.transform.position + scena.kamera.transform.up * 5);
        EngineHost.Run(0.3f);
        Assert.Equal(3, sm.distance);
    }

    [Fact]
    public void satisfactionBar_startsFull_andEmptiesOver30Seconds()
    {
        gra.graj();
        // The bar loses 1/30 per second, so it reads 0.5 after 15 s. It stops at 0 instead of
        // going negative, so one more second changes nothing.
        Assert.InRange(dataGlobal.poziomZadowolenia, 0.99f, 1);
        EngineHost.Run(15);
        Assert.InRange(dataGlobal.poziomZadowolenia, 0.49f, 0.51f);
        Assert.Equal(dataGlobal.poziomZadowolenia, Object.FindObjectsOfType<poziomZadowolenia>()[0].rt.localScale.x);
        EngineHost.Run(16);
        float koniec = dataGlobal.poziomZadowolenia;
        EngineHost.Run(1);
        Assert.InRange(koniec, -0.01f, 0);
        Assert.Equal(koniec, dataGlobal.poziomZadowolenia);
    }
}
