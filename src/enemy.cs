/*
 * Drives one enemy's animation and death. It turns to face the player once hitten is set, and each
 * healthSubtract call removes 20 health.
 */
using UnityEngine;

public class enemy : MonoBehaviour {

  public Transform mainCharacter;
  private Animator anim;
  public bool hitten;
  private float health;
	// Use this for initialization
	void Start () {
    health = 100;
    anim = transform.GetComponent<Animator>();
    // Each enemy animates at its own random tempo between 0.9 and 1.3 times normal.
    float speed =  Random.Range(0.9f,1.3f);
    anim.speed = speed;
	}

	// Update is called once per frame
	void Update () {
    if(hitten){
      transform.LookAt(mainCharacter);
    }
	}

//playanim atak z boku w odniesieniu do gracza prepareToHit_black_enemy
//playanim die_black_enemy

  void playAnim(){
    anim.Play("prepareToHit_black_enemy");
  }

  public void timeForHit(){
    Invoke("contrAttack",.5f);
  }

  void contrAttack(){
    anim.SetBool("block",false);
  }

  public void healthSubtract(){
    // Starting from 100, five calls bring health to 0 and the sixth call plays the death. The
    // collider is removed at once, particles fire a second later, and the object is destroyed
    // three seconds after that.
    if(health <= 0){
      hitten = false;
      DestroyObject(transform.GetComponent<BoxCollider>());
      anim.Play("die_black_enemy");
      Invoke("enableParticleDie",1);
    }else{
      health -= 20;
    }
  }

  void enableParticleDie(){
    transform.FindChild("die").GetComponent<ParticleSystem>().Play();
    transform.FindChild("body").gameObject.SetActive(false);
    Invoke("destorySelf",3);
  }

  void destorySelf(){
    Destroy(transform.gameObject);
  }
}
