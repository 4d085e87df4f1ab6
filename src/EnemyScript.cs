/*
 * Drives a walking enemy that chases, punches or kicks nearby targets and dies after enough
 * damage. Each frame Update finds the player, copies the player character's animation state,
 * measures distances to the player and the car, then runs the attack and run checks in a fixed
 * order. Melee hits and bullets both reduce health through DieEnemy, which shuts down movement,
 * collision and the minimap icon once health reaches zero.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyScript : MonoBehaviour
{
  private bool icon = false;
 
  
  float attackDamage = 30f;
  public GameObject Megatron;
  public GameObject Car;
  GameObject Bike;
  int randomVariable;
  public Megatron2AnimationStates robo;
  public EnemyAnimationScript currentState = EnemyAnimationScript.EWalk;
  float startingHealth = 200f;
  private Animator Eanim;
  public GameObject CharacterObject;
  private Animator roboAnim, TronAnim;
  public CharacterScript character;
  public float EnemyHealth;
  AudioSource audi;

  Vector3 hit;
  float distance,distanceC,distanceB;
  public GameObject surrender;
  public Collider col;
  public GameObject BlowImpact;
  void Start()
  {
    Eanim = GetComponent<Animator>();
    roboAnim = CharacterObject.GetComponent<Animator>();
    character = roboAnim.gameObject.GetComponent<CharacterScript>();
    audi = GetComponent<AudioSource>();
  }
  void Awake() {
    EnemyHealth = startingHealth;
  }
  void Update()
  {
    Megatron = GameObject.FindGameObjectWithTag("Player");
    robo = character.currentState;
    distanceC = Vector3.Distance(transform.position, Car.transform.position);
    distance = Vector3.Distance(transform.position, Megatron.transform.position);
    EnemyAttack();
    EnemyAttackC();
    EnemyAttackB();
    Run();
  }

 

  private void OnTriggerEnter(Collider col)
  {
    // A Punch-tagged collider counts during the character's Punch state and a Foot-tagged one
    // during Kick; each such hit deals 30, so from 200 the seventh hit brings health to -10.
    if ((col.gameObject.tag == "Punch") && robo == Megatron2AnimationStates.Punch|| (((col.gameObject.tag == "Foot") && (robo == Megatron2AnimationStates.Kick)) || ((col.gameObject.tag == "Punch" && col.gameObject.tag == "Foot") && (EnemyHealth >0))))
    {
      Eanim.Play("EHitreaction");
      audi.Play();
      DieEnemy(attackDamage, hit);
      

    }
  }
  void OnCollisionEnter(Collision coll) {
    if (coll.gameObject.tag == "BulletH") {
        Eanim.Play("EHitreaction");
      // 120 per bullet: 200 drops to 80, then to -40, so two bullets kill.
      DieEnemy(120f, hit);
      
    }
  }

  private void Run()
{
    // Fires every frame while the player is within 50 units, keeping the Run trigger set and the
    // agent at speed 8.
    if (distance < 50f && EnemyHealth > 0)
    {
      Eanim.SetTrigger("Run");
      gameObject.GetComponent<NavMeshAgent>().speed = 8f;
    }
}
  private void EnemyAttack()
  {
    if (distance < 7f && EnemyHealth>0 && Megatron.activeInHierarchy)
    {
      transform.LookAt(Megatron.transform);
    
      Eanim.SetTrigger("EnemyPunch");
      // Stopping the agent keeps the enemy in place while it punches; the else branch turns it
      // back on once the player is farther than 7 units or inactive.
      gameObject.GetComponent<NavMeshAgent>().enabled = false;

    }
    else if (EnemyHealth > 0)
      gameObject.GetComponent<NavMeshAgent>().enabled = true;

  }
  private void EnemyAttackC()
  {
    if (distanceC < 10f && EnemyHealth > 0 && Car.activeInHierarchy)
    {
      transform.LookAt(Car.transform);
      // Plays the clip directly instead of through a trigger, restarting it on every frame the car
      // stays within 10 units.
      Eanim.Play("EKick");
    }
  }
    private void EnemyAttackB()
    {
    }

public void DieEnemy(float amount, Vector3 hitPoint)
  {
    
    EnemyHealth = EnemyHealth - amount;
    // Runs on every call that leaves health at or below zero, not only the first.
    if(EnemyHealth <=0 )
    {
      Eanim.SetTrigger("Death");
      gameObject.GetComponent<NavMeshAgent>().enabled = false;
      gameObject.GetComponent<Roaming>().enabled = false;
       gameObject.GetComponent<Collider>().enabled = false;
        surrender.SetActive(false);
        gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(icon);
        col.enabled = false;
    }
  }
    
}
