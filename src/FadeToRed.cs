using UnityEngine;
using UnityEngine.UI;

public class FadeToRed : MonoBehaviour
{
    Color newColor;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        newColor = Color.red;
        GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, newColor, Time.deltaTime * 0.75f);
    }
}
