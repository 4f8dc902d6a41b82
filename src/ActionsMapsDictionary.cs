/*
 * A ScriptableObject asset that holds an action-name-to-category map and exposes it read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ActionsMapsDictionary", menuName = "CS/AMD", order = 97)]
public class ActionsMapsDictionary : ScriptableObject
{
    [SerializeField]
    private ActionMapDictionary actionMapsDictionary;


    public ActionMapDictionary ActionMaps => actionMapsDictionary;
}
