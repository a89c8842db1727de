/*
 * Decides whether an object may be placed by casting a forward ray from each of its ray points
 * every frame. canBuild is true only while every ray's latest hit is tagged grid_on. A palm uses a
 * single point named grid_ray; any other object uses every child of its first child.
 */
using UnityEngine;
using System.Collections.Generic;

public class gridRays : MonoBehaviour {

  List<Transform> rays;
  public List<bool> anyRayIsFalse;
  public List<Transform> hittenObj;
  public bool canBuild;

	void Start () {
    rays = new List<Transform>();
    //odpowiedni rozmiar listy
    if(transform.tag == "palm"){
      anyRayIsFalse = new List<bool>(new bool[1]);
      hittenObj = new List<Transform>(new Transform[1]);
      Transform ray = transform.FindChild("grid_ray");
      rays.Add(ray.transform);
    }else{
      anyRayIsFalse = new List<bool>(new bool[transform.GetChild(0).childCount]);
      hittenObj = new List<Transform>(new Transform[transform.GetChild(0).childCount]);
      for(int i = 0 ; i < transform.GetChild(0).childCount ; i ++){
        Transform ray = transform.GetChild(0).GetChild(i);
        rays.Add(ray.transform);
      }
    }
	}

  void Update(){
    if(rays.Count > 0){
      foreach(Transform ray in rays){
        int inx = rays.IndexOf(ray);
        RaycastHit hit;
        // A ray that hits nothing within 100 units leaves its entry unchanged. Entries start
        // false, so canBuild stays false until each ray has hit grid_on at least once.
        Physics.Raycast(ray.transform.position, ray.transform.TransformDirection(Vector3.forward*100),out hit,100);
        if(hit.collider != null){
          if(hit.collider.tag != "grid_on"){
            anyRayIsFalse[inx] = false;
          }else{
            anyRayIsFalse[inx] = true;
          }
          hittenObj[inx] = hit.collider.transform;
        }
        Debug.DrawRay(ray.transform.position, ray.TransformDirection(Vector3.forward*100), Color.red);
      }
        //jezeli ktorystam hitów jest falszem to obniz nad itemem
      if(anyRayIsFalse.Contains(false)){
        canBuild = false;
      }else{
        canBuild = true;
      }
    }
  }
}
