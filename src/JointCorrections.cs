/*
 * The bones of a product's joints, which live apart from the product in the hierarchy and move with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class JointCorrections : MonoBehaviour
{
    public List<GameObject> Bones = new List<GameObject>();
}
