using UnityEngine;

public class GraphicsSetUp : MonoBehaviour
{
    [Header("General")]
    [SerializeField] SpriteRenderer[] spriteRenderers;
    [SerializeField] Graphics[] graphics; // в этом списке спрайты которые будут выпадать спрайт = 0 спрайт

    void Start()
    {
        GFXSetUp();
    }

    public void GFXSetUp()
    {
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            // Each renderer draws from its own random set, so sets can mix; every set needs at
            // least spriteRenderers.Length sprites, with index i going to renderer i.
            spriteRenderers[i].sprite = graphics[Random.Range(0, graphics.Length)].sprites[i];
        }
    }
}

[System.Serializable]
public class Graphics  // Класс для создания списка спрайтов по элементам.
{
    public Sprite[] sprites;
}
