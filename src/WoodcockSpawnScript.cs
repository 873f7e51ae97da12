/*
 * Spawns and runs a flock of woodcocks: each bird is a WoodcockContainer paired with an instance
 * of birdPrefab, placed at points read from this object's fourth child. StartFly is called with
 * the current time and does nothing until StartGame sets start. It launches birds whose take-off
 * time has passed and hides birds that have been dead for over 7 time units. While fewer than
 * birdCount are alive, it counts calls in secondSpawn and revives one hidden bird every timeSpawn
 * calls. The alive count, time and secondSpawn are saved to PlayerPrefs per scene, and
 * RestoreState uses them to revive birds for the time passed since the last save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WoodcockSpawnScript : MonoBehaviour, ISpawnScript{


    [SerializeField] private GameObject birdPrefab;
    public WeaponScopedController weaponController;
    public int countSpawnPoint = 10;
    private List<WoodcockContainer> birdList;
    private WoodcockContainer bird;
    private GameObject b;
    private long time;
    private bool start;
    public int birdCount = 14;
    public int timeSpawn = 300;
    public GameObject numberDecimal;
    public GameObject numberHunderet;
    public Material[] mats;
    private int secondSpawn;
    public int distanceStandart = 40;
    public int distanceIncreaceFear = 150;
    public int distanceNearHit = 50;
    private bool isRestoreState;
    private bool isSaveState;
    private bool killFirsWoodcock;
    private ArrayList positionPoint;
    private int distanceWorked;
    string sceneName;

    private void AddPosition() {
        positionPoint = new ArrayList();
        for (int i = 0; i < countSpawnPoint; i++) {
            // Needs at least countSpawnPoint children under child 3.
            positionPoint.Add(transform.GetChild(3).GetChild(i).transform.position);
        }
    }

    // Use this for initialization
    void Start () {
        sceneName = SceneManager.GetActiveScene().name;
        AddPosition();
        // With no saved state, the flock is built here with every bird alive; otherwise
        // RestoreState, called from StartGame, builds it.
        if (!PlayerPrefs.HasKey(Global.PARAMETER_WOODCOOCK_COUNT_SECOND + sceneName))
        {
            birdList = new List<WoodcockContainer>();
            for (int i = 0; i < birdCount; i++)
            {
                // TimeStartFlying 0 lets each bird take off on the first StartFly call with a
                // positive time.
                bird = new WoodcockContainer(true, 0, 0, 15, 90, positionPoint);
                b = Instantiate(birdPrefab, bird.StartPosition, Quaternion.identity);
                b.GetComponent<BirdFlyingScript>().SetSpawnScript(this);
                bird.FlyingScript = b.GetComponent<BirdFlyingScript>();
                bird.SetPrefab(b);
                birdList.Add(bird);
            }
            secondSpawn = 0;
        }
		
	}

    public void StartGame(long time)
    {
        sceneName = SceneManager.GetActiveScene().name;
        AddPosition();
        this.time = time;
        if (PlayerPrefs.HasKey(Global.PARAMETER_WOODCOOCK_COUNT_SECOND + sceneName))
        {
            RestoreState();
        }
        start = true;
    }

    public void StartFly(long time){
        this.time = time;
        if (start)
        {             
            foreach (WoodcockContainer container in birdList)
            {
                container.GetFlyingScript().Time = time;
                if ((container.TimeStartFlying < time) && (!container.isFly) && (container.IsAlive))
                {
                    container.GetPrefab().SetActive(true);
                    container.FlyToFinish();
                    container.TimeStartFlying = time;
                }
                // Only a dead bird whose prefab is inactive can be revived, so hiding it here is
                // what makes it eligible.
                if ((container.TimeDeath + 7 < time) && (!container.IsAlive))
                {
                    container.GetPrefab().SetActive(false);
                }
            }
            if (CountAliveBird() < birdCount) {
                // Saves once when the count first drops; Death clears isSaveState so the next call
                // saves again.
                if (!isSaveState) {
                    SaveState();
                }
                secondSpawn++;
                // Every third call re-runs RestoreState, which also saves.
                if (secondSpawn % 3 == 0) {
                    RestoreState();
                }
                if (secondSpawn >= timeSpawn) {
                    foreach (WoodcockContainer container in birdList)
                    {
                         // Revives at most one bird per cycle, at its start point. It takes off on
                         // a later call because isFly is false and its take-off time has passed.
                         // If no bird is eligible, secondSpawn keeps counting past timeSpawn.
                         if ((!container.IsAlive) && (!container.GetPrefab().activeSelf))

                        {
                            container.IsAlive = true;
                            container.isFly = false;
                            container.GetPrefab().transform.position = container.StartPosition;
                            secondSpawn = 0;
                            SaveState();
                            break;
                        }
                    }
                }
            }
        }
	}

    public void StandUp(bool value)
    {
        if (value)
        {
            weaponController.Scoped();
        }
        else {
            weaponController.Unscoped();
        }
    }

    public int CountAliveBird() {
        int count = 0;
        foreach (WoodcockContainer container in birdList)
        {
            if ((container.IsAlive))
            {
                count++;
            }
        }
        // count / 10 is already integer division; e.g. 14 gives tens 1 and units 4, and a tens
        // digit of 0 is hidden. mats needs at least ten entries, one per digit.
        int decimalCount = Mathf.FloorToInt(count / 10)%10;
        int unikCount = count % 10;
        if (decimalCount == 0)
        {
            numberDecimal.SetActive(false);
        }
        else
        {
            numberDecimal.SetActive(true);
        }
        numberDecimal.GetComponent<Renderer>().material = mats[decimalCount];
        numberHunderet.GetComponent<Renderer>().material = mats[unikCount];
        return count;
    }

    public void Death() {
        // Clearing isSaveState makes StartFly save on its next call; the all-killed event is sent
        // each time the count reaches zero.
        isSaveState = false;
        if (!PlayerPrefs.HasKey(Global.PARAMETER_PLAYER_KILL_WOODCOCK))
        {
            Analytics.SendMessage(Analytics.MESSAGE_PLAYER_KILL_WOODCOCK);
            PlayerPrefs.SetInt(Global.PARAMETER_PLAYER_KILL_WOODCOCK, 1);
        }
        if (CountAliveBird() == 0)
        {
            Analytics.SendMessageKillAllWoodcock();
        }
    }


    private void SaveState() {

        isSaveState = true;
        PlayerPrefs.SetInt(Global.PARAMETER_WOODCOOCK_COUNT_LIVE_BIRD + sceneName, CountAliveBird());
        PlayerPrefs.SetInt(Global.PARAMETER_WOODCOOCK_TIME + sceneName, (int)time);
        PlayerPrefs.SetInt(Global.PARAMETER_WOODCOOCK_COUNT_SECOND + sceneName, secondSpawn);
        isRestoreState = false;
    }

    private void RestoreState() {
        if (PlayerPrefs.HasKey(Global.PARAMETER_WOODCOOCK_COUNT_SECOND + sceneName))
        {
            isRestoreState = true;
            int lastTime = PlayerPrefs.GetInt(Global.PARAMETER_WOODCOOCK_TIME + sceneName);
            int lastWoodcock = PlayerPrefs.GetInt(Global.PARAMETER_WOODCOOCK_COUNT_LIVE_BIRD + sceneName);
            // Example: timeSpawn 300, saved at 1000 and now 1650 gives 2 birds due with 50 left
            // over. With secondSpawn 280, the remainder pushes it past 300, which adds a third
            // bird and leaves secondSpawn at 30.
            int countRestoreWoodcock = Mathf.FloorToInt((time - lastTime) / timeSpawn);
            // Nothing is added for elapsed time when the saved count equals birdCount.
            if (birdCount != lastWoodcock)
            {
                lastWoodcock += countRestoreWoodcock;
                long ostatok = (time - lastTime) - timeSpawn * countRestoreWoodcock;
                if (secondSpawn + ostatok > timeSpawn)
                {
                    lastWoodcock++;
                    secondSpawn = (int)(secondSpawn + ostatok - timeSpawn);
                }
            }
            if (birdList == null)
            {
                birdList = new List<WoodcockContainer>();
                for (int i = 0; i < birdCount; i++)
                {
                    // lastWoodcock is decremented for each bird, so the first lastWoodcock birds
                    // are created alive and the rest dead.
                    bird = new WoodcockContainer(lastWoodcock > 0, 0, 0, 15, 90, positionPoint);
                    b = Instantiate(birdPrefab, bird.StartPosition, Quaternion.identity);
                    b.GetComponent<BirdFlyingScript>().SetSpawnScript(this);
                    bird.FlyingScript = b.GetComponent<BirdFlyingScript>();
                    bird.SetPrefab(b);
                    birdList.Add(bird);
                    lastWoodcock--;
                }
            }
            else
            {
                // Revives up to the shortfall between the restored and current alive counts,
                // taking only dead, hidden birds.
                int restoreWoodcock = lastWoodcock - CountAliveBird();
                foreach (WoodcockContainer container in birdList)
                {
                    if ((!container.IsAlive) && (restoreWoodcock > 0) && (!container.GetPrefab().activeSelf))
                    {
                        container.IsAlive = true;
                        container.isFly = false;                        
                        container.GetPrefab().transform.position = container.StartPosition;
                        restoreWoodcock--;
                    }
                }
            }
            SaveState();
        }
    }

    public void Death(int tag)
    {
    }

    public void ChangeFearDistance()
    {
        // Only stores the larger fear distance in distanceWorked.
        distanceWorked = distanceIncreaceFear;
    }

    public void RunAfterFear(Vector3 position)
    {
        
    }
}
