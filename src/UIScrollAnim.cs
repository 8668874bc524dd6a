using UnityEngine;
using UnityEngine.UI;

public class UIScrollAnim : MonoBehaviour
{
    public Vector2 velocity;

    Image image;

    void Awake()
    {
        image = GetComponent< Image >();

        // Create this such that each UIScrollAnim has it's own individual material instance
        image.material = new Material(image.material);
    }

    void Update()
    {
        image.material.mainTextureOffset += velocity * Time.deltaTime;
    }
}
