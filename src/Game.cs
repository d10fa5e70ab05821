using UnityEngine;

public class Game : MonoBehaviour
{
    public static Game game;

    [Header("General")]
    public Transform cam;
    public UI ui;
    public Player player;
    public WeaponManager weaponManager;
    public Map map;
    public WaveManager waveManager;

    [Header("Other")]
    public float difficult; // сложность влияет на характеристику врагов. (t1 * f(x) = t2) t1 данное значения/спавню врагов/этапов и прочего, t2 = изменившиеся значения, f(x) = difficult.
    public float difficultStep; // множитель сложности. например сложность = 1, при каждом новом этапе, сложность увеличивается на 0.2, сложность = 1.2 и еще дальше по тому же принципу.

    private void Awake()
    {
        // Set in Awake so other scripts can use Game.game from their Start.
        game = this;
    }

    private void Start()
    {
        // Saved data loads only when a DataController exists in the scene.
        if(DataController.instance)
        {
            DataController.instance.Load();
        }
    }


    // Move thePlayer to the position
    public void MovePlayerToPosition(Transform pos)
    {
        player.transform.position = pos.position;
    }

    // Do when player is ready to end the level
    public void EndLevel()
    {
        print("Level has Ended!");
    }
}
