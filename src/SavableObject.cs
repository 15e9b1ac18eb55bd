/*
 * Attaches save data to a scene object: an ID, a fixed-object flag and its ID. Save is an
 * auto-property without SerializeField, so Unity does not serialize it.
 */
using UnityEngine;

public class SavableObject: MonoBehaviour
{
    [Tooltip("0-99 Carros | Building 100-xxx")]
    [SerializeField] private int id;
    [Tooltip("Objetos da cena")]
    [SerializeField] private bool fixObject;
    [SerializeField] private string fixID;

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public string FixID
    {
        get { return fixID; }
        set { fixID = value; }
    }

    public bool FixObject
    {
        get { return fixObject; }
        set { fixObject = value; }
    }
    public bool Save { get; set; }
}
