/*
 * Treasure-chest component with a level and a lock state, plus static creators that take an object
 * named "Chest" from the Commond factory and set it up. Each creator checks for the Chest
 * component, sets level and state (NORMAL and UNLOCK when none are given) and, in some overloads,
 * a position. Without the component it logs an error and destroys the object. Clicking a chest
 * hands its GameObject back to the factory.
 */
using UnityEngine;

/// <summary>
/// OnMouseDown fires only on objects with a collider, so this keeps one on every chest.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Chest : MonoBehaviour {

    public enum ChestLevel
    {
        NORMAL,
        GOOD,
        VERYGOOD,
        BEST,
    }

    public enum ChestState
    {
        UNLOCK,
        LOCK,
        UNDERRIDDLE,
    }

    [SerializeField]
    private ChestLevel chestLevel;
    [SerializeField]
    private ChestState chestState;

    /// <summary>
    /// Read-only views; the values change only through InitChest or the creators.
    /// </summary>
    public ChestLevel GetChestLevel { get => chestLevel; }
    public ChestState GetChestState { get => chestState; }

    public void InitChest(ChestLevel chestLevel, ChestState chestState)
    {
        this.chestLevel = chestLevel;
        this.chestState = chestState;
    }

    public static void CreateAChest()
    {
        GameObject chestObject = Commond.Instance.GetGameObjectResource("Chest");
        Chest chest = chestObject.GetComponent<Chest>();
        if (chest)
        {
            // Same effect as InitChest(NORMAL, UNLOCK), written field by field.
            chest.chestLevel = ChestLevel.NORMAL;
            chest.chestState = ChestState.UNLOCK;
        }
        else
        {
            Debug.LogError("没有找到Chest组件");
            Destroy(chestObject);
        }
    }

    public static void CreateAChest(Vector2 place)
    {
        GameObject chestObject = Commond.Instance.GetGameObjectResource("Chest");
        Chest chest = chestObject.GetComponent<Chest>();
        if (chest)
        {
            chest.chestLevel = ChestLevel.NORMAL;
            chest.chestState = ChestState.UNLOCK;
            // Assigning a Vector2 to position sets z to 0, so (3, 2) becomes (3, 2, 0).
            chestObject.transform.position = place;
        }
        else
        {
            Debug.LogError("没有找到Chest组件");
            Destroy(chestObject);
        }
    }

    public static void CreateAChest(ChestLevel chestLevel,ChestState chestState)
    {
        GameObject chestObject = Commond.Instance.GetGameObjectResource("Chest");
        Chest chest = chestObject.GetComponent<Chest>();
        if (chest)
        {
            chest.InitChest(chestLevel, chestState);
        }
        else
        {
            Debug.LogError("没有找到Chest组件");
            Destroy(chestObject);
        }
    }

    public static void CreateAChest(ChestLevel chestLevel, ChestState chestState, Vector2 place)
    {
        GameObject chestObject = Commond.Instance.GetGameObjectResource("Chest");
        Chest chest = chestObject.GetComponent<Chest>();
        if (chest)
        {
            chest.InitChest(chestLevel, chestState);
            chestObject.transform.position = place;
        }
        else
        {
            Debug.LogError("没有找到Chest组件");
            Destroy(chestObject);
        }
    }

    private void OnMouseDown()
    {
        // Hands the object to the factory instead of destroying it. If the factory hands it out
        // again, each creator overwrites level and state.
        Commond.Instance.PushGameObjectToFactory(gameObject);
    }
}
