/*
 * Checks timed behaviour on a fresh scene: the ad and fan-page components, and znisz, which
 * destroys its object after a delay. The tests advance the engine clock with EngineHost.Run and
 * read results from EngineHost.log, PlayerPrefs and Unity's overloaded null check on destroyed
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class adsTests {

    [Fact]
    public void ads_revmobFullscreenEvery120s_itsLinkOpens_andTheFanPageIsStoredAndItsButtonGoes()
    {
        EngineHost.NewScene();
        PlayerPrefs.DeleteAll();
        revmobShow revmob = scena.dodaj<revmobShow>("revmob");
        facebookOpenUrl fb = scena.dodaj<facebookOpenUrl>("fbLike");
        // 240.1 seconds covers two 120-second intervals plus a small margin, so exactly two
        // fullscreen log lines are expected.
        EngineHost.Run(240.1f);
        Assert.Equal(2, EngineHost.log.Count(l => l.Contains("fullscreen ad")));
        revmob.openLink();
        Assert.Contains(EngineHost.log, l => l.Contains("link opened"));
        fb.openFb();
        Assert.Contains("OpenURL http://fanpage.example/like-us", EngineHost.log);
        Assert.Equal(1, PlayerPrefs.GetInt("fbLikeUs"));
        EngineHost.Run(0.6f);
        Assert.True(fb == null);
    }

    [Fact]
    public void timedEffects_removeThemselves_pointsAfterHalfASecond()
    {
        EngineHost.NewScene();
        GameObject punkty = scena.nowy("punkty");
        punkty.AddComponent<znisz>();
        GameObject plomien = scena.nowy("plomien");
        plomien.AddComponent<znisz>().czasDoZniszczenia = 2;
        EngineHost.MakeAsset(punkty);
        EngineHost.MakeAsset(plomien);
        // Both clones are made from assets. punkty keeps the component's default delay and must be
        // gone by 0.6 s. plomien's delay of 2 must outlast 0.6 s but not 2.1 s.
        Object p = Object.Instantiate(punkty), e = Object.Instantiate(plomien);
        EngineHost.Run(0.6f);
        Assert.True(p == null);
        Assert.False(e == null);
        EngineHost.Run(1.5f);
        Assert.True(e == null);
    }
}
