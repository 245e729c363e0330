using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// GamePlay.Instance.isLeft is true only while this button is held; Player steers from it each
/// frame.
/// </summary>
public class Left : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        print("down");

        GamePlay.Instance.isLeft = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GamePlay.Instance.isLeft = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
