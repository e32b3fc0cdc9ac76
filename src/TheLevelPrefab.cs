/*
 * At Start, picks a random background index that replaces any set value, loads the matching ground
 * sprite into the "Background" child, and adds a new "Background_Layer" child drawn at sorting
 * order 1. The layer is placed at z -4 and the ground at z 10, and any player-position children
 * are moved 5 units toward negative z.
 */
using UnityEngine;
using System;


public class TheLevelPrefab : MonoBehaviour
{
    public int m_iIndexOfBackground;
    public Vector2 m_vScaleOfBackground;

    string m_strNameOfBackground;
    string m_strNameOfLayerBG;


    void Start()
    {
       // The integer overload of Random.Range excludes its maximum, so the index is 0 to 7.
       m_iIndexOfBackground =  UnityEngine.Random.Range(0, 8);
        
        m_strNameOfBackground = "Background_ground_" + m_iIndexOfBackground;
        m_strNameOfLayerBG = "Background_layer_" + m_iIndexOfBackground;


        this.transform.Find("Background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Background/" + m_strNameOfBackground);

        //Create background Layer
        GameObject layer = new GameObject();
        layer.name = "Background_Layer";
        layer.transform.parent = this.transform;
        layer.AddComponent<SpriteRenderer>();

        try
        {
            layer.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Background/" + m_strNameOfLayerBG);
        }
        catch(Exception)
        {
            layer.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Background/" + "Background_layer_0");
        }

        layer.GetComponent<SpriteRenderer>().sortingOrder = 1;

        // A zero scale counts as unset and falls back to 1.6.
        if(m_vScaleOfBackground == Vector2.zero)
        {
            m_vScaleOfBackground = new Vector2(1.6f, 1.6f);
        }
        
        layer.transform.position = new Vector3(0, 0, -4f);
        this.transform.Find("Background").position = new Vector3(0, 0, 10f);
        layer.transform.localScale = new Vector2(1.7f, 1.7f);
        this.transform.Find("Background").localScale = m_vScaleOfBackground;

        if (this.transform.Find("PlayerPosition_1"))
        {
            // The shift is relative to the current position, so the z offset is added again each
            // time Start runs.
            this.transform.Find("PlayerPosition_1").position = this.transform.Find("PlayerPosition_1").position + new Vector3(0, 0, -5);
        }

        if (this.transform.Find("PlayerPosition_2"))
        {
            this.transform.Find("PlayerPosition_2").position = this.transform.Find("PlayerPosition_2").position + new Vector3(0, 0, -5);
        }

    }

    void Update()
    {
        
    }


}
