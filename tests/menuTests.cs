/*
 * Checks the Play button and the HUD values a run starts with. The tests call playGameOn on a
 * scene built by gra.nowa. The Amazon case sets the menu's amazon flag in the hook that runs
 * before the first frame, then reads the outcome from EngineHost.quit and the player's enabled
 * state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class menuTests {

    [Fact]
    public void playButton_adBuild_switchesTheGameOn()
    {
        gra.nowa();
        EngineHost.Run(2f);
        scena.menu.playGameOn();
        EngineHost.Frame();
        Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception in"));
        playGame m = scena.menu;
        // Every gameplay object must be active after Play, and the assert message names any that
        // is not.
        foreach (GameObject g in new[] { m.gameCtrl, m.iBoton, m.strzelaj, m.celownik, m.mainCam, m.Joystick, m.poziomZadowolenia })
            Assert.True(g.activeSelf, g.name);
        Assert.True(scena.gracz.enabled);
        Assert.True(m.camA == null);
        Assert.True(m.title.GetCurrentAnimatorStateInfo(0).IsName("menu_anim"));
        Assert.True(m.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("play_anim"));
    }

    [Fact]
    public void amazonBuild_quitsWhenThePurchaseIsUnpaid_andPlaysWithTheSkuOwned()
    {
        gra.nowa(() => scena.menu.amazon = true);
        scena.menu.playGameOn();
        Assert.True(EngineHost.quit);
        Assert.False(scena.gracz.enabled);
        // The sku is the sixth space-separated word of the single purchase log line. Adding it to
        // AMN_PlayerData makes the next run play instead of quitting.
        string sku = EngineHost.log.Single(l => l.Contains("purchase of")).Split(' ')[5];

        AMN_PlayerData.AddNewSKU(sku);
        gra.nowa(() => scena.menu.amazon = true);
        scena.menu.playGameOn();
        Assert.False(EngineHost.quit);
        Assert.True(scena.gracz.enabled);
    }

    [Fact]
    public void firstRun_seedsTheStats_andTheHudShowsThem()
    {
        gra.graj();
        mainCharacterCtrl g = scena.gracz;
        string[] klucze = { "score", "exp", "level", "iloscPrzyjazdu", "iloscJetpack", "iloscRakiet", "hpGracza" };
        // A first run seeds iloscPrzyjazdu 3, iloscJetpack 5, iloscRakiet 25 and hpGracza 100,
        // with the other keys at 0. The HUD shows these as x3, x5, x25 and a full bar.
        Assert.Equal(new[] { 0, 0, 0, 3, 5, 25, 100 }, klucze.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { "0", "EXP 0/100", "0", "HP100/100", "x3", "x5", "x25" },
            new[] { g.score, g.exp, g.level, g.hpGracza }.Concat(g.invetory).Select(t => t.text));
        Assert.Equal(1f, g.hpGraczaImg.fillAmount);
    }

    [Fact]
    public void laterRun_theHpBarShowsTheStoredHp()
    {
        // Keys set in the hook before the first frame are shown instead of first-run values:
        // stored hp 40 gives HP40/100 and a 0.4 fill.
        gra.graj(() => { PlayerPrefs.SetInt("score", 7); PlayerPrefs.SetInt("hpGracza", 40); });
        Assert.Equal("7", scena.gracz.score.text);
        Assert.Equal("HP40/100", scena.gracz.hpGracza.text);
        Assert.Equal(0.4f, scena.gracz.hpGraczaImg.fillAmount, 3);
    }
}
