/*
 * Covers the bike, the summon menu and the jetpack. The wsiadz helper starts a run, places the
 * player 2 units from the bike, mounts with driveVehicle and holds the gas button for one second,
 * so tests that use it begin already riding. Counters such as iloscPrzyjazdu and iloscJetpack are
 * checked in PlayerPrefs and in their HUD texts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using dataGlobal = globalData.dataGlobal;

public class vehicleTests {

    static vehicleController wsiadz()
    {
        gra.graj();
        vehicleController vc = scena.gracz.GetComponent<vehicleController>();
        // The offset (2, 1.5, 0) from the bike puts the player close enough that come_in shows.
        gra.naMiejsce(scena.rower.transform.position + new Vector3(2, 1.5f, 0));
        vc.driveVehicle();
        vc.gaz_btn.GetComponent<gasVehicle>().OnPointerDown(new PointerEventData());
        EngineHost.Run(1);
        vc.gaz_btn.GetComponent<gasVehicle>().OnPointerUp(new PointerEventData());
        return vc;
    }

    [Fact]
    public void bike_comeInShowsNearIt_tapMounts_gasDrives_tapDismounts()
    {
        gra.graj();
        vehicleController vc = scena.gracz.GetComponent<vehicleController>();
        gra.naMiejsce(scena.rower.transform.position + new Vector3(2, 1.5f, 0));
        Assert.True(vc.come_in.activeSelf);
        Assert.True(vc.enabled);
        vc.driveVehicle();
        // Mounting parents the player to the bike and shows the stop and gas buttons. It also
        // makes the second command button non-interactable and plays bike_idle.
        Assert.Same(scena.rower.transform, scena.gracz.transform.parent);
        Assert.True(vc.stop_btn.activeSelf && vc.gaz_btn.activeSelf);
        Assert.False(scena.iboton.btnKomendy[1].interactable);
        Assert.True(vc.characterAnim.GetCurrentAnimatorStateInfo(0).IsName("bike_idle"));
        float z = scena.rower.transform.position.z;
        // One second of held gas moves the bike more than 2 units along z.
        vc.gaz_btn.GetComponent<gasVehicle>().OnPointerDown(new PointerEventData());
        EngineHost.Run(1);
        Assert.True(scena.rower.transform.position.z > z + 2);
        Assert.True(vc.enabled);

        // A second driveVehicle dismounts the player: no parent, player enabled, command button
        // usable again and naMaszynie false.
        vc.driveVehicle();
        Assert.Null(scena.gracz.transform.parent);
        Assert.True(scena.gracz.enabled);
        Assert.True(scena.iboton.btnKomendy[1].interactable);
        Assert.False(dataGlobal.naMaszynie);
    }

    [Fact]
    public void bike_stopBrakesWithRedLightDustAndSound_heldOver1sReversesWithWhiteLight()
    {
        vehicleController vc = wsiadz();
        Transform efekty = scena.rower.transform.FindChild("effects");
        Light swiatlo = efekty.FindChild("redLight").GetComponent<Light>();
        WheelCollider kolo = scena.rower.transform.FindChild("colliders").GetChild(0).GetComponent<WheelCollider>();
        // After 0.1 s of braking, the red light, the brake dust and the bicycleBreak sound are on,
        // and the wheel stops. Held past 1.3 s in total, the light turns white and rpm goes
        // negative.
        vc.stop_btn.GetComponent<stopVehicle>().OnPointerDown(new PointerEventData());
        EngineHost.Run(0.1f);
        Assert.True(swiatlo.enabled);
        Assert.Equal(Color.red, swiatlo.color);
        Assert.True(efekty.FindChild("brakeEffect").gameObject.activeSelf);
        Assert.Equal("bicycleBreak", scena.bHUD.GetComponent<AudioSource>().lastClip.name);
        Assert.Equal(0, kolo.rpm);
        EngineHost.Run(1.2f);
        Assert.Equal(Color.white, swiatlo.color);
        Assert.True(kolo.rpm < 0);
    }

    [Fact]
    public void summon_menuOpensAndCloses_aChargeSendsTheBikeFlyingToThePlayer()
    {
        gra.graj();
        ibotonCtrl b = scena.iboton;
        // aktywujBoton toggles the command menu open and shut. przyjedzDoGracza closes it and
        // spends a charge, taking the count from 3 to 2.
        b.aktywujBoton();
        Assert.True(b.komendy.gameObject.activeSelf);
        b.aktywujBoton();
        Assert.False(b.komendy.gameObject.activeSelf);
        b.aktywujBoton();
        b.przyjedzDoGracza();
        Assert.False(b.komendy.gameObject.activeSelf);
        Assert.Equal("x2", b.iloscPrzyjazduCount.text);
        Assert.Equal(2, PlayerPrefs.GetInt("iloscPrzyjazdu"));
        // During the flight bike_leci shows instead of meshes. After 2.1 s the summon object sits
        // at the player's position and the meshes return.
        Assert.True(b.iBoton.FindChild("bike_leci").gameObject.activeSelf);
        Assert.False(b.iBoton.FindChild("meshes").gameObject.activeSelf);
        EngineHost.Run(2.1f);
        Assert.Equal(scena.gracz.transform.position, b.iBoton.position);
        Assert.False(b.iBoton.FindChild("bike_leci").gameObject.activeSelf);
        Assert.True(b.iBoton.FindChild("meshes").gameObject.activeSelf);
    }

    [Fact]
    public void summon_withNoChargeLeft_onlyClosesTheMenu()
    {
        // With iloscPrzyjazdu at 0, the summon only closes the menu. The count stays 0 and the
        // object neither moves nor shows bike_leci.
        gra.graj(() => { PlayerPrefs.SetInt("score", 0); PlayerPrefs.SetInt("iloscPrzyjazdu", 0); });
        ibotonCtrl b = scena.iboton;
        Vector3 stoi = b.iBoton.position;
        b.aktywujBoton();
        b.przyjedzDoGracza();
        EngineHost.Run(1);
        Assert.False(b.komendy.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("iloscPrzyjazdu"));
        Assert.Equal(stoi, b.iBoton.position);
        Assert.False(b.iBoton.FindChild("bike_leci").gameObject.activeSelf);
    }

    [Fact]
    public void jetpack_climbsTo100WhileHeld_glidesDownOnRelease_andBurnsFuel()
    {
        gra.graj();
        scena.iboton.jetpack();
        jetpackCtrl j = scena.jetpack;
        Assert.True(j.gameObject.activeSelf);
        Assert.True(scena.iboton.im.enabled);
        Assert.Equal(1f, j.fill.fillAmount);
        // Holding thrust for 2 s lifts the player to about 22.5, widens the field of view to 90
        // and burns 0.1 of the fuel.
        j.OnPointerDown(new PointerEventData());
        EngineHost.Run(2);
        Assert.InRange(scena.gracz.transform.position.y, 22.3f, 22.7f);
        Assert.Equal(90, j.cam.fieldOfView);
        Assert.Equal(0.9f, j.fill.fillAmount, 3);
        // Starting at 99.5, one more held second ends between 100 and 100.2, so the climb tops out
        // at 100.
        scena.gracz.transform.position = new Vector3(0, 99.5f, 0);
        EngineHost.Run(1);
        Assert.InRange(scena.gracz.transform.position.y, 100, 100.2f);

        // After release the player drops about 20 units in a second and the view returns to 60.
        // Fuel then reads 0.845, which is 0.055 below the 0.9 it read at 2 s.
        j.OnPointerUp(new PointerEventData());
        EngineHost.Run(1);
        Assert.InRange(scena.gracz.transform.position.y, 79.8f, 80.4f);
        Assert.Equal(60, j.cam.fieldOfView);
        Assert.Equal(0.845f, j.fill.fillAmount, 3);
    }

    [Fact]
    public void jetpack_anEmptyTankUsesOneUp_andWithNoneInStockItStaysOff()
    {
        gra.graj();
        ibotonCtrl b = scena.iboton;
        b.jetpack();
        // A tank at 0.0001 runs dry within 0.1 s. That uses one jetpack from stock (5 to 4, shown
        // as x4) and turns the jetpack and its fuel flag off.
        scena.jetpack.fill.fillAmount = 0.0001f;
        EngineHost.Run(0.1f);
        Assert.Equal(4, PlayerPrefs.GetInt("iloscJetpack"));
        Assert.Equal("x4", scena.inventory[1].text);
        Assert.False(b.jetPackGO.activeSelf);
        Assert.False(dataGlobal.jetpackFuel);

        // With no jetpacks in stock, calling jetpack leaves jetPackGO inactive.
        PlayerPrefs.SetInt("iloscJetpack", 0);
        b.jetpack();
        Assert.False(b.jetPackGO.activeSelf);
    }
}
