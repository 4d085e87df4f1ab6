/*
 * Turns a vehicle enemy into a wreck when a kick, a bullet or accumulated burn damage defeats it.
 * Start caches the body, particles, audio and the player character's script, and Update re-reads
 * the player target and that character's animation state each frame, so the hit handlers test the
 * state from the latest Update. All three death paths stop driving, shooting and navigation, play
 * particles and sound, hide the surrender object, drop the minimap icon, paint two materials black
 * and add scoreValue to the shared ScoreManager.score.
 */
using UnityEngine;
using UnityEngine.AI;
public class EnemyDamageEffect : MonoBehaviour
{
    public GameObject matz;
    private Rigidbody rigi;
    /// <summary>
    /// AddForce magnitudes in the default Force mode; up is twice forward, so a kicked car rises
    /// more than it slides.
    /// </summary>
    public float forward = 100000, up=200000;
    public GameObject ColoredModel;
    public Renderer rend;
    public GameObject target;
    /// <summary>
    /// Copied into enemyHealth in Awake, which Unity calls before Start.
    /// </summary>
    float startingHealth = 200f;
    public int scoreValue = 5;
    public GameObject Hand;
    public GameObject CharacterObject;
    private CharacterScript character;
    public float enemyHealth;
    EnemyScript enemy;
    public Megatron2AnimationStates robo;
    public EnemyAnimationScript enem;
    public TronAnimationStates trono;
    private Animator roboAnim, troAnim;
    public NavMeshAgent nav;
   
    public EnemyCarShoot enemyShoot;
    public EnemyCarShoot enemyShoot2;
    public TankShoot tankshoot;
    private ParticleSystem par;
    private AudioSource audi;
    public GameObject Surrender;
    bool saw = false;
    void Start()
    {

        audi = GetComponent<AudioSource>();
        rigi = GetComponent<Rigidbody>();
        roboAnim = CharacterObject.GetComponent<Animator>();
        character = roboAnim.gameObject.GetComponent<CharacterScript>();
        par = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        // Re-searched every frame, so a different Player-tagged object is picked up as soon as it
        // appears.
        target = GameObject.FindGameObjectWithTag("Player");
        robo = character.currentState;
    }
    private void Awake()
    {
        enemyHealth = startingHealth;
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only a collider tagged Foot counts, and only while a character is in its Kick state; the
        // health check stops a second kick from repeating the effects or the score.
        if (enemyHealth > 0 && col.gameObject.tag == "Foot" && (robo == Megatron2AnimationStates.Kick || trono == TronAnimationStates.Kick))
        {
            Debug.Log("Kick");
            // Destroyed: later hits and burns do nothing.
            enemyHealth = 0;
            base.GetComponent<EnemyCar>().enabled = false;
            enemyShoot.enabled = false;
            enemyShoot2.enabled = false;
            nav.enabled = false;
            rigi.AddForce(Vector3.up * up);
            // Pushes the car along the player's facing, away from the kicker; the bullet path
            // below has no such push and only lifts.
            rigi.AddForce(target.transform.forward * forward);
            par.Play();
            audi.Play();
            Surrender.SetActive(false);
            base.GetComponent<bl_MiniMapItem>().DestroyItem(saw);
            // Index 1 assumes the renderer has at least two materials.
            ColoredModel.GetComponent<Renderer>().material.color = Color.black;
            ColoredModel.GetComponent<Renderer>().materials[1].color = Color.black;
            ScoreManager.score = ScoreManager.score + scoreValue;
        }
       
      
    }
    void OnCollisionEnter(Collision col)
    {
        // Any BulletH collision destroys the car at once, whatever health is left.
        if (enemyHealth > 0 && col.gameObject.tag == "BulletH")
        {
            Debug.Log("BulletH");
            enemyHealth = 0;
            base.GetComponent<EnemyCar>().enabled = false;
            enemyShoot.enabled = false;
            enemyShoot2.enabled = false;
            nav.enabled = false;

            rigi.AddForce(Vector3.up * up);

            par.Play();
            audi.Play();
            Surrender.SetActive(false);
            base.GetComponent<bl_MiniMapItem>().DestroyItem(saw);
            ColoredModel.GetComponent<Renderer>().material.color = Color.black;
            ColoredModel.GetComponent<Renderer>().materials[1].color = Color.black;
            ScoreManager.score = ScoreManager.score + scoreValue;

        }
    }

    public void Burn(float amount, Vector3 hitpoint)
    {
        // Health starts at 200, so four calls of 50 bring it to 0 and run the death effects once.
        enemyHealth -= amount;
        // True only on the call that crosses from above zero to zero or below. For example, at 30
        // health a burn of 50 leaves -20 and -20 + 50 = 30 > 0, so it fires; a later burn leaves
        // -70, and -70 + 50 = -20 is not above zero, so it does not fire.
        if (enemyHealth <= 0 && enemyHealth + amount > 0)

        {
            base.GetComponent<EnemyCar>().enabled = false;
            enemyShoot.enabled = false;
            enemyShoot2.enabled = false;
            nav.enabled = false;
            par.Play();
            audi.Play();
            base.GetComponent<bl_MiniMapItem>().DestroyItem(saw);
            Surrender.SetActive(false);
            ColoredModel.GetComponent<Renderer>().material.color = Color.black;
            ColoredModel.GetComponent<Renderer>().materials[1].color = Color.black;
            ScoreManager.score = ScoreManager.score + scoreValue;

        }
    }
}
