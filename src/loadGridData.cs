/*
 * Builds the island's plot grid and the inventory mineral slots, and restores them from
 * PlayerPrefs. When the "world" key is missing, Start makes a new world by putting palms on random
 * plots. Otherwise it rebuilds each plot and slot whose child name has a saved key.
 * saveAllGridData does the reverse: for every plot and slot it stores the tag of its first child
 * under the child's name, and Start later switches on that string. Start must run before saving,
 * because it is where gridSystem is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;

public class loadGridData : MonoBehaviour
{
    /// <summary>
    /// Child named grid_system; each of its children is a plot, keyed in PlayerPrefs by its own
    /// name. It is set only in Start, so saveAllGridData depends on Start having run.
    /// </summary>
    GameObject gridSystem;
    GameObject gameCtrl;
    [Header("The sizes to invest")]
    public List<Transform> allGrids;
    /// <summary>
    /// Shared by both restore loops; holds the object just created for the current plot or slot.
    /// </summary>
    GameObject loadedItem;
    /// <summary>
    /// Y-axis facing picked per plot. Because it is a field, it keeps the last pick between loop
    /// iterations.
    /// </summary>
    Quaternion rotFace;
    [Header("UI")]
    public GameObject build_house_ui;
    public Transform inventory;
    List<Transform> allInventory;
    
    void Start()
    {
        // Only a screen of exactly 2560x1600 is switched to 1024x600 fullscreen; every other size
        // is left alone.
        if (Screen.width == 2560 && Screen.height == 1600){ ///CONFIG FOR TABLETS!!!!
            Screen.SetResolution(1024,600,true);
        }

        gameCtrl = GameObject.FindGameObjectWithTag("gameCtrl"); 
        builderHUD bHUD = gameCtrl.GetComponent<builderHUD>();
        gridSystem = transform.FindChild("grid_system").gameObject;
        // The "world" key marks that a world exists. It is written here before any plot is filled,
        // so a later start takes the restore branch even if saveAllGridData never ran and no plot
        // keys exist.
        if (!PlayerPrefs.HasKey("world"))
        {
            PlayerPrefs.SetString("world","world");
            for (int i = 0; i < gridSystem.transform.childCount; i++)
            {
                GameObject gridParent = gridSystem.transform.GetChild(i).gameObject;
                // Random.Range with ints excludes the upper bound, so rand is 1 to 5. A plot gets
                // a palm only on 1, which is about one plot in five.
                int rand = Random.Range(1,6);
                if (rand == 1)
                {
                    // The result is 1 to 4, one quarter-turn each: 1 keeps identity and 4 gives
                    // 270 degrees.
                    int randRot = Random.Range(1,5);
                    if (randRot == 1)
                    {
                        rotFace = Quaternion.identity;
                    }
                    
                    else if (randRot == 2)
                    {
                        rotFace = Quaternion.Euler(00,90,00);
                    }
                    
                    else if (randRot == 3)
                    {
                        rotFace = Quaternion.Euler(00,180,00);
                    }
                    
                    else if (randRot == 4)
                    {
                        rotFace = Quaternion.Euler(00,270,00);
                    }
                    GameObject palmWhole  = Instantiate(Resources.Load("environment/build_palm", typeof(GameObject)), gridParent.transform.position, Quaternion.identity) as GameObject;
                    palmWhole.transform.SetParent(gridParent.transform);               
    	            // SetParent keeps the world position, so the local offset is set after
    	            // parenting; the palm then sits one unit along the plot's local forward.
    	            palmWhole.transform.localPosition = Vector3.forward;
    	            // Rotation is set in world space, not relative to the plot.
    	            palmWhole.transform.rotation = rotFace;

                    CapsuleCollider coll = palmWhole.GetComponent<CapsuleCollider>();
                    coll.enabled = true;
                    // grid_off marks the plot as taken. Unlike the restore branch, this branch
                    // leaves the plot's renderer and collider on.
                    gridParent.tag = "grid_off";
                }
            }
        }else{
            for (int i = 0; i < gridSystem.transform.childCount; i++)
            {
                Transform gridParent = gridSystem.transform.GetChild(i);
                // Only plots with a saved key are rebuilt. saveAllGridData deletes the key of an
                // empty plot, so empty plots are skipped here.
                if (PlayerPrefs.HasKey(gridParent.name))
                {
                    int randRot = Random.Range(1,5);
                    if (randRot == 1)
                    {
                        rotFace = Quaternion.identity;
                    }
                    
                    else if (randRot == 2)
                    {
                        rotFace = Quaternion.Euler(00,90,00);
                    }
                    
                    else if (randRot == 3)
                    {
                        rotFace = Quaternion.Euler(00,180,00);
                    }
                    
                    else if (randRot == 4)
                    {
                        rotFace = Quaternion.Euler(00,270,00);
                    }
                    // The saved value is the tag the first child had at save time, so only items
                    // tagged exactly palm or house are recreated.
                    string jakiTagMaDac = PlayerPrefs.GetString(gridParent.name);
                 
                    switch (jakiTagMaDac)
                    {
                        case "palm":
                            // This spawn position is replaced once the item is parented below.
                            loadedItem = Instantiate (Resources.Load ("environment/build_palm"), gridParent.transform.localPosition, Quaternion.identity) as GameObject;
                            loadedItem.transform.rotation = rotFace;
                        break;
                        case "house":
                            loadedItem = Instantiate (Resources.Load ("environment/build_house"), gridParent.transform.localPosition, Quaternion.identity) as GameObject;
                            // A restored house destroys build_house_ui for the rest of this scene.
                            Destroy(build_house_ui);
                        break;
                    }
                    // The capsule is checked first, so an item with both collider types gets only
                    // its capsule enabled.
                    if (loadedItem.GetComponent("CapsuleCollider") as CapsuleCollider != null)
                    {
                        loadedItem.GetComponent<CapsuleCollider>().enabled = true;
                    }else if (loadedItem.GetComponent("BoxCollider") as BoxCollider != null)
                    {
                        loadedItem.GetComponent<BoxCollider>().enabled = true;
                    }
                    
                    // Assigning parent keeps the world position; the next line then sets the same
                    // one-unit forward offset the first-run palms use.
                    loadedItem.transform.parent = gridParent;
    	            loadedItem.transform.localPosition = Vector3.forward;

                    // The plot's own mesh and collider are turned off and it is retagged grid_off,
                    // so only the item's collider stays active on this plot.
                    MeshRenderer rend2 = gridParent.GetComponent<MeshRenderer>();
                    rend2.enabled = false;
                    BoxCollider box = gridParent.GetComponent<BoxCollider>();
                    box.enabled = false;

                    gridParent.transform.tag = "grid_off";
                }
            }

            // Mineral slots live under inventory/left_side/minerals and are keyed by slot name,
            // the same scheme saveAllGridData writes.
            Transform czegicyNaSceni = inventory.FindChild("left_side").FindChild("minerals");
            for (int i = 0; i < czegicyNaSceni.transform.childCount; i++)
            {
                Transform miejsceMinerala = czegicyNaSceni.transform.GetChild(i);
                if (PlayerPrefs.HasKey(miejsceMinerala.name))
                {   
                    // Only seed, leaves and wood are recreated, each from the prefab of that name
                    // under inventory in Resources.
                    string jakiMineralMaDac = PlayerPrefs.GetString(miejsceMinerala.name);
                    switch (jakiMineralMaDac)
                    {
                        case "seed":
                            loadedItem = Instantiate (Resources.Load ("inventory/seed"), miejsceMinerala.transform.localPosition, Quaternion.identity) as GameObject;
                        break;
                        case "leaves":
                            loadedItem = Instantiate (Resources.Load ("inventory/leaves"), miejsceMinerala.transform.localPosition, Quaternion.identity) as GameObject;
                        break;
                        case "wood":
                            loadedItem = Instantiate (Resources.Load ("inventory/wood"), miejsceMinerala.transform.localPosition, Quaternion.identity) as GameObject;           
                        break;
                    }
                    loadedItem.transform.SetParent(miejsceMinerala);
    	            // Zeroing the local position after SetParent centres the item in its slot.
    	            loadedItem.transform.localPosition = Vector3.zero;
                }
            }
              
        }
               
    } 

    /// <summary>
    /// Rewrites the key of every plot and mineral slot; score, exp, level and the other counts kept
    /// under the same store stay as they are.
    /// </summary>
    public void saveAllGridData()
    {     
        // Setting the marker makes the next Start take the restore branch.
        PlayerPrefs.SetString("world","world");
        allGrids = new List<Transform>();
        //widziane zmiany na scenie      
        for (int i = 0; i < gridSystem.transform.childCount; i++)
        {         
            Transform gridParent = gridSystem.transform.GetChild(i);
            // The key is deleted first, so a plot emptied since the last save loses its key
            // instead of keeping an old tag.
            PlayerPrefs.DeleteKey(gridParent.name);
            if (gridParent.transform.childCount != 0)
            {
                string gridName = gridParent.name;
                // Only the first child counts. Example: a plot holding an item tagged palm saves
                // palm under the plot's name, and Start turns that back into build_palm.
                string mapStateRead = gridParent.transform.GetChild(0).tag;
                PlayerPrefs.SetString(gridName,mapStateRead);
            }    
            allGrids.Add(gridParent);
        }

        
        allInventory = new List<Transform>();
        Transform czegicyNaSceni = inventory.FindChild("left_side").FindChild("minerals");
            for (int i = 0; i < czegicyNaSceni.transform.childCount; i++)
            {
                Transform miejsceMinerala = czegicyNaSceni.transform.GetChild(i);
                // Same delete-then-write rule as for the plots.
                PlayerPrefs.DeleteKey(miejsceMinerala.name);
                if (miejsceMinerala.transform.childCount != 0)
            {
                string gridName = miejsceMinerala.name;
                string mapStateRead = miejsceMinerala.transform.GetChild(0).tag;
                PlayerPrefs.SetString(gridName,mapStateRead);

                int ileToBedzie = miejsceMinerala.transform.GetChild(0).GetComponent<dragItem>().countOfItem;
                // The count is keyed by the item's tag, not the slot name. For example, a slot
                // holding wood with countOfItem 7 stores wood = 7. Two slots with the same tag
                // write the same key, so the later slot's count wins.
                PlayerPrefs.SetInt(miejsceMinerala.transform.GetChild(0).transform.tag,ileToBedzie);
            }    
                allInventory.Add(miejsceMinerala);
            }
        
        // Flushes all keys written above to disk at once.
        PlayerPrefs.Save();        
    }
    
  
}
