/*
 * Covers picking up minerals and moving stacks between inventory slots and the crafting table. The
 * mineral helper builds a trigger-collider object with rotateObj under a new group object.
 * przeciagnij replays a full drag: begin, drag, drop on the target's dropItem, end, then one
 * frame. Counts are read back from PlayerPrefs under the mineral's tag, the same way gra.stos
 * stores them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class inventoryTests {

    static rotateObj mineral(string tag, Vector3 position)
    {
        // Each call makes its own group object, and the expiry test expects that group to be
        // destroyed along with the mineral.
        GameObject m = scena.nowy(tag, scena.nowy("mineraly").transform, tag);
        m.transform.position = position;
        m.AddComponent<MeshRenderer>();
        m.AddComponent<BoxCollider>().isTrigger = true;
        return m.AddComponent<rotateObj>();
    }

    static void przeciagnij(dragItem item, Transform cel)
    {
        PointerEventData e = new PointerEventData();
        item.OnBeginDrag(e);
        item.OnDrag(e);
        // The drop reaches the target's dropItem before OnEndDrag, the order Unity's event system
        // uses for a pointer drag.
        cel.GetComponent<dropItem>().OnDrop(e);
        item.OnEndDrag(e);
        EngineHost.Frame();
    }

    [Fact]
    public void mineral_touched_fillsAFreeSlotOrStacks_andShowsItsInfoFor1_5s()
    {
        gra.graj();
        // The mineral at the origin overlaps the player, so 0.1 s is enough for the pickup to fill
        // slot 0.
        rotateObj drewno = mineral("wood", Vector3.zero);
        EngineHost.Run(0.1f);
        Transform slot = scena.minerals.GetChild(0);
        Assert.Equal("wood", slot.GetChild(0).tag);
        Assert.Equal(1, PlayerPrefs.GetInt("wood"));
        Assert.Equal("collectItem", scena.bHUD.GetComponent<AudioSource>().lastClip.name);
        GameObject info = scena.gracz.transform.GetChild(2).FindChild("wood").gameObject;
        Assert.True(info.activeSelf);
        // The 1.5 s run removes the picked-up mineral and also hides its info panel under the
        // player's third child.
        EngineHost.Run(1.5f);
        Assert.True(drewno == null);
        Assert.False(info.activeSelf);

        // A second wood stacks into the same slot, shown as x2, and slot 1 stays empty.
        mineral("wood", Vector3.zero);
        EngineHost.Run(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("wood"));
        Assert.Equal("x2", slot.GetChild(0).GetComponent<dragItem>().countText.text);
        Assert.Equal(0, scena.minerals.GetChild(1).childCount);
    }

    [Fact]
    public void mineral_untouched_expiresWithItsGroupWithin50s()
    {
        gra.nowa();
        // Placed at (50, 0, 50) in a scene started with nowa, the mineral is never touched. It
        // must survive 14.9 s and be gone, with its group, by 50.1 s.
        rotateObj m = mineral("seed", new Vector3(50, 0, 50));
        Transform grupa = m.transform.parent;
        EngineHost.Run(14.9f);
        Assert.False(m == null);
        EngineHost.Run(35.2f);
        Assert.True(m == null && grupa == null);
    }

    [Fact]
    public void drop_onAnEmptySlotMoves_onTheTableCopiesAndTakesOne_onTheSameMineralStacks()
    {
        gra.graj();
        dragItem drewno = gra.stos("wood", 3, 0);
        Transform slot = scena.minerals.GetChild(2), stol = GameObject.Find("stol").transform;
        EngineHost.Frame();
        przeciagnij(drewno, slot);
        Assert.Same(slot, drewno.transform.parent);

        // Dropping on the table keeps the stack in its slot, puts a craftMode copy on the table
        // and takes one unit, so 3 becomes 2. Dropping the copy back on the slot destroys it and
        // restores 3.
        przeciagnij(drewno, stol);
        dragItem kopia = stol.GetChild(0).GetComponent<dragItem>();
        Assert.True(kopia.craftMode);
        Assert.Equal(2, PlayerPrefs.GetInt("wood"));
        Assert.Equal("x2", drewno.countText.text);
        Assert.Same(slot, drewno.transform.parent);

        przeciagnij(kopia, slot);
        Assert.True(kopia == null);
        Assert.Equal(3, PlayerPrefs.GetInt("wood"));
        Assert.Equal(1, slot.childCount);
    }

    [Fact]
    public void drop_theLastOnTheTableRemovesTheStack_andTheCopyTakenOffBecomesAnItem()
    {
        gra.graj();
        dragItem drewno = gra.stos("wood", 1, 0);
        Transform stol = GameObject.Find("stol").transform;
        EngineHost.Frame();
        // With a count of 1 the last unit goes to the table, so the stack is destroyed and the
        // wood key is deleted.
        przeciagnij(drewno, stol);
        Assert.True(drewno == null);
        Assert.False(PlayerPrefs.HasKey("wood"));

        dragItem kopia = stol.GetChild(0).GetComponent<dragItem>();
        // Taking the table copy to a slot turns it into a normal item there, with a count of 1.
        przeciagnij(kopia, scena.minerals.GetChild(3));
        Assert.False(kopia.craftMode);
        Assert.Same(scena.minerals.GetChild(3), kopia.transform.parent);
        Assert.Equal(1, PlayerPrefs.GetInt("wood"));

        // A stack of 0 dropped on the table creates no copy and leaves the count at 0.
        przeciagnij(gra.stos("seed", 0, 1), stol);
        Assert.Equal(0, stol.childCount);
        Assert.Equal(0, PlayerPrefs.GetInt("seed"));
    }
}
