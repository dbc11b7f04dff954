/*
 * Darkens this icon and stops its animator unless the player's CharacterSkills.element_type equals
 * this icon's element number, so only the current element's icon is lit and animated. Because
 * element_type is 0 out of light, an icon with element 0 would light there instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIDisable : MonoBehaviour
{
    public CharacterSkills element_value;
    public int element;
    public Image img;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
        anim = GetComponent<Animator>();
        element_value = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterSkills>();
    }

    // Update is called once per frame
    void Update()
    {
        if(element_value.element_type != element)
        {
            img.color = new Color(0f, 0f, 0f);
            anim.enabled = false;
        }
        else
        {
            img.color = new Color(255f, 255f, 255f);
            anim.enabled = true;
        }
    }
}
