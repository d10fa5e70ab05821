/*
 * Builds a grid of locations one move at a time. GoToNextLocation saves the current location's
 * exits and type under an "X:Y" key, then shifts the coordinates and places the player at the
 * opposite waypoint. It then lowers the trader, length and difficulty counters and restores a
 * stored location or generates a new one. Generation rolls the exits and keeps the arrival side
 * closed, then rolls peaceful or hostile. SetUpLocation then chooses between boss, trader, wave or
 * open exits. SetActiveWays finally shows each open exit or its fence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour
{
    [Header("General")]
    private int locationPosX;
    private int locationPosY;
    [SerializeField]
    private int mapLengthMax;
    private int mapLengthCurrent;
    [Header("Map Size")]
    [SerializeField][Tooltip("Only positive values")] int maxMapWidth;
    [SerializeField][Tooltip("Only negative values")] int minMapWidth;
    [SerializeField][Tooltip("Only positive values")][Space]int maxMapHeight;
    [SerializeField][Tooltip("Only negative values")] int minMapHeight;
    /// <summary>
    /// Each way flag is 1 for an open exit and 0 for a closed one; GenerateWays rolls them,
    /// LoadLocation restores them, and SetActiveWays and BlockWays read them.
    /// </summary>
    private int northWay;
    private int eastWay;
    private int southWay;
    private int westWay;
    [Header("Waypoints")]
    [SerializeField] private GameObject northWayObject;
    [SerializeField] private GameObject eastWayObject;
    [SerializeField] private GameObject southWayObject;
    [SerializeField] private GameObject westWayObject;
    [Space]
    [SerializeField] private GameObject northFence;
    [SerializeField] private GameObject eastFence;
    [SerializeField] private GameObject southFence;
    [SerializeField] private GameObject westFence;

    /// <summary>
    /// Direction of the last move, set in GoToNextLocation before the next location is loaded;
    /// GenerateWays uses it to close the side the player came in through.
    /// </summary>
    private WaypointDirection lastWaypoint;
    [Header("Location")]
    private Dictionary<string, LocationData> mapData = new Dictionary<string, LocationData>();
    [Header("LocationType")]
    private int isPeacefull;
    private int isEmpty;
    [Header("LocationGFX")]
    [SerializeField]private GameObject[] buildings;
    [Header("Trader")]
    [SerializeField]GameObject trader;
    /// <summary>
    /// Lowered once per move; at 0 or below the next generated location shows the trader and the
    /// counter refills from maxMovesToTrader.
    /// </summary>
    [SerializeField]private int currentMovesToTrader;
    [SerializeField]private int maxMovesToTrader;
    [Header("Difficult")]
    [SerializeField]private int currentMovesToNextDifficultLvl;
    [SerializeField]private int maxMovesToNextDifficultLvl;
    #region Start_Update
    private void Start()
    {
        // Generation must come first, because SetActiveWays reads the way flags it sets.
        GenerateLocation();
        SetActiveWays();
    }
    #endregion

    #region GenerateLocation
    public void GenerateLocation()
    {
        GenerateWays();
        isPeacefull = UnityEngine.Random.Range(0,3);//0 - enemies will spawn, 1 - enemies will spawn, 2 - peacefull
        SetUpLocation();
        print("Generate location is done succesfull!");

    }

    /// <summary>
    /// Range(0,2) on integers gives 0 or 1, so each side is a coin flip, except the side opposite
    /// lastWaypoint, which is forced to 0. Example: after moving East, westWay is 0 and north, east
    /// and south are rolled.
    /// </summary>
    private void GenerateWays()
    {
        if(lastWaypoint != WaypointDirection.East)
        {
            westWay = UnityEngine.Random.Range(0,2);
        }
        else if (lastWaypoint == WaypointDirection.East)
        {
            westWay = 0;
        }

        if (lastWaypoint != WaypointDirection.West)
        {
            eastWay = UnityEngine.Random.Range(0,2);
        }
        else if (lastWaypoint == WaypointDirection.West)
        {
            eastWay = 0;
        }

        if (lastWaypoint != WaypointDirection.South)
        {
            northWay = UnityEngine.Random.Range(0,2);
        }
        else if (lastWaypoint == WaypointDirection.South)
        {
            northWay = 0;
        }

        if (lastWaypoint != WaypointDirection.North)
        {
            southWay = UnityEngine.Random.Range(0,2);
        }
        else if (lastWaypoint == WaypointDirection.North)
        {
            southWay = 0;
        }
        //Check that at least one of the ways aren't 0
        if(northWay == 0 && eastWay == 0 && southWay == 0 && westWay == 0)
        {
            if(lastWaypoint == WaypointDirection.North)
            {
                northWay = 1;
            }
            else if(lastWaypoint == WaypointDirection.East)
            {
                eastWay = 1;
            }
            else if (lastWaypoint == WaypointDirection.South)
            {
                southWay = 1;
            }
            else if (lastWaypoint == WaypointDirection.West)
            {
                westWay = 1;
            }
        }
    }

    /// <summary>
    /// Difficulty is checked on its own; the rest is a priority chain: boss once the length is
    /// reached, else trader, else a wave on a hostile location, else open exits on a peaceful one.
    /// Example with maxMovesToTrader 5: after five moves the counter is 0, so the trader shows and
    /// exits open even if the location rolled hostile.
    /// </summary>
    private void SetUpLocation(){
        if(currentMovesToNextDifficultLvl <= 0){
            Game.game.difficult += Game.game.difficultStep;
            currentMovesToNextDifficultLvl = maxMovesToNextDifficultLvl;
        }
        if(mapLengthCurrent >= mapLengthMax){
            Game.game.waveManager.SpawnBoss();
            // BlockWays is public, so exits stay closed until a later BlockWays(false) call.
            BlockWays(true);
        }
        else if (mapLengthCurrent != mapLengthMax && currentMovesToTrader <= 0){
            SetActiveTrader(true);
            currentMovesToTrader = maxMovesToTrader;
            BlockWays(false);
        }
        else if(isPeacefull < 2 && isEmpty == 0){
            Game.game.waveManager.NextWave();
            BlockWays(true);
        }
        else if(isPeacefull == 2){
            BlockWays(false);
        }
    }
    private void SetActiveTrader(bool value){
        trader.gameObject.SetActive(value);
    }
    /// <summary>
    /// Each side shows either its waypoint or its fence, never both.
    /// </summary>
    private void SetActiveWays(){
        if(northWay == 1)
            {
                northWayObject.SetActive(true);
                northFence.SetActive(false);
            }
            else 
            {
                northWayObject.SetActive(false);
                northFence.SetActive(true);
            }
            if(eastWay == 1)
            {
                eastWayObject.SetActive(true);
                eastFence.SetActive(false);
            }
            else 
            {
                eastWayObject.SetActive(false);
                eastFence.SetActive(true);
            }
            if(southWay == 1)
            {
                southWayObject.SetActive(true);
                southFence.SetActive(false);                
            }
            else 
            {
                southWayObject.SetActive(false);
                southFence.SetActive(true);
            }
            if(westWay == 1)
            {
                westWayObject.SetActive(true);
                westFence.SetActive(false);
            }
            else 
            {
                westWayObject.SetActive(false);
                westFence.SetActive(true);
            }
    }
    /// <summary>
    /// True closes every existing exit and shows sprite 0; false opens them and shows sprite 1.
    /// Sides whose flag is 0 are not touched.
    /// </summary>
    public void BlockWays(bool value)
    {
        if(northWay == 1)
        {
            northWayObject.GetComponent<Waypoint>().isOpen = !value;
            if(value)
            {
                northWayObject.GetComponent<Waypoint>().ChangeGFX(0);
            }
            else if (!value)
            {
                northWayObject.GetComponent<Waypoint>().ChangeGFX(1);
            }
        }
        if(eastWay == 1)
        {
            eastWayObject.GetComponent<Waypoint>().isOpen = !value;
            if(value)
            {
                eastWayObject.GetComponent<Waypoint>().ChangeGFX(0);
            }
            else if (!value)
            {
                eastWayObject.GetComponent<Waypoint>().ChangeGFX(1);
            }
        }
        if(southWay == 1)
        {
            southWayObject.GetComponent<Waypoint>().isOpen = !value;
            if(value)
            {
                southWayObject.GetComponent<Waypoint>().ChangeGFX(0);
            }
            else if (!value)
            {
                southWayObject.GetComponent<Waypoint>().ChangeGFX(1);
            }
        }
        if(westWay == 1)
        {
            westWayObject.GetComponent<Waypoint>().isOpen = !value;
            if(value)
            {
                westWayObject.GetComponent<Waypoint>().ChangeGFX(0);
            }
            else if (!value)
            {
                westWayObject.GetComponent<Waypoint>().ChangeGFX(1);
            }
        }
    }
    #endregion

    #region SaveLoad
    /// <summary>
    /// Stores the current exits and type under "X:Y"; a key already present is not overwritten.
    /// </summary>
    void SaveLocation()
    {
        string keyXval = locationPosX.ToString();
        string keyYval = locationPosY.ToString();
        string key = keyXval + ":" + keyYval;

        LocationData value = new LocationData();
        value.north = northWay;
        value.east = eastWay;
        value.south = southWay;
        value.west = westWay;
        value.isPeacefull = isPeacefull;
        value.isEmpty = isEmpty;
        if (!mapData.ContainsKey(key))
        {
            mapData.Add(key, value);
            print("Saved location succesfull!");
        }
    }
    /// <summary>
    /// Restores a visited location's stored state, or generates one for an unvisited key. Only the
    /// generation path runs SetUpLocation, so a revisited location gets no new wave, trader or boss
    /// check.
    /// </summary>
    void LoadLocation()
    {
        LocationData locationData = new LocationData();
        string key = locationPosX + ":" + locationPosY;
        if (mapData.ContainsKey(key))
        {
            locationData = mapData[key];
            northWay = locationData.north;
            eastWay = locationData.east;
            southWay = locationData.south;
            westWay = locationData.west;
            isPeacefull = locationData.isPeacefull;
            isEmpty = locationData.isEmpty;

            print("Load location succesfull!");
        }
        else
        {
            GenerateLocation();
            print("Can't load location. Trying to generate new one...");
        }
    }

    #endregion
    /// <summary>
    /// Coroutine run when the player takes an exit. The 0.5 second wait runs while the transition
    /// effect started above plays. SaveLocation must run before the coordinates change, or the old
    /// location would be stored under the new key. Example: leaving (0,0) northward saves "0:0",
    /// moves to (0,1) and places the player on the south waypoint.
    /// </summary>
    public IEnumerator GoToNextLocation(WaypointDirection wp)
    {
        StartCoroutine(Game.game.ui.LocationTransitionEffect());
        lastWaypoint = wp;
        yield return new WaitForSeconds(0.5f);
        SaveLocation();
        if(wp == WaypointDirection.North)
        {
            locationPosY++;
            Game.game.MovePlayerToPosition(southWayObject.transform);
        }
        else if(wp == WaypointDirection.South)
        {
            locationPosY--;
            Game.game.MovePlayerToPosition(northWayObject.transform);
        }
        else if(wp == WaypointDirection.East)
        {
            locationPosX++;
            Game.game.MovePlayerToPosition(westWayObject.transform);
        }
        else if(wp == WaypointDirection.West)
        {
            locationPosX--;
            Game.game.MovePlayerToPosition(eastWayObject.transform);
        }
        // The camera jumps straight to the player's new position.
        Game.game.cam.transform.position = Game.game.player.transform.position;
        SetBuildingsGFX();
        SetActiveTrader(false);
        // The counters must drop before LoadLocation so SetUpLocation sees this move. A trader
        // appears once currentMovesToTrader reaches 0.
        currentMovesToTrader--;
        mapLengthCurrent++;
        currentMovesToNextDifficultLvl--;
        LoadLocation();
        SetActiveWays();
        // The Player component is switched back on only after the new location is set up.
        Game.game.player.GetComponent<Player>().enabled = true;
        print("Go to" + wp);
        print("Current location now: X-"+locationPosX + ", Y-"+locationPosY);
    }

    private void SetBuildingsGFX(){
        for (int i = 0; i < buildings.Length; i++)
        {
            buildings[i].GetComponent<GraphicsSetUp>().GFXSetUp();
        }
    }

    /// <summary>
    /// Restores only the three move counters; coordinates, mapData and the current exits are not
    /// touched.
    /// </summary>
    public void SetLoadedValues(PlayerData data){
        mapLengthCurrent = data.mapLengthCurrent;
        currentMovesToTrader = data.currentMovesToTrader;
        currentMovesToNextDifficultLvl = data.currentMovesToNextDifficultLvl;
    }
    /// <summary>
    /// Writes the same three counters into the passed object and returns that object, mirroring
    /// SetLoadedValues.
    /// </summary>
    public PlayerData GetSavedValues(PlayerData data){
        data.mapLengthCurrent = mapLengthCurrent;
        data.currentMovesToTrader = currentMovesToTrader;
        data.currentMovesToNextDifficultLvl = currentMovesToNextDifficultLvl;
        return data;
    }
}
