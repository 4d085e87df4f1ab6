/*
 * Swaps a player between robot and car forms on each onClick call, toggling which object, control
 * set and camera are active and moving the new form to where the old one stood.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransformScript : MonoBehaviour
{

    public GameObject Megatron;
    public GameObject TransformerCar;
    public GameObject CarControls;
    public GameObject RobotControls;
    /// <summary>
    /// False while the robot form is active, so the first onClick call turns the robot into the
    /// car.
    /// </summary>
    private bool Shift;

    public GameObject RobotCamera;
    public GameObject CarCamera;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private Vector3 RobotPosition;
    private Vector3 CarPosition;

    public void onClick()
    {
        if (!Shift)
        {
            RobotPosition = Megatron.transform.position;
            Megatron.SetActive(false);
            RobotControls.SetActive(false);
            RobotCamera.SetActive(false);
            TransformerCar.transform.position = RobotPosition;
            TransformerCar.SetActive(true);
            CarControls.SetActive(true);
            CarCamera.SetActive(true);
            Shift = true;
        }
        else
        {
            CarPosition = TransformerCar.transform.position;
            Megatron.SetActive(true);
            RobotControls.SetActive(true);
            Megatron.transform.position = CarPosition;
            TransformerCar.SetActive(false);
            CarControls.SetActive(false);
            // The cameras swap back only when the car camera is active in the hierarchy; otherwise
            // both cameras keep their current state.
            if (CarCamera.activeInHierarchy)
            {
                CarCamera.SetActive(false);
                RobotCamera.SetActive(true);
            }
            Shift = false;
        }
    }


}
