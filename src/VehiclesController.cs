/*
 * Runs one vehicle that can switch between car, truck and bike chassis child objects. Start delays
 * setup by 0.1 seconds. Setup then reads the level's start form and, for AI vehicles, random speed
 * bounds. After that, Update raises the AI top speed in steps. Trigger entries are sorted by
 * collider name: transform triggers swap the chassis, end and fail triggers finish the round
 * through the shared game state, and the other names go to UI or camera handlers.
 */
using TouchScript.Gestures;
using UnityEngine;
using TouchScript.Gestures.TransformGestures;
using UnityEngine.UI;

public class VehiclesController : MonoBehaviour
{
    public int iVehicleID;
    GameObject obj_CarChassis, obj_TruckChassis, obj_BikeChassis;
    public eVEHICLE_STATE mVehicle;
    RCC_CarControllerV3 _CarController;
    Rigidbody _vehicleRigidbody;
    /// <summary>
    /// Both bounds start at 50. AI vehicles with level data get each bound drawn between the
    /// level's value and that value plus 10.
    /// </summary>
    float MinSpeed = 50f, MaxSpeed = 50f;
    public bool isPlayer = false;
    public Transform _carOpenPos;
    public GameObject _carDOOR;
    public CameraValues[] _cameraVal;
    CameraSmoothFollow _camScript;
    public ParticleSystem mParticle;

    /// <summary>
    /// Stays Cars unless the level sets a start state other than None.
    /// </summary>
    eVEHICLE_STATE mStartVehicle = eVEHICLE_STATE.Cars;
    void SetChassis()
    {
        obj_CarChassis = transform.Find("Chassis_CarJoint").gameObject;
        obj_TruckChassis = transform.Find("Chassis_TruckJoint").gameObject;
        obj_BikeChassis = transform.Find("Chassis_BikeJoint").gameObject;
        _camScript = UIHandler.Instance._camScript;
        _vehicleRigidbody = GetComponent<Rigidbody>();
        _CarController = GetComponent<RCC_CarControllerV3>();
        // The AI starts at MinSpeed, and Update later raises it toward MaxSpeed.
        if(LevelData.Instance && LevelData.Instance.mVehicleStartState != eVEHICLE_STATE.None)
        {
            mStartVehicle = LevelData.Instance.mVehicleStartState;
            if(!isPlayer)
            {
                MinSpeed = Random.Range(LevelData.Instance.AICarMinSpeed, LevelData.Instance.AICarMinSpeed + 10f);
                MaxSpeed = Random.Range(LevelData.Instance.AICarMaxSpeed, LevelData.Instance.AICarMaxSpeed + 10f);
                _CarController.maxspeed = MinSpeed;
            }
        }

        // Passing false skips the particle effect for the initial form. If mVehicle already equals
        // that form, the early return leaves the chassis objects as they are in the scene.
        SetSelectedVehicle(mStartVehicle, false);
    }
    float _fSpeedChangeTimer = 0;
    void Update()
    {
        if(StaticVariables.mGameState == eGameState.GamePlay)
        {
            if(!isPlayer && _CarController != null)
            {
                if(_CarController.maxspeed < MaxSpeed)
                {
                    _fSpeedChangeTimer += Time.deltaTime;
                    // The timer only runs while maxspeed is below MaxSpeed. For example, with
                    // maxspeed 55 and MaxSpeed 62, one step after 3 seconds gives about 65 to
                    // 75.5, which can pass MaxSpeed and ends the climb.
                    if(_fSpeedChangeTimer > 3.0f)
                    {
                        _fSpeedChangeTimer = 0;
                        _CarController.maxspeed += Random.Range(10, 20.5f);
                    }
                }
            }
        }
    }

    void SetSelectedVehicle(eVEHICLE_STATE mSt, bool isPlayParticle=true)
    {
        // Asking for the current form again does nothing, so no particle plays and no chassis is
        // toggled.
        if(mVehicle==mSt)
        {
            return;
        }
        mVehicle = mSt;
        if(isPlayParticle)
        mParticle.Play();
        // One chassis is made active and the other two inactive. A None state changes nothing.
        if(mVehicle == eVEHICLE_STATE.Cars)
        {
            obj_CarChassis.SetActive(true);
            obj_TruckChassis.SetActive(false);
            obj_BikeChassis.SetActive(false);
        }
        else if(mVehicle == eVEHICLE_STATE.Truck)
        {
            obj_TruckChassis.SetActive(true);
            obj_CarChassis.SetActive(false);
            obj_BikeChassis.SetActive(false);
        }
        else if(mVehicle == eVEHICLE_STATE.Bike)
        {
            obj_BikeChassis.SetActive(true);
            obj_CarChassis.SetActive(false);
            obj_TruckChassis.SetActive(false);
        }
    }

