using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;

//upuszczenie przedmioru na panel lub slot z itemem
public class dropItem : MonoBehaviour,IDropHandler {
  public bool craft;
  private GameObject proxy;
  //wartosc standardowa inventora
  public List<Transform> allMineralsSlot = new List<Transform>();
  public List<string> allMineralTags = new List<string>();
  private static Predicate<Transform> px;
  private static Predicate<Transform> py;

  //pojedynczy slot
  public GameObject item{
    get {
      if(transform.childCount > 0){
        return transform.GetChild(0).gameObject;
      }
      return null;
    }
  }

  /// <summary>
  /// The lists are rebuilt on each drop from the current slot contents.
  /// </summary>
  public void OnDrop(PointerEventData eventData){
    allMineralTags = new List<string>();
    allMineralsSlot = new List<Transform>();
    // Empty target slot: either an inventory slot or, when craft is set, a crafting table slot.
    if(item == null){
      Debug.Log(item);
      if(!craft){
        //inventor wszystkie tagi itemów oraz pod itemy inventora
        Transform inventory = GameObject.FindGameObjectWithTag("inventory").transform;
        // Each inventory slot contributes either itself (when empty) or its item, so tags of empty
        // slots and of held items share one list.
        Transform mineralsList = inventory.transform.FindChild("left_side").FindChild("minerals");

        for(int i = 0 ; i < mineralsList.transform.childCount ; i++){
          Transform slotMineralItemList = mineralsList.transform.GetChild(i);

          //jeżeli slot jest pusty
          if(slotMineralItemList.childCount == 0){
            allMineralsSlot.Add(slotMineralItemList);
            allMineralTags.Add(slotMineralItemList.tag);
          }//jezeli nie jest pusty to dodaj tylko to co jest w slocie
          else {
            allMineralsSlot.Add(slotMineralItemList.GetChild(0));
            allMineralTags.Add(slotMineralItemList.GetChild(0).tag);
          }
        }

        //jeżeli item z panelu lista mineralsItem ten sam co item przepuszany (tag)
        if(allMineralTags.Contains(dragItem.itemBeingDragged.transform.tag)){
          //  znajdź w panelu inventora ten sam item po tagu
          Transform findItem = allMineralsSlot.Find(obiekt => obiekt.tag == dragItem.itemBeingDragged.transform.tag);
          //aktywuj count w itemie i dodaj wartosc
          findItem.transform.GetComponent<dragItem>().activateCount();
          //usun item po przerzuceniu ze stolu lub inventora
          Destroy(dragItem.itemBeingDragged);
        }else{
          //jeżeli itme w stole i w inventorze każ mu draggować tak aby nie znkiął przy tworzeniu itemu jednoraotwego ledwie opuścisz panel stołu
          if(dragItem.itemBeingDragged.GetComponent<dragItem>().craftMode){
            // An item leaving the table becomes a real inventory item with a stored count of 1.
            PlayerPrefs.SetInt(dragItem.itemBeingDragged.transform.tag,1);
            dragItem.itemBeingDragged.GetComponent<dragItem>().craftMode = false;
          }
          //ustaw item w inventorze
          dragItem.itemBeingDragged.transform.SetParent(transform);
        }

      }else{
        //w stole w slocie z itemami
        if(PlayerPrefs.GetInt(dragItem.itemBeingDragged.transform.tag) > 0){
        //resources w stole
        proxy = (GameObject)Instantiate(Resources.Load("inventory/"+dragItem.itemBeingDragged.tag));
        //ustaw dragCrafMode w itemie by nie usunął go po
        proxy.GetComponent<dragItem>().craftMode = true;
        proxy.transform.SetParent(transform);
        proxy.transform.localPosition = Vector3.zero;
        dragItem.itemBeingDragged.transform.GetComponent<dragItem>().subtractValue();
        //jeżeli iloważ w PlayerPrefs równa zero to zniszcz item bo nie ma czego wykorzystać do craftu
        if(PlayerPrefs.GetInt(dragItem.itemBeingDragged.transform.tag) == 0){
          PlayerPrefs.DeleteKey(dragItem.itemBeingDragged.transform.tag);
          Destroy(dragItem.itemBeingDragged.gameObject);
        }
      }
      }
    } else if(transform.childCount > 0){
      //jeżeli posiada już slot z itemami i hovering ma ten sam slot to znaczy ten sam item to dodaj tylko wartosc do aktualnego itemu  w ekwipunku
      //porównów tagi itemów slotu i dragItemu
      if(transform.GetChild(0).tag == dragItem.itemBeingDragged.tag){
        Transform inventory = GameObject.FindGameObjectWithTag("inventory").transform;
        Transform mineralsList = inventory.transform.FindChild("left_side").FindChild("minerals");

        for(int i = 0 ; i < mineralsList.transform.childCount ; i++){
          Transform slotMineralItemList = mineralsList.transform.GetChild(i);
          //jeżeli slot jest pusty
          if(slotMineralItemList.childCount == 0){
            allMineralsSlot.Add(slotMineralItemList);
            allMineralTags.Add(slotMineralItemList.tag);
          }//jezeli nie jest pusty to dodaj tylko to co jest w slocie
          else {
            allMineralsSlot.Add(slotMineralItemList.GetChild(0));
            allMineralTags.Add(slotMineralItemList.GetChild(0).tag);
          }
        }

        //jeżeli item z panelu lista mineralsItem ten sam co item przepuszany (tag)
        if(allMineralTags.Contains(dragItem.itemBeingDragged.transform.tag)){
          Transform findItem = allMineralsSlot.Find(obiekt => obiekt.tag == dragItem.itemBeingDragged.transform.tag);
          //aktywuj count w itemie i dodaj wartosc
          findItem.transform.GetComponent<dragItem>().activateCount();
          //usun item po przerzuceniu ze stolu lub inventora
          Destroy(dragItem.itemBeingDragged);
        }
        //ustaw item w inventorze
        if(!craft){
          dragItem.itemBeingDragged.transform.SetParent(transform);
        }
      }
    } else {
      // Any other drop is treated like an empty-slot drop in the inventory.
      if(dragItem.itemBeingDragged.GetComponent<dragItem>().craftMode){
        PlayerPrefs.SetInt(dragItem.itemBeingDragged.transform.tag,1);
        dragItem.itemBeingDragged.GetComponent<dragItem>().craftMode = false;
      }
      dragItem.itemBeingDragged.transform.SetParent(transform);
    }

  }
}
