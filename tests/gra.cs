using System;
using System.Collections.Generic;
using System.Reflection;
using CnControls;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new scene of the game, cleared PlayerPrefs and dataGlobal, and a seeded Random.
public static class gra {

    public static void nowa(Action przed = null, bool czyscPrefs = true)
    {
        if (czyscPrefs) PlayerPrefs.DeleteAll();
        foreach (FieldInfo f in typeof(globalData.dataGlobal).GetFields(BindingFlags.Static | BindingFlags.Public))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        globalData.dataGlobal.auta = new List<GameObject>();
        globalData.dataGlobal.anteny = new List<GameObject>();
        globalData.dataGlobal.rodzajItemu = "jetpack";
        dragItem.itemBeingDragged = null;
        CnInputManager.SetAxis("Horizontal", 0);
        CnInputManager.SetAxis("Vertical", 0);
        UnityEngine.Random.InitState(7);
        scena.zbuduj();
        if (przed != null) przed();
        EngineHost.Frame();
    }

    // The scene after the Play button.
    public static void graj(Action przed = null, bool czyscPrefs = true)
    {
        nowa(przed, czyscPrefs);
        scena.menu.playGameOn();
        EngineHost.Frame();
    }

    public static T dodaj<T>(string name, Vector3 position, Transform parent = null, string tag = "Untagged") where T : Component
    {
        T c = scena.dodaj<T>(name, parent, tag);
        c.transform.position = position;
        return c;
    }

    // A stack of a mineral in an inventory slot, its count stored as the game stores it.
    public static dragItem stos(string tag, int ile, int slot)
    {
        PlayerPrefs.SetInt(tag, ile);
        GameObject item = (GameObject)Object.Instantiate(Resources.Load("inventory/" + tag));
        item.transform.SetParent(scena.minerals.GetChild(slot));
        return item.GetComponent<dragItem>();
    }

    public static void naMiejsce(Vector3 position)
    {
        scena.gracz.transform.position = position;
        EngineHost.Run(0.04f);
    }
}
