/*
 * Sets up the level for the saved vehicle choice and watches for a win. Start enables the Megatron
 * objects when the saved choice is "bus1"; FixedUpdate recounts Surrender-tagged objects, and
 * FindGameObjectsWithTag returns only active ones, so hiding each one on death brings the count to
 * zero and shows YouWon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class FireBeamScript : MonoBehaviour
{
    GameObject enemy;
    public GameObject MegatronX,MegatronControls,MegatronCamera;
    public int EnemyCount;
    public GameObject YouWon;
    void Awake()
    {
    }
   
 
    void Start() {
        string s = PlayerPrefs.GetString("selectedbus");
        if (s.Equals("bus1"))
        {
            MegatronX.SetActive(true);
            MegatronCamera.SetActive(true);
            MegatronControls.SetActive(true);

        }
        else if (s.Equals("bus2"))
        {
        }
        EnemyCount = GameObject.FindGameObjectsWithTag("Surrender").Length;
    }
    void Update()
    {
      
    }

  private void FixedUpdate()
  {
    EnemyCount = GameObject.FindGameObjectsWithTag("Surrender").Length;
    if (EnemyCount == 0) {
      YouWon.SetActive(true);
    
    }
  }

  public void OnClick()
    {
        // Reloads the level by name, resetting all scene state.
        SceneManager.LoadScene("Level1");
    }

    private void TipF()
    {
    }
    
}
