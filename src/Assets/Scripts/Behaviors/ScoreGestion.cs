/*
 * Serializable container of object references and a float, with no behavior.
 */
using UnityEngine;
using JsonFx.Json;




[System.Serializable]
public class ScoreClass
{
    public GameObject ThreeStartsWinPiment;
    [HideInInspector]
    public GameObject Interface3;
    public TextMesh Stats;
    public Camera TreeDGUICamera3;
    public GameObject Etoile1;
    public GameObject Etoile2;
    public GameObject Etoile3;

    /// <summary>
    /// Hidden from the Inspector yet public and serializable; it starts at zero.
    /// </summary>
    [HideInInspector]
    public float TimeSpared = 0f;

}
