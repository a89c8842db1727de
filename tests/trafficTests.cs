/*
 * Covers spawned traffic, the robots and a melee enemy. Cars and pedestrians are counted through
 * FindObjectsOfType and the dataGlobal counters. mechy starts a run and calls
 * rozpocznijTworzenieMechow before collecting the robots. The enemy test builds its enemy by hand
 * with an Animator, a collider, a die particle system and a body child.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using dataGlobal = globalData.dataGlobal;
using Object = UnityEngine.Object;

public class trafficTests {

    [Fact]
    public void traffic_fillsUpTo10CarsAnd6Pedestrians_andCarsVanishBeyond250()
    {
        gra.graj();
        // After 2.1 s exactly one car exists, 100 to 250 units from the player's auto_target, with
        // one pedestrian. By 30.1 s the caps of 10 cars and 6 pedestrians are reached, and at
        // least one NavMeshAgent is moving.
        EngineHost.Run(2.1f);
        samochod_ctrl auto = Object.FindObjectsOfType<samochod_ctrl>().Single();
        Assert.InRange(Vector3.Distance(auto.transform.position, scena.gracz.auto_target.position), 100, 250);
        Assert.Equal(1, dataGlobal.liczbaCywili);
        EngineHost.Run(28);
        Assert.Equal(10, Object.FindObjectsOfType<samochod_ctrl>().Length);
        Assert.Equal(6, dataGlobal.liczbaCywili);
        Assert.Contains(Object.FindObjectsOfType<NavMeshAgent>(), a => a.velocity.sqrMagnitude > 0);

        // Moving the player 2000 units away puts every car past 250. Within 6 s all cars are
        // removed and liczbaAut returns to 0.
        scena.gracz.transform.position = new Vector3(0, 2.5f, 2000);
        EngineHost.Run(6);
        Assert.Empty(Object.FindObjectsOfType<samochod_ctrl>());
        Assert.Equal(0, dataGlobal.liczbaAut);
    }

    static mechCtrl[] mechy()
    {
        gra.graj();
        scena.mechy.rozpocznijTworzenieMechow();
        return Object.FindObjectsOfType<mechCtrl>();
    }

    [Fact]
    public void robots_takeFreePoints_idle_shootThePlayerInRange_andDodajMechaRefillsThem()
    {
        mechCtrl[] m = mechy();
        Assert.Equal(4, m.Length);
        // Four robots are placed, and no spawn point holds more than one.
        Assert.All(scena.mechy.transform.Cast<Transform>(), p => Assert.InRange(p.childCount, 0, 1));
        EngineHost.Run(3.1f);
        Assert.True(m[0].anim.GetCurrentAnimatorStateInfo(0).IsName("mech_idle_cd"));

        // The player stands 5 units off the first robot with attack set, and frames run until hp
        // first drops. One hit costs 5 to 9 hp and disables the player for about half a second.
        gra.naMiejsce(m[0].transform.position + new Vector3(5, 2.5f, 0));
        m[0].attack = true;
        for (int i = 0; i < 300 && PlayerPrefs.GetInt("hpGracza") == 100; i++) EngineHost.Frame();
        Assert.InRange(PlayerPrefs.GetInt("hpGracza"), 91, 95);
        Assert.False(scena.gracz.enabled);
        EngineHost.Run(0.52f);
        Assert.True(scena.gracz.enabled);
        // Waiting until trafionyGracz is scheduled, then moving the player away, checks that the
        // pending hit runs without an exception in the log.
        for (int i = 0; i < 300 && !m[0].IsInvoking("trafionyGracz"); i++) EngineHost.Frame();
        gra.naMiejsce(m[0].transform.position + new Vector3(0, 2.5f, 5));
        EngineHost.Run(0.5f);
        Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception in"));

        // With liczbaMechow forced to 2, dodajMecha brings the robot count from 4 to 6 and shows a
        // banner ad.
        dataGlobal.liczbaMechow = 2;
        dataGlobal.dodajMecha();
        Assert.Equal(6, Object.FindObjectsOfType<mechCtrl>().Length);
        Assert.Contains(EngineHost.log, l => l.Contains("banner") && l.Contains("shown"));
    }

    [Fact]
    public void robot_turnsToLookWhenThePlayerIsGone_andStopsAttackingBeyond100()
    {
        mechCtrl m = mechy()[0];
        // At 80 units the robot keeps attacking and turns to look for the player. At 150 it drops
        // attack and shows its first signal object, and hp stays at 100.
        gra.naMiejsce(m.transform.position + new Vector3(0, 2.5f, 80));
        m.attack = true;
        float kierunek = m.transform.eulerAngles.y;
        EngineHost.Run(2.5f);
        Assert.NotEqual(kierunek, m.transform.eulerAngles.y);
        Assert.True(m.attack);

        gra.naMiejsce(m.transform.position + new Vector3(0, 2.5f, 150));
        EngineHost.Run(2.5f);
        Assert.False(m.attack);
        Assert.True(m.sygnal[0].activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("hpGracza"));
    }

    [Fact]
    public void enemy_blocksForHalfASecond_facesThePlayerWhenHit_andDiesOnTheSixthHit()
    {
        gra.graj();
        GameObject g = scena.nowy("black_enemy");
        g.transform.position = new Vector3(10, 2.5f, 0);
        Animator a = g.AddComponent<Animator>();
        g.AddComponent<BoxCollider>();
        ParticleSystem die = scena.dodaj<ParticleSystem>("die", g.transform);
        GameObject body = scena.nowy("body", g.transform);
        enemy e = g.AddComponent<enemy>();
        e.mainCharacter = scena.gracz.transform;
        e.hitten = true;
        EngineHost.Frame();
        // Setting hitten turns the enemy to face the player at the origin within one frame: from x
        // 10 that is a yaw of 270.
        Assert.Equal(270, g.transform.eulerAngles.y, 1);
        a.SetBool("block", true);
        // timeForHit clears the block flag between 0.4 and 0.6 s later.
        e.timeForHit();
        EngineHost.Run(0.4f);
        Assert.True(a.GetBool("block"));
        EngineHost.Run(0.2f);
        Assert.False(a.GetBool("block"));

        // Five hits leave the collider in place. The sixth removes it and plays die_black_enemy.
        // Within a second the die particles start and body hides, and the object is gone 4 s after
        // that hit.
        for (int i = 0; i < 5; i++) e.healthSubtract();
        EngineHost.Frame();
        Assert.NotNull(g.GetComponent<BoxCollider>());
        e.healthSubtract();
        EngineHost.Frame();
        Assert.Null(g.GetComponent<BoxCollider>());
        Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("die_black_enemy"));
        EngineHost.Run(1);
        Assert.True(die.isPlaying);
        Assert.False(body.activeSelf);
        EngineHost.Run(3);
        Assert.True(e == null);
    }
}
