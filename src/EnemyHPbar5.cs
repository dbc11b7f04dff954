/*
 * Each frame sets this image's fill to the parent MobHealth5's current health divided by its
 * maximum; for example, 75 of 150 gives a fillAmount of 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHPbar5 : MonoBehaviour
{

    public float barHealth;
    public float barmaxHealth;

    void Awake()
    {

    }

    void Update()
    {

        barmaxHealth = GetComponentInParent<MobHealth5>().maxhealth;
        barHealth = GetComponentInParent<MobHealth5>().currhealth;

        barHealth /= barmaxHealth;

        Image barHealthAmount = GetComponent<Image>();

        barHealthAmount.fillAmount = barHealth;

    }
}
