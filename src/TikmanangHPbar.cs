/*
 * Each frame fills this image with the health ratio of the TikmanangHealth on the object named
 * Yinja_Captain; for example, 150 of 200 gives a fillAmount of 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class TikmanangHPbar : MonoBehaviour
{

    public float barHealth;
    public float barmaxHealth;

    void Awake()
    {

    }

    void Update()
    {

        barmaxHealth = GameObject.Find("Yinja_Captain").GetComponent<TikmanangHealth>().maxhealth;
        barHealth    = GameObject.Find("Yinja_Captain").GetComponent<TikmanangHealth>().currhealth;

        barHealth /= barmaxHealth;

        Image barHealthAmount = GetComponent<Image>();

        barHealthAmount.fillAmount = barHealth;

    }
}
