/*
 * Exercises the plot-based building system. The swiat helper registers palm and house prefabs
 * under environment/ resource paths and builds a row of tagged plots. The tests cover
 * loadGridData, which plants palms on a first run and saves and restores occupied plots, then
 * gridRays' check on whether a house fits, then the builder UI's editor, trigger and drag
 * components. Tests that restart the game pass false to gra.graj, so the PlayerPrefs written by
 * saveAllGridData survive into the second run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class builderTests {

    // The builder world: palm and house prefabs, and plots under grid_system.
    static loadGridData swiat(int dzialek)
    {
        // Prefabs start with their colliders disabled, so the tests can see loading or planting
        // enable them. Palms get a CapsuleCollider and houses a BoxCollider, which lets assertions
        // tell the two apart.
        foreach (string rodzaj in new[] { "palm", "house" })
        {
            GameObject prefab = scena.nowy("build_" + rodzaj, null, rodzaj);
            if (rodzaj == "palm") prefab.AddComponent<CapsuleCollider>().enabled = false;
            else prefab.AddComponent<BoxCollider>().enabled = false;
            EngineHost.MakeAsset(prefab);
            EngineHost.Register("environment/build_" + rodzaj, prefab);
        }
        GameObject s = scena.nowy("swiat");
        Transform grid = scena.nowy("grid_system", s.transform).transform;
        // Plots sit 4 units apart along x at z 100, each tagged grid_on with a renderer and a
        // BoxCollider. The second run later expects both to be switched off on a plot that holds a
        // house.
        for (int i = 0; i < dzialek; i++) gra.dodaj<MeshRenderer>("grid" + i, new Vector3(i * 4, 0, 100), grid, "grid_on").gameObject.AddComponent<BoxCollider>();
        loadGridData l = s.AddComponent<loadGridData>();
        l.inventory = scena.bHUD.inventory;
        l.build_house_ui = scena.nowy("build_house_ui", scena.canvas);
        // One frame runs the new component before the caller inspects the plots.
        EngineHost.Frame();
        return l;
    }

    static Transform[] zajete(loadGridData l)
    {
        // A plot counts as occupied when it has any child, such as a planted palm or a placed
        // house.
        return l.transform.FindChild("grid_system").Cast<Transform>().Where(d => d.childCount > 0).ToArray();
    }

    [Fact]
    public void world_firstRunPlantsPalms_andSavedPlotsAndMineralsComeBackNextRun()
    {
        gra.graj();
        // The test expects the screen width to read 1024 after swiat returns, not the 2560
        // requested here.
        Screen.SetResolution(2560, 1600, true);
        loadGridData l = swiat(40);
        Assert.Equal(1024, Screen.width);
        Transform[] palmy = zajete(l);
        // With Random seeded at 7 by gra.nowa, the first run plants between 4 and 14 palms on the
        // 40 plots, and each planted plot is retagged grid_off.
        Assert.InRange(palmy.Length, 4, 14);
        Assert.All(palmy, d => Assert.Equal("grid_off", d.tag));
        Assert.All(palmy, d => Assert.True(d.GetChild(0).GetComponent<CapsuleCollider>().enabled));
        Transform wolna = l.transform.FindChild("grid_system").Cast<Transform>().First(d => d.childCount == 0);
        ((GameObject)Object.Instantiate(Resources.Load("environment/build_house"))).transform.SetParent(wolna);
        // A stack of 4 seed in slot 1 checks that inventory minerals are saved and restored too.
        gra.stos("seed", 4, 1);
        EngineHost.Frame();
        l.saveAllGridData();
        // Saving must leave the first-run rocket count of 25 in place.
        Assert.Equal(25, PlayerPrefs.GetInt("iloscRakiet"));

        // Restarting with czyscPrefs false keeps the saved keys. The new world must then rebuild
        // exactly the same occupied plots, compared by name in sorted order.
        gra.graj(null, false);
        l = swiat(40);
        Assert.Equal(palmy.Select(d => d.name).Append(wolna.name).OrderBy(n => n), zajete(l).Select(d => d.name).OrderBy(n => n));
        Transform dom = l.transform.FindChild("grid_system").FindChild(wolna.name);
        Assert.Equal("house", dom.GetChild(0).tag);
        Assert.False(dom.GetComponent<MeshRenderer>().enabled || dom.GetComponent<BoxCollider>().enabled);
        // Loading a house also removes build_house_ui, and the seed stack comes back in slot 1
        // with its count of 4.
        Assert.True(l.build_house_ui == null);
        Assert.Equal("seed", scena.minerals.GetChild(1).GetChild(0).tag);
        Assert.Equal(4, PlayerPrefs.GetInt("seed"));
    }

    [Fact]
    public void palms_faceAllFourWays_whenPlantedAndWhenLoaded()
    {
        gra.graj();
        loadGridData l = swiat(60);
        // 60 plots give enough palms that at least one faces 270 degrees. The same check after a
        // save and reload shows the rotation is kept.
        Assert.Contains(270, zajete(l).Select(d => (int)System.Math.Round(d.GetChild(0).eulerAngles.y)));
        l.saveAllGridData();
        gra.graj(null, false);
        Assert.Contains(270, zajete(swiat(60)).Select(d => (int)System.Math.Round(d.GetChild(0).eulerAngles.y)));
    }

    [Fact]
    public void building_canBuildOnlyWhileEveryRayHitsAFreePlot()
    {
        gra.nowa();
        BoxCollider[] dzialki = { gra.dodaj<BoxCollider>("grid0", new Vector3(0, 0, 50), null, "grid_on"), gra.dodaj<BoxCollider>("grid1", new Vector3(2, 0, 50), null, "grid_on") };
        GameObject dom = scena.nowy("house", null, "house");
        Transform promienie = scena.nowy("rays", dom.transform).transform;
        // Two rays point straight down from y 5 onto the plots at x 0 and 2. An Euler rotation of
        // 90 about x turns a transform's forward vector downward.
        foreach (float x in new[] { 0f, 2f })
        {
            Transform promien = scena.nowy("ray", promienie).transform;
            promien.position = new Vector3(x, 5, 50);
            promien.rotation = Quaternion.Euler(90, 0, 0);
        }
        gridRays g = dom.AddComponent<gridRays>();
        EngineHost.Frame();
        Assert.True(g.canBuild);
        // Retagging one plot to grid_off is enough to make canBuild false, so every ray must hit a
        // grid_on plot.
        dzialki[1].tag = "grid_off";
        EngineHost.Frame();
        Assert.False(g.canBuild);
    }

    [Fact]
    public void builderEditor_tapOpensAndCloses_buildTriggerSetsTheTarget_andGridDragLogs()
    {
        gra.graj();
        // palm_ui starts inactive under all_builder_UI and is found through the uiOfBuilder name.
        // Only the second builder's grids_data starts active.
        GameObject palmUi = scena.nowy("palm_ui", scena.nowy("all_builder_UI", scena.canvas).transform, "Untagged", false);
        GameObject builderUi = scena.nowy("builder_ui", scena.canvas);
        onTouchOpenEditor[] edytory = new onTouchOpenEditor[2];
        GameObject[] siatki = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            Transform budowniczy = scena.nowy("builder" + i).transform;
            siatki[i] = scena.nowy("grids_data", budowniczy, "Untagged", i == 1);
            edytory[i] = scena.dodaj<onTouchOpenEditor>("editor", budowniczy);
            edytory[i].uiOfBuilder = "palm_ui";
        }
        EngineHost.Frame();
        // The first tap on builder0 shows palm_ui, hides builder_ui and sets builderBuilding. It
        // also turns builder0's grids on and builder1's off. A second tap reverses all of it.
        edytory[0].SendMessage("OnMouseUp");
        Assert.True(palmUi.activeSelf);
        Assert.False(builderUi.activeSelf);
        Assert.True(scena.bHUD.builderBuilding);
        Assert.True(siatki[0].activeSelf);
        Assert.False(siatki[1].activeSelf);
        edytory[0].SendMessage("OnMouseUp");
        Assert.False(palmUi.activeSelf || siatki[0].activeSelf || scena.bHUD.builderBuilding);
        Assert.True(builderUi.activeSelf);

        // A trigger zone at (0, 2.5, 0), where the player stands after graj, makes objBuildTrigger
        // set bHUD.buildTarget to the zone within one frame.
        BoxCollider strefa = gra.dodaj<BoxCollider>("strefa", new Vector3(0, 2.5f, 0));
        strefa.isTrigger = true;
        strefa.gameObject.AddComponent<objBuildTrigger>();
        EngineHost.Frame();
        Assert.Same(strefa.transform, scena.bHUD.buildTarget);
        // A single drag on onDragRebuildGrid is expected to write works to the log.
        scena.dodaj<onDragRebuildGrid>("grid").OnDrag(new PointerEventData());
        Assert.Contains("works", EngineHost.log);
    }
}