    void Start()
    {
        // SetChassis is called by name. The chassis, rigidbody, controller and camera fields stay
        // null until it runs.
        Invoke("SetChassis", 0.1f);
    }

    void OnTriggerEnter(Collider _col)
    {
        // Each trigger is deactivated after use, so it transforms a vehicle only once.
        if(_col.name.Contains("TransformTrigger") && _col.GetComponent<TransformTriggerScript>().mState != eVEHICLE_STATE.None)
        {
            if(mStartVehicle == _col.GetComponent<TransformTriggerScript>().mState)
            {
                Debug.Log("Target Vehicle :: " + _col.GetComponent<TransformTriggerScript>().mState);
            }
            // Counts hits by every vehicle, player or AI.
            LevelManager.Instance.VTriggeredCount++;
            if(VehicleTransform.myScript)
            {
                VehicleTransform.myScript.Set_TransformationVehicle();
            }
            SetSelectedVehicle(_col.GetComponent<TransformTriggerScript>().mState);
            _col.gameObject.SetActive(false);
        }
        else if(_col.name.Contains("EndPoint") && !isReachedEndPoint)
        {
            isReachedEndPoint = true;
            // Extra drag in mode 3 slows the vehicle once control is removed.
            if (StaticVariables.iSelectedMode == 3)
            {
                _vehicleRigidbody.drag = 2;
            }
            Debug.Log("END POINT ::");
            _CarController.canControl = false;
            // Only the first vehicle to finish while in GamePlay decides the result: the player
            // finishing first wins, and an AI finishing first means a loss.
            if(StaticVariables.mGameState == eGameState.GamePlay)
            {
                StaticVariables.mGameState = eGameState.None;
                if(isPlayer)
                {
                    StartCoroutine(UIHandler.Instance.ShowLevelComplete());
                    Debug.Log("Player Won");
                }
                else
                {
                    StartCoroutine(UIHandler.Instance.ShowLevelFail());
                    Debug.Log("Player LOST");
                }
            }
        }
        else if(isPlayer && _col.name.Contains("MyChar"))
        {
            UIHandler.Instance.OnSelectVehicleTriggerEnter(iVehicleID, this.gameObject);
        }
        else if (isPlayer && _col.name.Contains("CameraPoint"))
        {
            _camScript.UpdateCameraDistanceVal(_col.GetComponent<CameraPointScript>()._distance);
            _camScript.UpdateCameraHeightVal(_col.GetComponent<CameraPointScript>()._height);
        }
        else if(_col.name.Contains("LevelFail") && StaticVariables.mGameState == eGameState.GamePlay)
        {
            StaticVariables.mGameState = eGameState.None;
            StartCoroutine(UIHandler.Instance.ShowLevelFail());
        }
        else if (_col.name.Contains("CameraTrigger"))
        {
            // Turns on the side camera and slow motion, then schedules that component's DisableCam
            // for 2 seconds later.
            _col.GetComponent<SideCameraAction>().Cam.enabled = true;
            _col.GetComponent<SideCameraAction>().ActivateSlowMotion();
            _col.GetComponent<SideCameraAction>().Invoke("DisableCam", 2.0f);
        }
    }

    eVEHICLE_STATE temp;

    /// <summary>
    /// Set on the first EndPoint entry so that later entries are ignored.
    /// </summary>
    bool isReachedEndPoint = false;
    void OnTriggerExit(Collider _col)
    {
        // Matches the MyChar enter branch, which reports this vehicle to the UI.
        if(isPlayer && _col.name.Contains("MyChar"))
        {
            UIHandler.Instance.OnTriggerCarExit();
        }
    }
}

[System.Serializable]
public class CameraValues
{
    public float _fDistance, _fHeight;
}
