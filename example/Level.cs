/*
 * Builds Level1 as the engine would from the scene: the robot with its foot and hand, the car,
 * cameras, control panels, a soldier, an enemy vehicle and a level object with FireBeamScript and
 * TransformScript, all linked through their fields and button listeners. After construction, Start
 * sends Awake then Start, and each Frame sends FixedUpdate then Update, to every active object.
 * Touch and Hit each deliver one contact to one target.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for Level1: loads the scene, builds its objects, wires their fields as the
/// scene's inspector does and sends the engine's messages.
/// </summary>
public class Level
{
    public GameObject robot, car, robotCamera, carCamera, robotControls, carControls, youWon;
    public GameObject foot, hand, bullet;
    public CharacterScript character;
    public EnemyScript soldier;
    public EnemyDamageEffect vehicle;
    public FireBeamScript fireBeam;
    public Button transformButton, playAgainButton;

    public Level()
    {
        // Comes before every Make: loading drops the objects of any scene loaded earlier,
        // including an earlier Level's, so only this Level's objects get the messages that Start
        // and Frame send.
        SceneManager.LoadScene("Level1");
        // The robot's rig is off until FireBeamScript turns the chosen vehicle on.
        robot = Make("Megatron", "Player", false);
        robot.AddComponent<Animator>();
        character = robot.AddComponent<CharacterScript>();
        // Foot and Hand are children of the robot, so they count as inactive whenever it is. Each
        // gets a Collider because Touch passes the other object's Collider, which would otherwise
        // be null.
        foot = Make("Foot", "Foot", parent: robot);
        foot.AddComponent<Collider>();
        hand = Make("Hand", "Punch", parent: robot);
        hand.AddComponent<Collider>();
        robotCamera = Make("RobotCamera", active: false);
        robotControls = Make("RobotControls", active: false);
        car = Make("TransformerCar", "Player", false);
        carCamera = Make("CarCamera", active: false);
        carControls = Make("CarControls", active: false);
        youWon = Make("YouWon", active: false);
        // Hit passes a Collision naming this object itself, so unlike Foot and Hand the bullet
        // needs no Collider.
        bullet = Make("Bullet", "BulletH");

        var s = Make("Soldier");
        // Five units from the robot at the origin. The reach test expects the soldier to face the
        // robot: (0,0,0) - (0,0,5) scaled by 1/5 gives forward (0,0,-1).
        s.transform.position = new Vector3(0, 0, 5);
        soldier = s.AddComponent<EnemyScript>();
        s.AddComponent<Animator>();
        s.AddComponent<AudioSource>();
        s.AddComponent<NavMeshAgent>();
        s.AddComponent<Roaming>();
        s.AddComponent<Collider>();
        s.AddComponent<bl_MiniMapItem>();
        soldier.Car = car;
        soldier.CharacterObject = robot;
        // col is a Collider on a child Hitbox, apart from the soldier's own Collider above; the
        // death test expects both to be off.
        soldier.col = Make("Hitbox", parent: s).AddComponent<Collider>();
        soldier.surrender = Make("Surrender", "Surrender", parent: s);

        var v = Make("EnemyVehicle");
        vehicle = v.AddComponent<EnemyDamageEffect>();
        v.AddComponent<Rigidbody>();
        v.AddComponent<ParticleSystem>();
        v.AddComponent<AudioSource>();
        v.AddComponent<EnemyCar>();
        v.AddComponent<bl_MiniMapItem>();
        vehicle.enemyShoot = v.AddComponent<EnemyCarShoot>();
        // Both components have the same type, and GetComponent<EnemyCarShoot> would find only the
        // first, so each is kept in its own field.
        vehicle.enemyShoot2 = v.AddComponent<EnemyCarShoot>();
        vehicle.nav = v.AddComponent<NavMeshAgent>();
        vehicle.CharacterObject = robot;
        vehicle.ColoredModel = Make("ColoredModel", parent: v);
        vehicle.ColoredModel.AddComponent<Renderer>().sharedMaterials = new[]
        {
            new Material { color = new Color { r = 1, a = 1 } },
            new Material { color = new Color { b = 1, a = 1 } }
        };
        vehicle.Surrender = Make("Surrender", "Surrender", parent: v);

        var l = Make("Level");
        fireBeam = l.AddComponent<FireBeamScript>();
        fireBeam.MegatronX = robot;
        fireBeam.MegatronCamera = robotCamera;
        fireBeam.MegatronControls = robotControls;
        fireBeam.YouWon = youWon;
        var transformer = l.AddComponent<TransformScript>();
        transformer.Megatron = robot;
        transformer.TransformerCar = car;
        transformer.RobotControls = robotControls;
        transformer.CarControls = carControls;
        transformer.RobotCamera = robotCamera;
        transformer.CarCamera = carCamera;
        transformButton = Make("TransformButton").AddComponent<Button>();
        transformButton.onClick.AddListener(transformer.onClick);
        playAgainButton = Make("PlayAgainButton", parent: youWon).AddComponent<Button>();
        playAgainButton.onClick.AddListener(fireBeam.OnClick);
    }

    static GameObject Make(string name, string tag = "Untagged", bool active = true, GameObject parent = null)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.SetActive(active);
        if (parent != null) gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    public void Start()
    {
        Send("Awake");
        Send("Start");
    }

    public void Frame()
    {
        Send("FixedUpdate");
        Send("Update");
    }

    /// <summary>
    /// Each call lists the active objects once before sending. An object switched on while one
    /// message is being sent misses that message but receives the later ones.
    /// </summary>
    static void Send(string message)
    {
        foreach (var gameObject in Object.FindObjectsOfType<GameObject>()) gameObject.SendMessage(message);
    }

    public void Touch(MonoBehaviour target, GameObject other) =>
        target.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    public void Hit(MonoBehaviour target, GameObject other) =>
        target.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
}
