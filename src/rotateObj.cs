/*
 * A spinning mineral pickup that removes itself after a random 15 to 50 s unless it is collected
 * first. When the player touches it, it plays a sound, hides itself and drops its collider, and
 * records its tag in PlayerPrefs. It then either raises the count of a matching inventory item or
 * instantiates a new item into an empty slot. Finally it shows the matching info panel under the
 * player for 1.5 s and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class rotateObj : MonoBehaviour {

    string tagOfmineral;
    Transform minerals_info;
    Transform proxyChild;
    GameObject gameCtrl;
    builderHUD bHUD;
    public List<Transform> allMineralsSlot = new List<Transform>();
    public List<string> allMineralTags = new List<string>();
    int countOfItem;
    Transform thisMineralSlot;
    GameObject proxy;
    static Dictionary<string, int> qd;

    void OnEnable()
    {
        gameCtrl = GameObject.FindGameObjectWithTag("gameCtrl");
        // The float Random.Range picks a delay between 15 and 50 s. Each time the object is
        // enabled, another timer is scheduled.
        Invoke("destroy",Random.Range(15f,50f));
    }

    void Update () {
        transform.Rotate(Vector3.up * 150f * Time.deltaTime, Space.World);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            bHUD = gameCtrl.GetComponent<builderHUD>();
            StartCoroutine(bHUD.audioManager("collectItem",0f));
            transform.GetComponent<MeshRenderer>().enabled = false;
            // Removing the BoxCollider stops further trigger calls, so the pickup is counted once
            // even though the object stays alive for the 1.5 s info display.
            Destroy(transform.GetComponent<BoxCollider>());
            tagOfmineral = transform.tag;
            // The player's child at index 2 holds the info panels, and openMineralInfo reads its
            // children 0 to 2.
            minerals_info = coll.transform.GetChild(2).transform;

            // Creates the key with the value 1 only the first time this tag is collected; an
            // existing value is left unchanged.
            if (!PlayerPrefs.HasKey(transform.tag))
                PlayerPrefs.SetInt(transform.tag, 1);

            Transform inv = bHUD.inventory;

            Transform minerals = inv.transform.FindChild("left_side").FindChild("minerals");
            // Builds two lists that line up index for index: for each slot, either the item inside
            // it (child 0) or the empty slot itself, together with that entry's tag.
            for (int i = 0; i < minerals.transform.childCount; i++)
            {
                Transform mineral = minerals.transform.GetChild(i);
                if (mineral.childCount == 0)
                {
                    allMineralsSlot.Add(mineral);
                    allMineralTags.Add(mineral.tag);
                }
                else
                {
                    allMineralsSlot.Add(mineral.GetChild(0));
                    allMineralTags.Add(mineral.GetChild(0).tag);
                }
            }

            // Walks the slots in order and stops at the first one that decides the outcome. A slot
            // holding an item with this tag gets its count raised. At the first empty slot, any
            // listed entry with this tag gets its count raised; otherwise a new item is placed in
            // that empty slot. Example: slots [wood, empty, leaves] with a leaves pickup: slot 0
            // doesn't match, slot 1 is empty and leaves is in the list, so the leaves item in slot
            // 2 is incremented.
            for (int i = 0; i < minerals.transform.childCount; i++)
            {
                thisMineralSlot = minerals.transform.GetChild(i);
                if(thisMineralSlot.transform.childCount == 1)
                {
                    if (thisMineralSlot.transform.GetChild(0).tag == transform.tag)
                    {
                        thisMineralSlot.transform.GetChild(0).GetComponent<dragItem>().activateCount();
                        break;
                    }
                        
                }
                else if (thisMineralSlot.transform.childCount == 0)
                {
                    if (allMineralTags.Contains(transform.tag))
                    {
                        Transform obiekty = allMineralsSlot.Find(obiekt => obiekt.tag == transform.tag);
                        obiekty.transform.GetComponent<dragItem>().activateCount();
                        break;
                    }
                        

                    // The prefab path is inventory/ plus this object's tag, so each collectable
                    // tag needs a matching prefab under Resources/inventory.
                    proxy = Instantiate(Resources.Load("inventory/" + transform.tag)) as GameObject;
                    
                    proxy.transform.SetParent(thisMineralSlot);

                    proxy.transform.localPosition = Vector3.zero;
                    break;
                }
            }

                openMineralInfo();
        }
    }

    void destroy()
    {
        // When this is its parent's only child, the whole parent is destroyed, and this object
        // goes with it.
        if (transform.parent.childCount == 1)
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }

    void openMineralInfo()
    {
        foreach (Transform child in minerals_info.transform)
        {
            child.transform.gameObject.SetActive(false);
        }

        // Each known tag shows one fixed child of minerals_info after all panels are hidden.
        // deactiv hides that panel again 1.5 s later and destroys this pickup.
        switch (tagOfmineral)
        {
            case "wood":
                proxyChild = minerals_info.transform.GetChild(0).transform;
                proxyChild.transform.gameObject.SetActive(true);
                break;
            case "leaves":
                proxyChild = minerals_info.transform.GetChild(1).transform;
                proxyChild.transform.gameObject.SetActive(true);
                break;
            case "seed":
                proxyChild = minerals_info.transform.GetChild(2).transform;
                proxyChild.transform.gameObject.SetActive(true);
                break;
        }
        Invoke("deactiv", 1.5f);
    }

    void deactiv()
    {
        proxyChild.transform.gameObject.SetActive(false);
        Destroy(transform.gameObject);
    }




}
